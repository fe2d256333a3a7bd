/// <summary>
/// Holds one alliance member's record as plain data, pairing string identity fields with numeric
/// post, donation and renown values. Each number sits in a private field in int2Bio or Long2Bio
/// form behind a property that decodes it, with donation amounts as int and the two last-donation
/// values as long. The constructor zeroes them all through the setters, so every field starts
/// encoded.
/// </summary>
public class DBAllianceMember
{
    public string cid;

    private int _pid; public int pid { get { return NumEx.bio2Int(_pid); } set { _pid = NumEx.int2Bio(value); } }

    public string pName;

    private int _post; public int post { get { return NumEx.bio2Int(_post); } set { _post = NumEx.int2Bio(value); } }

    private int _donateGold; public int donateGold { get { return NumEx.bio2Int(_donateGold); } set { _donateGold = NumEx.int2Bio(value); } }
    private int _donateOil; public int donateOil { get { return NumEx.bio2Int(_donateOil); } set { _donateOil = NumEx.int2Bio(value); } }
    private long _lastDGold; public long lastDGold { get { return NumEx.bio2Long(_lastDGold); } set { _lastDGold = NumEx.Long2Bio(value); } }
    private long _lastDOil; public long lastDOil { get { return NumEx.bio2Long(_lastDOil); } set { _lastDOil = NumEx.Long2Bio(value); } }

    private int _renownAll; public int renownAll { get { return NumEx.bio2Int(_renownAll); } set { _renownAll = NumEx.int2Bio(value); } }
    private int _renownWeek; public int renownWeek { get { return NumEx.bio2Int(_renownWeek); } set { _renownWeek = NumEx.int2Bio(value); } }

    public DBAllianceMember()
    {
        pid = 0;
        post = 0;

        donateOil = 0;
        donateGold = 0;
        lastDGold = 0;
        lastDOil = 0;

        renownAll = 0;
        renownWeek = 0;
    }
}
