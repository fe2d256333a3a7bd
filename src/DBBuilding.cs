/*
 * Holds one building record, a wide row that mixes placement, cost, storage, production, combat
 * and reward columns. Integer columns are kept only as byte arrays from Utl.int2Bio and are
 * converted back by Utl.bio2Int whenever a property is read. Strings and bools are plain public
 * fields. ToMap copies every column into a new Hashtable under its own name, and parse builds a
 * record from such a table by reading the same keys, so a table from ToMap parses back to the same
 * values. The class only stores values and does not check that levels, ranges or costs are
 * consistent with each other.
 */
using System.Collections;
/**
* 建筑属性表
*/
public class DBBuilding {
    /// <summary>
    /// The key here is the uppercase "ID", unlike the lowercase "id" in DBAchevement and
    /// DBActivity. Because Hashtable keys are case-sensitive, a table keyed "id" fails in parse.
    /// </summary>
    private byte[] _ID;
    public string Name;
    public string NameKey;
    private byte[] _GID;
    private byte[] _Type;
    private byte[] _Lev;
    private byte[] _BuildTimeM;
    /// <summary>
    /// BuildRscType names the resource as a string, while BuildCost holds the amount as an integer.
    /// Nothing in the class links the two, so changing one never adjusts the other.
    /// </summary>
    public string BuildRscType;
    private byte[] _BuildCost;
    private byte[] _HeadquartersLevel;
    private byte[] _Space;
    private byte[] _SpaceLimited;
    private byte[] _Width;
    /// <summary>
    /// PlaceSea and PlaceGround are independent flags. Both may be true or both false, and neither
    /// combination is rejected here.
    /// </summary>
    public bool PlaceSea;
    public bool PlaceGround;
    private byte[] _Height;
    /// <summary>
    /// Effect and icon names are stored as plain strings, and the class neither loads nor checks
    /// the resources they name.
    /// </summary>
    public string SelectedEffect;
    public string Icon;
    private byte[] _MaxStoredGold;
    private byte[] _MaxStoredOil;
    /// <summary>
    /// ProducesRscType is a string, and no code here links it to ResourcePerHour, ResourceMax or
    /// ResourceIconLimit.
    /// </summary>
    public string ProducesRscType;
    private byte[] _ResourcePerHour;
    private byte[] _ResourceMax;
    private byte[] _ResourceIconLimit;
    /// <summary>
    /// Like the other effect columns, CollectEffect is copied through ToMap and parse as it is, and
    /// a missing key leaves it null.
    /// </summary>
    public string CollectEffect;
    private byte[] _UnitProduction;
    private byte[] _BoostCost;
    private byte[] _Hitpoints;
    private byte[] _RegenTime;
    private byte[] _MaxMembers;
    private byte[] _ArsenalLev;
    private byte[] _TechTypeID;
    private byte[] _TechlevLimit;
    /// <summary>
    /// Hidden, IsFlying and CanDrag are plain flags, and each is false in a record built with new.
    /// </summary>
    public bool Hidden;
    public bool IsFlying;
    private byte[] _MoveSpeed;
    public bool CanDrag;
    public string DeployEffect;
    private byte[] _Bullets;
    private byte[] _AttackRange;
    private byte[] _MinAttackRange;
    /// <summary>
    /// AttackSpeedMS and the other combat integers are returned exactly as converted, with no
    /// scaling. MinAttackRange is never compared with AttackRange.
    /// </summary>
    private byte[] _AttackSpeedMS;
    private byte[] _Damage;
    private byte[] _PreferedTargetDamageMod;
    private byte[] _PreferedTargetType;
    private byte[] _FrozenTime;
    private byte[] _DamageRadius;
    public string AttackEffect;
    /// <summary>
    /// AirTargets and GroundTargets are separate flags, so a record may allow both target kinds,
    /// one of them, or neither.
    /// </summary>
    public bool AirTargets;
    public bool GroundTargets;
    private byte[] _DestructionXP;
    private byte[] _BuildExp;
    private byte[] _TriggerRadius;
    /// <summary>
    /// DescKey is the only description column here, and there is no free-text Description field as
    /// in DBAchevement and DBActivity.
    /// </summary>
    public string DescKey;

