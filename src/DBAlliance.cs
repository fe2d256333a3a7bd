/*
 * Describes one alliance as a plain data holder: identity, text, a member list and counts, combat
 * bonuses, and gold and oil progress. Every numeric value is kept in a private field in its
 * int2Bio or Long2Bio form and exposed through a property that decodes it with bio2Int or
 * bio2Long, so outside code must go through the properties.
 */
using System.Collections;
public class DBAlliance
{
    public string id = string.Empty;

    public string name;

    public string desc;

    private int _flag; public int flag { get { return NumEx.bio2Int(_flag); } set { _flag = NumEx.int2Bio(value); } }

    private int _post; public int post { get { return NumEx.bio2Int(_post); } set { _post = NumEx.int2Bio(value); } }
    
    /// <summary>
    /// Holds members untyped; currMembers is a separate value that nothing here keeps in step with
    /// this list's Count.
    /// </summary>
    public ArrayList members = new ArrayList();

    private int _currMembers; public int currMembers { get { return NumEx.bio2Int(_currMembers); } set { _currMembers = NumEx.int2Bio(value); } }

    private int _maxMembers; public int maxMembers { get { return NumEx.bio2Int(_maxMembers); } set { _maxMembers = NumEx.int2Bio(value); } }

    //攻击加成
    private int _addAttack; public int addAttack { get { return NumEx.bio2Int(_addAttack); } set { _addAttack = NumEx.int2Bio(value); } }
    //血量加成
    private int _addHP; public int addHP { get { return NumEx.bio2Int(_addHP); } set { _addHP = NumEx.int2Bio(value); } }
    //联盟等级的属性（1%）
    private int _eachHP; public int eachHP { get { return NumEx.bio2Int(_eachHP); } set { _eachHP = NumEx.int2Bio(value); } }
    private int _eachAtt; public int eachAtt { get { return NumEx.bio2Int(_eachAtt); } set { _eachAtt = NumEx.int2Bio(value); } }

    private long _nextLevGold; public long nextLevGold { get { return NumEx.bio2Long(_nextLevGold); } set { _nextLevGold = NumEx.Long2Bio(value); } }
    private long _curGold; public long curGold { get { return NumEx.bio2Long(_curGold); } set { _curGold = NumEx.Long2Bio(value); } }

    private long _curOil; public long curOil { get { return NumEx.bio2Long(_curOil); } set { _curOil = NumEx.Long2Bio(value); } }
    private long _nextLevOil; public long nextLevOil { get { return NumEx.bio2Long(_nextLevOil); } set { _nextLevOil = NumEx.Long2Bio(value); } }

    /// <summary>
    /// Assigning zero through each setter stores the encoded form of zero, so later reads decode an
    /// encoded value instead of a raw field default.
    /// </summary>
    public DBAlliance()
    {
        flag = 0;
        post = 0;
        currMembers = 0;
        maxMembers = 0;


        addAttack = 0;
        addHP = 0;
        eachHP = 0;
        eachAtt = 0;
        nextLevOil = 0;
        nextLevGold = 0;
        curGold = 0;
        curOil = 0;
    }
}
