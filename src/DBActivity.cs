/*
 * Holds one activity record. Integer columns, including the reward amounts, are stored as byte
 * arrays from Utl.int2Bio and converted back by Utl.bio2Int on every read. Names, keys, picture
 * names, display flags and the begin and end times are plain public strings and bools. ToMap turns
 * the record into a Hashtable keyed by the exact member names, and the static parse does the
 * reverse with the same keys, so the two round-trip. Nothing in the class reads Open, BegainTime
 * or EndTime, so any check on them is left to whoever holds the record.
 */
using System.Collections;
/**
* 活动数据表
*/
public class DBActivity {
    /// <summary>
    /// id and GID are separate columns with separate keys, and both are carried by ToMap and parse.
    /// </summary>
    private byte[] _id;
    private byte[] _GID;
    /// <summary>
    /// Unlike the byte[] fields, these strings are read and written directly, with no conversion.
    /// </summary>
    public string Name;
    public string NameKey;
    public string Description;
    public string DesKey;
    /**
    * 默认关闭，需要手动开启，并且判断时间，满足时间才能生成窗口
    */
    public bool Open;
    /**
    * 默认无图标
    */
    public string Icon;
    /**
    * 默认无效
    */
    public string EffectPic;
    /**
    * 可不显示奖励
    */
    public bool ShowAward;
    /**
    * 可不显示按钮
    */
    public bool ShowButton;
    /**
    * 按钮控件的名称key
    */
    public string ButtonNameKey;
    /**
    * 添加的金币数量
    */
    private byte[] _GoldAward;
    /**
    * 添加的石油数量
    */
    private byte[] _OilAward;
    /**
    * 添加的钻石数量
    */
    private byte[] _GemAward;
    /// <summary>
    /// The ship id and the ship count are independent integers. Nothing here ties them together, so
    /// a record can carry a count without an id, or an id without a count.
    /// </summary>
    private byte[] _ShipIDAward;
    private byte[] _ShipNumAward;
    /**
    * 添加的建造者数量
    */
    private byte[] _BuilderAward;
    /**
    * 活动的russianDollSkill1的技能ID
    */
    private byte[] _Skill1Award;
    /**
    * 活动的russianDollSkill2的技能ID
    */
    private byte[] _Skill2Award;
    /**
    * 活动的russianDollSkill3的技能ID
    */
    private byte[] _Skill3Award;
    /**
    * 大炮小人的血量（配1）
    */
    private byte[] _PieceHitpoints;
    /**
    * 大炮小人的攻击力（配1）
    */
    private byte[] _PieceDamage;
    /**
    * 大炮小人的攻击间隔（配1）
    */
    private byte[] _PieceAttackSpeed;
    /**
    * 大炮小人的升级ID（配0）
    */
    private byte[] _HeroIDAward;
    /**
    * 开始时间
    */
    public string BegainTime;
    /**
    * 结束时间
    */
    public string EndTime;