    /**
    * 
    * @return id
    */
    public int ID{
        // Nothing is cached, so each read repeats the Utl.bio2Int conversion.
        get { return Utl.bio2Int(_ID);}
        set { _ID = Utl.int2Bio(value);}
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
    * @return 类型（代表建筑用途？）
    */
    public int Type{
        get { return Utl.bio2Int(_Type);}
        set { _Type = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 等级
    */
    public int Lev{
        get { return Utl.bio2Int(_Lev);}
        set { _Lev = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 建筑时间
    */
    public int BuildTimeM{
        // The stored integer is returned as it is, and no conversion to another time unit happens
        // here.
        get { return Utl.bio2Int(_BuildTimeM);}
        set { _BuildTimeM = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 建筑需要多少资源（金币）
    */
    public int BuildCost{
        // This is only the amount. Which resource it is spent in comes from the separate
        // BuildRscType string.
        get { return Utl.bio2Int(_BuildCost);}
        set { _BuildCost = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 建筑需要主基地等级
    */
    public int HeadquartersLevel{
        get { return Utl.bio2Int(_HeadquartersLevel);}
        set { _HeadquartersLevel = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 建筑占用的建筑空间（资源存放量）
    */
    public int Space{
        get { return Utl.bio2Int(_Space);}
        set { _Space = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 建筑空间限制，（）
    */
    public int SpaceLimited{
        get { return Utl.bio2Int(_SpaceLimited);}
        set { _SpaceLimited = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 建筑占用的格子宽度
    */
    public int Width{
        // Width and Height are two independent integers. The class neither compares them nor
        // requires them to be positive.
        get { return Utl.bio2Int(_Width);}
        set { _Width = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 占用的格子高度
    */
    public int Height{
        get { return Utl.bio2Int(_Height);}
        set { _Height = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 最多存储金币数量
    */
    public int MaxStoredGold{
        get { return Utl.bio2Int(_MaxStoredGold);}
        set { _MaxStoredGold = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 最多可以存储石油的数量
    */
    public int MaxStoredOil{
        get { return Utl.bio2Int(_MaxStoredOil);}
        set { _MaxStoredOil = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 每小时生产速度
    */
    public int ResourcePerHour{
        get { return Utl.bio2Int(_ResourcePerHour);}
        set { _ResourcePerHour = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 资源总量
    */
    public int ResourceMax{
        get { return Utl.bio2Int(_ResourceMax);}
        set { _ResourceMax = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 资源显示最多产量
    */
    public int ResourceIconLimit{
        get { return Utl.bio2Int(_ResourceIconLimit);}
        set { _ResourceIconLimit = Utl.int2Bio(value);}
    }
    /**
    * 
    * @return 一次生产的单位数量
    */
    public int UnitProduction{
        // UnitProduction is a plain count with no link in this class to any storage or space
        // column.
        get { return Utl.bio2Int(_UnitProduction);}
        set { _UnitProduction = Utl.int2Bio(value);}
    }

    /**
    * 加速花费
    * @return 加速1小时花费的钻石数量
    */
    public int BoostCost{
        get { return Utl.bio2Int(_BoostCost);}
        set { _BoostCost = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 城墙血量
    */
    public int Hitpoints{
        get { return Utl.bio2Int(_Hitpoints);}
        set { _Hitpoints = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 恢复时间
    */
    public int RegenTime{
        get { return Utl.bio2Int(_RegenTime);}
        set { _RegenTime = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 驻守人数
    */
    public int MaxMembers{
        get { return Utl.bio2Int(_MaxMembers);}
        set { _MaxMembers = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 兵工厂等级限制
    */
    public int ArsenalLev{
        get { return Utl.bio2Int(_ArsenalLev);}
        set { _ArsenalLev = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 升级消耗资源类型
    */
    public int TechTypeID{
        get { return Utl.bio2Int(_TechTypeID);}
        set { _TechTypeID = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 兵力提升限制等级
    */
    public int TechlevLimit{
        get { return Utl.bio2Int(_TechlevLimit);}
        set { _TechlevLimit = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 移动速度
    */
    public int MoveSpeed{
        // MoveSpeed is kept as an integer like every other column, so any fractional speed must be
        // scaled by whoever fills the record.
        get { return Utl.bio2Int(_MoveSpeed);}
        set { _MoveSpeed = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 炸弹数量
    */
    public int Bullets{
        get { return Utl.bio2Int(_Bullets);}
        set { _Bullets = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 攻击范围
    */
    public int AttackRange{
        get { return Utl.bio2Int(_AttackRange);}
        set { _AttackRange = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 最小攻击范围
    */
    public int MinAttackRange{
        get { return Utl.bio2Int(_MinAttackRange);}
        set { _MinAttackRange = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 攻击速度
    */
    public int AttackSpeedMS{
        get { return Utl.bio2Int(_AttackSpeedMS);}
        set { _AttackSpeedMS = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 攻击伤害
    */
    public int Damage{
        get { return Utl.bio2Int(_Damage);}
        set { _Damage = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 偏好目标伤害修正
    */
    public int PreferedTargetDamageMod{
        get { return Utl.bio2Int(_PreferedTargetDamageMod);}
        set { _PreferedTargetDamageMod = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 偏好目标
    */
    public int PreferedTargetType{
        get { return Utl.bio2Int(_PreferedTargetType);}
        set { _PreferedTargetType = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 碰到emplacement的冰冻时间
    */
    public int FrozenTime{
        get { return Utl.bio2Int(_FrozenTime);}
        set { _FrozenTime = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 武器的伤害半径
    */
    public int DamageRadius{
        get { return Utl.bio2Int(_DamageRadius);}
        set { _DamageRadius = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 摧毁该建筑将得到的经验
    */
    public int DestructionXP{
        get { return Utl.bio2Int(_DestructionXP);}
        set { _DestructionXP = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 建造该建筑将得到的经验
    */
    public int BuildExp{
        get { return Utl.bio2Int(_BuildExp);}
        set { _BuildExp = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 地雷的触发距离
    */
    public int TriggerRadius{
        get { return Utl.bio2Int(_TriggerRadius);}
        set { _TriggerRadius = Utl.int2Bio(value);}
    }

    /**
    * 生成map对象
    * @return Hashtable对象
    */
    public Hashtable ToMap()
    {
        // Each call builds a new table. Hashtable enumeration does not follow insertion order, so
        // the order of the assignments below does not reach callers that iterate the result.
        Hashtable ret = new Hashtable();
            // Each key repeats its property name exactly, which is what parse looks up. Renaming a
            // key here without renaming it in parse breaks the round trip.
            ret["ID"] = ID;
            ret["Name"] = Name;
            ret["NameKey"] = NameKey;
            ret["GID"] = GID;
            ret["Type"] = Type;
            ret["Lev"] = Lev;
            ret["BuildTimeM"] = BuildTimeM;
            ret["BuildRscType"] = BuildRscType;
            ret["BuildCost"] = BuildCost;
            ret["HeadquartersLevel"] = HeadquartersLevel;
            ret["Space"] = Space;
            ret["SpaceLimited"] = SpaceLimited;
            ret["Width"] = Width;
            // Bools are boxed as bool, matching the (bool) casts in parse.
            ret["PlaceSea"] = PlaceSea;
            ret["PlaceGround"] = PlaceGround;
            ret["Height"] = Height;
            ret["SelectedEffect"] = SelectedEffect;
            ret["Icon"] = Icon;
            ret["MaxStoredGold"] = MaxStoredGold;
            ret["MaxStoredOil"] = MaxStoredOil;
            ret["ProducesRscType"] = ProducesRscType;
            ret["ResourcePerHour"] = ResourcePerHour;
            ret["ResourceMax"] = ResourceMax;
            ret["ResourceIconLimit"] = ResourceIconLimit;
            ret["CollectEffect"] = CollectEffect;
            ret["UnitProduction"] = UnitProduction;
            ret["BoostCost"] = BoostCost;
            ret["Hitpoints"] = Hitpoints;
            ret["RegenTime"] = RegenTime;
            ret["MaxMembers"] = MaxMembers;
            ret["ArsenalLev"] = ArsenalLev;
            ret["TechTypeID"] = TechTypeID;
            ret["TechlevLimit"] = TechlevLimit;
            ret["Hidden"] = Hidden;
            ret["IsFlying"] = IsFlying;
            ret["MoveSpeed"] = MoveSpeed;
            ret["CanDrag"] = CanDrag;
            ret["DeployEffect"] = DeployEffect;
            ret["Bullets"] = Bullets;
            ret["AttackRange"] = AttackRange;
            ret["MinAttackRange"] = MinAttackRange;
            ret["AttackSpeedMS"] = AttackSpeedMS;
            ret["Damage"] = Damage;
            ret["PreferedTargetDamageMod"] = PreferedTargetDamageMod;
            ret["PreferedTargetType"] = PreferedTargetType;
            ret["FrozenTime"] = FrozenTime;
            ret["DamageRadius"] = DamageRadius;
            ret["AttackEffect"] = AttackEffect;
            ret["AirTargets"] = AirTargets;
            ret["GroundTargets"] = GroundTargets;
            ret["DestructionXP"] = DestructionXP;
            ret["BuildExp"] = BuildExp;
            ret["TriggerRadius"] = TriggerRadius;
            // By this point every column declared in the class has a key, so the table is
            // complete.
            ret["DescKey"] = DescKey;
        return ret;
    }

    /**
    * 解析map对象
    * @return DBBuilding对象
    */
    public static DBBuilding parse(Hashtable map)
    {
        // A null map returns null, and no default record is made for that case.
        if (map == null) {
            return null;
        }
        // Values go through the setters, so each integer ends up in the same stored form as when
        // it is set elsewhere.
        DBBuilding ret = new DBBuilding();
            // The (int) casts unbox their values. A missing key throws NullReferenceException, and
            // a number boxed as long or double throws InvalidCastException, so every integer key
            // must be present and hold an int.
            ret.ID = (int)map["ID"];
            ret.Name = (string)map["Name"];
            ret.NameKey = (string)map["NameKey"];
            ret.GID = (int)map["GID"];
            ret.Type = (int)map["Type"];
            ret.Lev = (int)map["Lev"];
            ret.BuildTimeM = (int)map["BuildTimeM"];
            // String casts let a missing key through as null, so only the integer and bool keys
            // are mandatory.
            ret.BuildRscType = (string)map["BuildRscType"];
            ret.BuildCost = (int)map["BuildCost"];
            ret.HeadquartersLevel = (int)map["HeadquartersLevel"];
            ret.Space = (int)map["Space"];
            ret.SpaceLimited = (int)map["SpaceLimited"];
            ret.Width = (int)map["Width"];
            // A missing bool key throws on unboxing just as an integer does, so PlaceSea and the
            // other flags must always be present.
            ret.PlaceSea = (bool)map["PlaceSea"];
            ret.PlaceGround = (bool)map["PlaceGround"];
            ret.Height = (int)map["Height"];
            ret.SelectedEffect = (string)map["SelectedEffect"];
            ret.Icon = (string)map["Icon"];
            ret.MaxStoredGold = (int)map["MaxStoredGold"];
            ret.MaxStoredOil = (int)map["MaxStoredOil"];
            ret.ProducesRscType = (string)map["ProducesRscType"];
            ret.ResourcePerHour = (int)map["ResourcePerHour"];
            ret.ResourceMax = (int)map["ResourceMax"];
            ret.ResourceIconLimit = (int)map["ResourceIconLimit"];
            ret.CollectEffect = (string)map["CollectEffect"];
            ret.UnitProduction = (int)map["UnitProduction"];
            ret.BoostCost = (int)map["BoostCost"];
            ret.Hitpoints = (int)map["Hitpoints"];
            ret.RegenTime = (int)map["RegenTime"];
            ret.MaxMembers = (int)map["MaxMembers"];
            ret.ArsenalLev = (int)map["ArsenalLev"];
            ret.TechTypeID = (int)map["TechTypeID"];
            ret.TechlevLimit = (int)map["TechlevLimit"];
            ret.Hidden = (bool)map["Hidden"];
            ret.IsFlying = (bool)map["IsFlying"];
            ret.MoveSpeed = (int)map["MoveSpeed"];
            ret.CanDrag = (bool)map["CanDrag"];
            ret.DeployEffect = (string)map["DeployEffect"];
            ret.Bullets = (int)map["Bullets"];
            ret.AttackRange = (int)map["AttackRange"];
            ret.MinAttackRange = (int)map["MinAttackRange"];
            ret.AttackSpeedMS = (int)map["AttackSpeedMS"];
            ret.Damage = (int)map["Damage"];
            ret.PreferedTargetDamageMod = (int)map["PreferedTargetDamageMod"];
            ret.PreferedTargetType = (int)map["PreferedTargetType"];
            ret.FrozenTime = (int)map["FrozenTime"];
            ret.DamageRadius = (int)map["DamageRadius"];
            ret.AttackEffect = (string)map["AttackEffect"];
            ret.AirTargets = (bool)map["AirTargets"];
            ret.GroundTargets = (bool)map["GroundTargets"];
            ret.DestructionXP = (int)map["DestructionXP"];
            ret.BuildExp = (int)map["BuildExp"];
            ret.TriggerRadius = (int)map["TriggerRadius"];
            ret.DescKey = (string)map["DescKey"];
        // Keys in the map that parse does not read are ignored.
        return ret;
    }
}
