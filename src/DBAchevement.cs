/*
 * Holds one achievement record and converts it to and from a Hashtable keyed by field name. Every
 * integer column is kept only as the byte array that Utl.int2Bio returns, and it is converted back
 * to int by Utl.bio2Int each time its property is read. Text columns are plain public strings.
 * ToMap writes each value under a key spelled exactly like its property, and parse reads back the
 * same keys, so a table produced by ToMap can be passed to parse to rebuild a record with the same
 * values.
 */
using System.Collections;
/**
* 成就数据表
*/
public class DBAchevement {
    /// <summary>
    /// Like every byte[] field in this class, this is assigned only in its property's setter, so
    /// code in the class must go through the property to keep the stored form the getter expects.
    /// </summary>
    private byte[] _id;
    private byte[] _Type;
    private byte[] _GID;
    /// <summary>
    /// These four strings need no conversion: ToMap copies them as they are, and parse leaves them
    /// null when their key is absent.
    /// </summary>
    public string Name;
    public string NameKey;
    public string Description;
    public string DesKey;
    private byte[] _Exp;
    private byte[] _Diamond;
    private byte[] _BuildingGID;
    private byte[] _BuildingLevel;
    private byte[] _Star;
    private byte[] _Gold;
    private byte[] _Wood;
    private byte[] _Oil;
    private byte[] _Cup;
    /**
    * 奖励免费建筑id
    */
    private byte[] _DBuildingID;
    /**
    * 免费建筑数量
    */
    private byte[] _DBuildingNum;
    /**
    * 进行成就检查的胜利次数
    */
    private byte[] _AttackWinNum;
    private byte[] _DefenseWinNum;
    /**
    * 需求建筑的Gid
    */
    private byte[] _NeedBuildingGid;
    /**
    * 需求建筑的等级
    */
    private byte[] _NeedBuildingLev;
    /**
    * 发放奖励的船的Gid
    */
    private byte[] _ShipGid;
    /**
    * 成就任务的满足的目标数值 如需要摧毁玩家数量需达到的目标
    */
    private byte[] _TaskFinshValues;

