/// <summary>
/// An arena row whose init does nothing. A click only shows a red notice that the function isn't
/// open.
/// </summary>
public class NCellArena : NAbsCell
{
	public UISprite background;
	public UILabel LabelName;
	public UILabel LabelRankingV;
	public UILabel LabelUnionName;
	public UISprite UnionFlag;
	private bool isSelf;
	public void init()
	{
	}
	private void OnClick()
	{
		NAlertTxt.add(Utl.getLocString("TheFunctionNotOpen"), UnityEngine.Color.red, 1f);
	}
}