    /**
    * 
    * @return 活动id
    */
    public int id{
        // Nothing is cached, so each read converts _id again.
        get { return Utl.bio2Int(_id);}
        set { _id = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 活动编号
    */
    public int GID{
        get { return Utl.bio2Int(_GID);}
        set { _GID = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 添加的金币数量
    */
    public int GoldAward{
        get { return Utl.bio2Int(_GoldAward);}
        set { _GoldAward = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 添加的石油数量
    */
    public int OilAward{
        get { return Utl.bio2Int(_OilAward);}
        set { _OilAward = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 添加的钻石数量
    */
    public int GemAward{
        get { return Utl.bio2Int(_GemAward);}
        set { _GemAward = Utl.int2Bio(value);}
    }

    /// <summary>
    /// The setter replaces _ShipIDAward with the Utl.int2Bio result, and the getter converts it
    /// back, as for the other awards.
    /// </summary>
    public int ShipIDAward{
        get { return Utl.bio2Int(_ShipIDAward);}
        set { _ShipIDAward = Utl.int2Bio(value);}
    }

    public int ShipNumAward{
        get { return Utl.bio2Int(_ShipNumAward);}
        set { _ShipNumAward = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 添加的建造者数量
    */
    public int BuilderAward{
        get { return Utl.bio2Int(_BuilderAward);}
        set { _BuilderAward = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 活动的russianDollSkill1的技能ID
    */
    public int Skill1Award{
        get { return Utl.bio2Int(_Skill1Award);}
        set { _Skill1Award = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 活动的russianDollSkill2的技能ID
    */
    public int Skill2Award{
        get { return Utl.bio2Int(_Skill2Award);}
        set { _Skill2Award = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 活动的russianDollSkill3的技能ID
    */
    public int Skill3Award{
        get { return Utl.bio2Int(_Skill3Award);}
        set { _Skill3Award = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 大炮小人的血量（配1）
    */
    public int PieceHitpoints{
        get { return Utl.bio2Int(_PieceHitpoints);}
        set { _PieceHitpoints = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 大炮小人的攻击力（配1）
    */
    public int PieceDamage{
        get { return Utl.bio2Int(_PieceDamage);}
        set { _PieceDamage = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 大炮小人的攻击间隔（配1）
    */
    public int PieceAttackSpeed{
        get { return Utl.bio2Int(_PieceAttackSpeed);}
        set { _PieceAttackSpeed = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 大炮小人的升级ID（配0）
    */
    public int HeroIDAward{
        get { return Utl.bio2Int(_HeroIDAward);}
        set { _HeroIDAward = Utl.int2Bio(value);}
    }

    /**
    * 生成map对象
    * @return Hashtable对象
    */
    public Hashtable ToMap()
    {
        // Each call builds a new table. Bools go in as boxed bool and integers as boxed int, which
        // are the exact types the casts in parse expect.
        Hashtable ret = new Hashtable();
            ret["id"] = id;
            ret["GID"] = GID;
            ret["Name"] = Name;
            ret["NameKey"] = NameKey;
            ret["Description"] = Description;
            ret["DesKey"] = DesKey;
            // In a record built with new and never set, Open, ShowAward and ShowButton are all
            // false.
            ret["Open"] = Open;
            ret["Icon"] = Icon;
            ret["EffectPic"] = EffectPic;
            ret["ShowAward"] = ShowAward;
            ret["ShowButton"] = ShowButton;
            ret["ButtonNameKey"] = ButtonNameKey;
            ret["GoldAward"] = GoldAward;
            ret["OilAward"] = OilAward;
            ret["GemAward"] = GemAward;
            ret["ShipIDAward"] = ShipIDAward;
            ret["ShipNumAward"] = ShipNumAward;
            ret["BuilderAward"] = BuilderAward;
            ret["Skill1Award"] = Skill1Award;
            ret["Skill2Award"] = Skill2Award;
            ret["Skill3Award"] = Skill3Award;
            ret["PieceHitpoints"] = PieceHitpoints;
            ret["PieceDamage"] = PieceDamage;
            ret["PieceAttackSpeed"] = PieceAttackSpeed;
            ret["HeroIDAward"] = HeroIDAward;
            // The time strings are copied as they are and are not parsed into dates, so their
            // format is whatever the source data used.
            ret["BegainTime"] = BegainTime;
            ret["EndTime"] = EndTime;
        return ret;
    }

    /**
    * 解析map对象
    * @return DBActivity对象
    */
    public static DBActivity parse(Hashtable map)
    {
        // A null map returns null rather than a default record.
        if (map == null) {
            return null;
        }
        // Values go through the setters, so integers are stored in the same form as when a caller
        // assigns them.
        DBActivity ret = new DBActivity();
            // This is an unboxing cast. A missing "id" throws NullReferenceException, and a value
            // boxed as long, double or string throws InvalidCastException. The same holds for
            // every (int) and (bool) line below, and the first throw discards the half-built
            // record.
            ret.id = (int)map["id"];
            ret.GID = (int)map["GID"];
            ret.Name = (string)map["Name"];
            ret.NameKey = (string)map["NameKey"];
            ret.Description = (string)map["Description"];
            ret.DesKey = (string)map["DesKey"];
            // "Open", "ShowAward" and "ShowButton" must each be present and boxed as bool, just
            // like the integer keys.
            ret.Open = (bool)map["Open"];
            ret.Icon = (string)map["Icon"];
            ret.EffectPic = (string)map["EffectPic"];
            ret.ShowAward = (bool)map["ShowAward"];
            ret.ShowButton = (bool)map["ShowButton"];
            ret.ButtonNameKey = (string)map["ButtonNameKey"];
            ret.GoldAward = (int)map["GoldAward"];
            ret.OilAward = (int)map["OilAward"];
            ret.GemAward = (int)map["GemAward"];
            ret.ShipIDAward = (int)map["ShipIDAward"];
            ret.ShipNumAward = (int)map["ShipNumAward"];
            ret.BuilderAward = (int)map["BuilderAward"];
            ret.Skill1Award = (int)map["Skill1Award"];
            ret.Skill2Award = (int)map["Skill2Award"];
            ret.Skill3Award = (int)map["Skill3Award"];
            ret.PieceHitpoints = (int)map["PieceHitpoints"];
            ret.PieceDamage = (int)map["PieceDamage"];
            ret.PieceAttackSpeed = (int)map["PieceAttackSpeed"];
            ret.HeroIDAward = (int)map["HeroIDAward"];
            // The time strings are only cast, not validated, and a missing key leaves the field
            // null.
            ret.BegainTime = (string)map["BegainTime"];
            ret.EndTime = (string)map["EndTime"];
        return ret;
    }
}