    /**
    * 
    * @return 成就id
    */
    public int id{
        // Nothing is cached, so each read repeats the Utl.bio2Int conversion.
        get { return Utl.bio2Int(_id);}
        set { _id = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 1.胜利 2.建造 3.破坏 4.科技 5.船 6.兵
    */
    public int Type{
        // The raw number is returned without being checked against the categories listed above, so
        // an out-of-range value passes through ToMap and parse unchanged.
        get { return Utl.bio2Int(_Type);}
        set { _Type = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return gid
    */
    public int GID{
        get { return Utl.bio2Int(_GID);}
        set { _GID = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 获得的经验
    */
    public int Exp{
        get { return Utl.bio2Int(_Exp);}
        set { _Exp = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 获得的钻石
    */
    public int Diamond{
        get { return Utl.bio2Int(_Diamond);}
        set { _Diamond = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 如果完成的等级达到
    */
    public int BuildingGID{
        get { return Utl.bio2Int(_BuildingGID);}
        set { _BuildingGID = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 达到的等级
    */
    public int BuildingLevel{
        get { return Utl.bio2Int(_BuildingLevel);}
        set { _BuildingLevel = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 星数
    */
    public int Star{
        get { return Utl.bio2Int(_Star);}
        set { _Star = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 额外获得的金币
    */
    public int Gold{
        get { return Utl.bio2Int(_Gold);}
        set { _Gold = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 额外获得的木材
    */
    public int Wood{
        get { return Utl.bio2Int(_Wood);}
        set { _Wood = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 额外获得的石油
    */
    public int Oil{
        get { return Utl.bio2Int(_Oil);}
        set { _Oil = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 额外获得的大力丸
    */
    public int Cup{
        get { return Utl.bio2Int(_Cup);}
        set { _Cup = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 奖励免费建筑id
    */
    public int DBuildingID{
        get { return Utl.bio2Int(_DBuildingID);}
        set { _DBuildingID = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 免费建筑数量
    */
    public int DBuildingNum{
        get { return Utl.bio2Int(_DBuildingNum);}
        set { _DBuildingNum = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 进行成就检查的胜利次数
    */
    public int AttackWinNum{
        get { return Utl.bio2Int(_AttackWinNum);}
        set { _AttackWinNum = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 进行成就检查的防御胜利次数
    */
    public int DefenseWinNum{
        get { return Utl.bio2Int(_DefenseWinNum);}
        set { _DefenseWinNum = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 需求建筑的Gid
    */
    public int NeedBuildingGid{
        get { return Utl.bio2Int(_NeedBuildingGid);}
        set { _NeedBuildingGid = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 需求建筑的等级
    */
    public int NeedBuildingLev{
        get { return Utl.bio2Int(_NeedBuildingLev);}
        set { _NeedBuildingLev = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 发放奖励的船的Gid
    */
    public int ShipGid{
        get { return Utl.bio2Int(_ShipGid);}
        set { _ShipGid = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 成就任务的满足的目标数值  
    */
    public int TaskFinshValues{
        get { return Utl.bio2Int(_TaskFinshValues);}
        set { _TaskFinshValues = Utl.int2Bio(value);}
    }

    /**
    * 生成map对象
    * @return Hashtable对象
    */
    public Hashtable ToMap()
    {
        // Each call builds a new table, so changing the returned map does not affect this record.
        Hashtable ret = new Hashtable();
            // The keys match the property names exactly, including the lowercase "id". Hashtable's
            // default comparer is case-sensitive, so a lookup of "ID" would return null. Integers
            // go in as boxed int, which is the exact type parse casts back.
            ret["id"] = id;
            ret["Type"] = Type;
            ret["GID"] = GID;
            ret["Name"] = Name;
            ret["NameKey"] = NameKey;
            ret["Description"] = Description;
            ret["DesKey"] = DesKey;
            ret["Exp"] = Exp;
            ret["Diamond"] = Diamond;
            ret["BuildingGID"] = BuildingGID;
            ret["BuildingLevel"] = BuildingLevel;
            ret["Star"] = Star;
            ret["Gold"] = Gold;
            ret["Wood"] = Wood;
            ret["Oil"] = Oil;
            ret["Cup"] = Cup;
            ret["DBuildingID"] = DBuildingID;
            ret["DBuildingNum"] = DBuildingNum;
            ret["AttackWinNum"] = AttackWinNum;
            ret["DefenseWinNum"] = DefenseWinNum;
            ret["NeedBuildingGid"] = NeedBuildingGid;
            ret["NeedBuildingLev"] = NeedBuildingLev;
            ret["ShipGid"] = ShipGid;
            ret["TaskFinshValues"] = TaskFinshValues;
        return ret;
    }

    /**
    * 解析map对象
    * @return DBAchevement对象
    */
    public static DBAchevement parse(Hashtable map)
    {
        // A null map yields null rather than a default record.
        if (map == null) {
            return null;
        }
        // Values are assigned through the setters, so each integer is stored in the same form as
        // when a caller sets it.
        DBAchevement ret = new DBAchevement();
            // Each (int) cast unboxes its value. A missing key gives null and throws
            // NullReferenceException, and a value boxed as long or double throws
            // InvalidCastException. Every integer key must therefore be present and hold an int.
            ret.id = (int)map["id"];
            ret.Type = (int)map["Type"];
            ret.GID = (int)map["GID"];
            // String casts are reference casts: a missing key leaves the field null, but a
            // non-string value throws InvalidCastException.
            ret.Name = (string)map["Name"];
            ret.NameKey = (string)map["NameKey"];
            ret.Description = (string)map["Description"];
            ret.DesKey = (string)map["DesKey"];
            ret.Exp = (int)map["Exp"];
            ret.Diamond = (int)map["Diamond"];
            ret.BuildingGID = (int)map["BuildingGID"];
            ret.BuildingLevel = (int)map["BuildingLevel"];
            ret.Star = (int)map["Star"];
            ret.Gold = (int)map["Gold"];
            ret.Wood = (int)map["Wood"];
            ret.Oil = (int)map["Oil"];
            ret.Cup = (int)map["Cup"];
            ret.DBuildingID = (int)map["DBuildingID"];
            ret.DBuildingNum = (int)map["DBuildingNum"];
            ret.AttackWinNum = (int)map["AttackWinNum"];
            ret.DefenseWinNum = (int)map["DefenseWinNum"];
            ret.NeedBuildingGid = (int)map["NeedBuildingGid"];
            ret.NeedBuildingLev = (int)map["NeedBuildingLev"];
            ret.ShipGid = (int)map["ShipGid"];
            ret.TaskFinshValues = (int)map["TaskFinshValues"];
        // Keys that parse does not read are ignored.
        return ret;
    }
}
