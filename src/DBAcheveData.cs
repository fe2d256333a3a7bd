/*
 * Holds one achievement's progress: its content, prize and finished flags, and a current value
 * kept in int2Bio form.
 */
using ServiceClientBuilder;
public class DBAcheveData
{
    public NAchievement content;

    public bool canAcceptPrize;

    public bool isFinished;

    private int _currValue; public int currValue { get { return NumEx.bio2Int(_currValue); } set { _currValue = NumEx.int2Bio(value); } }

	public DBAcheveData()
	{
        currValue = 0;
	}
}
