/*
 * Supplies comparers that sort records by ID, plain ints, or alliance members by post and weekly
 * renown. It also holds fixed ID and category constants, random tips spoken by a worker or woman
 * character, and per-side unit lists that report whether anything is still alive. TipsGuide keeps
 * one static TipsGuidContent that every getter overwrites and returns, so a caller must read it
 * before the next call. The woman tip gathers keys allowed by current game state, picks one at
 * random, and attaches the guide action mapped to that key, if there is one.
 */
using System;
using System.Collections;

/// <summary>
/// Puts DBBuilding records in ascending ID order.
/// </summary>
public class BuildingsSort : IComparer
{
    public BuildingsSort () { }
    
    public int Compare (object o1, object o2)
    {
        DBBuilding src = o1 as DBBuilding;
        DBBuilding target = o2 as DBBuilding;
        
        // Only the sign of r matters, so the result is always -1, 0 or 1. For example, src.ID 3
        // and target.ID 7 give r = 4, which returns -1, so 3 sorts before 7.
        int r = target.ID - src.ID;
        return r == 0 ? 0 : (r > 0 ? -1 : 1);
    }
}

/// <summary>
/// Uses the same ascending-ID rule as BuildingsSort, but with direct casts, so a non-DBWarUnit
/// argument throws InvalidCastException.
/// </summary>
public class WarUnitSort : IComparer
{
    public WarUnitSort () { }
    
    public int Compare (object o1, object o2)
    {
        DBWarUnit src = (DBWarUnit)o1;
        DBWarUnit target = (DBWarUnit)o2;
        
        int r = target.ID - src.ID;
        return r == 0 ? 0 : (r > 0 ? -1 : 1);
    }
}

/// <summary>
/// Uses the same ascending-ID rule, for DBShop records.
/// </summary>
public class ShopSort : IComparer
{
    public ShopSort () { }
    
    public int Compare (object o1, object o2)
    {
        DBShop src = (DBShop)o1;
        DBShop target = (DBShop)o2;
        
        int r = target.ID - src.ID;
        return r == 0 ? 0 : (r > 0 ? -1 : 1);
    }
}

/// <summary>
/// Compares boxed ints, ascending by default; isDesc reverses the sign.
/// </summary>
public class IntListSort : IComparer
{
    bool isDesc;
    public IntListSort (bool isDesc = false) {
        this.isDesc = isDesc;
    }
    
    public int Compare (object o1, object o2)
    {
        int src = (int)o1;
        int target = (int)o2;
        
        // For example, src 2 and target 5 give r = 3: ascending returns -1 and puts 2 first, while
        // descending returns 1 and puts 5 first.
        int r = target - src;
        if (isDesc) {
            return r == 0 ? 0 : (r > 0 ? 1 : -1);
        } else {
            return r == 0 ? 0 : (r > 0 ? -1 : 1);
        }
    }
}

/// <summary>
/// Keeps members whose post is 0 in one block and orders all other members by renownWeek. Two
/// post-0 members compare equal whatever their renown.
/// </summary>
public class AllianceMemSort : IComparer
{
    bool isDesc;
    public AllianceMemSort (bool isDesc = false) {
        this.isDesc = isDesc;
    }
    
    public int Compare (object o1, object o2)
    {
        DBAllianceMember src = (DBAllianceMember)o1;
        DBAllianceMember target = (DBAllianceMember)o2;
        
        int r = target.renownWeek - src.renownWeek;
        if (isDesc)
        {
            // Descending puts post-0 members last and higher renown first. For example, nonzero
            // posts with src renown 10 and target 30 give r = 20, which returns 1, so target comes
            // first; src.post 0 against target.post 2 also returns 1.
            return src.post == 0 ? (target.post == 0 ? 0 : 1) : (target.post == 0 ? -1 : (r == 0 ? 0 : (r > 0 ? 1 : -1)));
        }
        else
        {
            // Ascending mirrors the descending rule: post-0 members go first, then lower
            // renownWeek before higher.
            return src.post == 0 ? (target.post == 0 ? 0 : -1) : (target.post == 0 ? 1 : (r == 0 ? 0 : (r > 0 ? -1 : 1)));
        }
    }
}

/// <summary>
/// Holds numeric IDs in separate ranges: 1 to 17 for buildings and obstacles, 1001 to 1007 for
/// defenses, 1008 to 1025 for units and heroes, 2000 to 2006 for traps, 3000 to 3002 for spells,
/// and 9001 to 9006 for flags and the sculpture.
/// </summary>
public class DBGIDS
{
    public const int Headquarters = 1;
    public const int TechnologicalCenter = 2;
    public const int Arsenal = 3;
    public const int OilWell = 4;
    public const int GoldMine = 5;
	public const int Alliance = 6;
    public const int Colonial = 7;
    public const int Wall = 8;
    public const int Dockyard = 10;
    public const int GoldStorage = 11;
    public const int OilStorage = 12;

    public const int Cannon = 1001;            // 炮台
    public const int ArrowTower = 1002;        // 箭塔
    public const int HeavyGun = 1003;          // 重炮
    public const int Rocket = 1004;            // 火箭炮
    public const int Mortar = 1005;            // 迫击炮
    public const int Thunderbolt = 1006;       // 雷神锤
    public const int DestroyerRocket = 1007;   // 破坏神火箭

    public const int Landmine = 2000;          // 地雷
    public const int AirBomb = 2001;           // 空气炸弹
    public const int Mine = 2002;              // 金鑛
    public const int FrozenMine = 2003;        // 冰冻陷阱
    public const int IceStorm = 2004;          // 寒冰陷阱
    public const int Monster = 2005;           // 怪物陷阱
    public const int Swirl = 2006;             // 漩涡陷阱

    public const int ObstructTree = 9;         // 障碍树
    public const int Tree2 = 13;
    public const int Pine = 14;
    public const int Wood = 15;
    public const int Bush = 16;
	public const int CallHeroDoor = 17;

    public const int Flag1 = 9001;             // 宣布牌
    public const int Flag2 = 9002;             // 宣布牌
    public const int Flag3 = 9003;             // 宣布牌
    public const int Flag4 = 9004;             // 宣布牌
    public const int Flag5 = 9005;             // 宣布牌
    public const int Sculpture = 9006;         // 石像

    public const int Barbarian = 1008;         // 野蛮人
    public const int Archer = 1009;            // 弓箭手
    public const int Goblin = 1010;            // 哥布林
    public const int Giant = 1011;             // 巨人
    public const int WallBreaker = 1012;       // 炸弹人
    public const int Balloon = 1013;           // 气球兵
    public const int KingFlagShip = 1014;      // 王者战船

    public const int LandCraft   = 1016;          // 登陆艇
    public const int Worker1   = 1017;            // 一号机
    public const int Worker2   = 1018;            // 二号机

    public const int LandDragon  = 1020;          // 陆龙
    public const int ElementsNaga  = 1021;        // 元族那迦
    public const int Machinery  = 1022;           // 机械师
    public const int Spirit  = 1023;              // 金属风精灵
    public const int FireSpirit  = 1024;          // 火炎精
    public const int Jelly  = 1025;               // 人形果冻

    public const int AirRaidMagic  = 3000;          // 空袭术
    public const int CureMagic  = 3001;             // 治疗术
    public const int WildMagic  = 3002;             // 狂暴术

    /// <summary>
    /// Lists building, defense, trap, obstacle, flag and sculpture IDs, plus CallHeroDoor. It
    /// leaves out unit, hero and spell IDs.
    /// </summary>
    public static int[] buildingGrids = new int[] {
        Headquarters, TechnologicalCenter, Arsenal, OilWell, GoldMine, Alliance, Colonial, Wall, Dockyard, GoldStorage, OilStorage,
        Cannon, ArrowTower, HeavyGun, Rocket, Mortar, Thunderbolt, DestroyerRocket,

        Landmine, AirBomb, Mine, FrozenMine, IceStorm, Monster, Swirl,
        ObstructTree, Tree2, Pine, Wood, Bush,
        Flag1, Flag2, Flag3, Flag4, Flag5, Sculpture,
		CallHeroDoor
    };

    /// <summary>
    /// Holds only the five obstacle IDs; CallHeroDoor (17) is left out even though its number lies
    /// next to them.
    /// </summary>
    public static int[] ObsGrids = new int[] {
        ObstructTree, Tree2, Pine, Wood, Bush
    };

    /// <summary>
    /// Leaves out Worker1 and Worker2, although they lie in the same 1008 to 1018 range.
    /// </summary>
    public static int[] Ships = new int[] {
        Barbarian, Archer, Goblin, Giant, WallBreaker, Balloon, KingFlagShip, LandCraft
    };

    public static int[] heros = new int[] {
        LandDragon, ElementsNaga, Machinery, Spirit, FireSpirit, Jelly
    };

    public static int[] skills = new int[] {
        AirRaidMagic, CureMagic, WildMagic
    };

    /// <summary>
    /// These piece codes restart at 1, so they share values with Headquarters and the other low
    /// building IDs and must not be mixed with entity IDs.
    /// </summary>
    public const int PieceHitpoints  = 1;
    public const int PieceDamage  = 2;
    public const int PieceAttackSpeed  = 3;

    public static int[] pieces = new int[] {
        PieceHitpoints, PieceDamage, PieceAttackSpeed
    };
}

/// <summary>
/// Holds category codes: 1 to 8 for island objects and skills, and 1000 and up for units.
/// </summary>
public class SType
{
    public const int TBuilding = 1;
    public const int TResBuilding = 2;
    public const int TWall = 3;
    public const int TDefense = 4;
    public const int TTrap = 5;
    public const int TDecoration = 6;
    public const int TObstruct = 7;
    public const int TSkill = 8;
    public const int TShip = 1000;
    public const int TRole = 1001;
    public const int THero = 1002;
    
    /// <summary>
    /// Returns the localised label for a category. TObstruct, TRole and THero have no case, so they
    /// return an empty string just as unknown codes do.
    /// </summary>
    public static string typeName(int type)
    {
        switch (type)
        {
        case TBuilding: return Utl.getLocString("AllBuilding");
        case TResBuilding: return Utl.getLocString("ResBuilding");
        case TWall: return Utl.getLocString("Wall");
        case TDefense: return Utl.getLocString("Defenses");
        case TTrap: return Utl.getLocString("Trap");
        case TDecoration: return Utl.getLocString("Decoration");
        case TShip: return Utl.getLocString("Ships");
        case TSkill: return Utl.getLocString("Skill");
        default: return string.Empty;
        }
    }
}

/// <summary>
/// Holds building state codes starting at 1, so 0 matches no state.
/// </summary>
public class BState
{
    public const int Idle = 1;          // 空闲状态
    public const int Temp = 2;          // 临时摆放状态（未保存）
    public const int Upgrading = 3;     // 升级中
    public const int Collect = 4;       // 可收获（资源类）
    public const int Cooldown = 5;      // 冷却状态（营地、兵营）
    public const int Destroied = 6;     // 被摧毁状态
}

public class TipsGuide
{
    public TipsGuide () {}
    
    /// <summary>
    /// Holds the twelve worker line keys; getWorkerTalking stores the chosen key itself, not
    /// localised text.
    /// </summary>
    static ArrayList workerTalkings = ListEx.builder ()
        .Add ("WorkerTalk1")
        .Add ("WorkerTalk2")
        .Add ("WorkerTalk3")
        .Add ("WorkerTalk4")
        .Add ("WorkerTalk5")
        .Add ("WorkerTalk6")
        .Add ("WorkerTalk7")
        .Add ("WorkerTalk8")
        .Add ("WorkerTalk9")
        .Add ("WorkerTalk10")
        .Add ("WorkerTalk11")
        .Add ("WorkerTalk12")
        .ToList ();
    
    /// <summary>
    /// This single instance is reused by every getter, so a reference kept from an earlier call
    /// changes on the next one.
    /// </summary>
    static TipsGuidContent retTip = new TipsGuidContent ();
    /// <summary>
    /// Maps tip keys to guide actions. WomanTalk1, 7, 11 and 12 have no entry, so those tips get a
    /// null onClick.
    /// </summary>
    static Hashtable womanGuidMap = MapEx.builder ()
        .Add ("WomanTalk2", new DelegateWithNoneParam (guidCollectRes))
        .Add ("WomanTalk3", new DelegateWithNoneParam (guidAchievement))
        .Add ("WomanTalk4", new DelegateWithNoneParam (guidCreateBuilding))
        .Add ("WomanTalk5", new DelegateWithNoneParam (guidCreateBuildingDefense))
        .Add ("WomanTalk6", new DelegateWithNoneParam (guidReadMail))
        .Add ("WomanTalk8", new DelegateWithNoneParam (guidGotoPve))
        .Add ("WomanTalk9", new DelegateWithNoneParam (guidGotoPvp))
        .Add ("WomanTalk10", new DelegateWithNoneParam (guidBuySkill))
        .Add ("WomanTalk13", new DelegateWithNoneParam (guidBuyBuilder))
        .Add ("WomanTalk14", new DelegateWithNoneParam (guidCreateTrap))
        .ToMap ();
    
    /// <summary>
    /// Always returns true; it checks no state.
    /// </summary>
    public static bool haveTips ()
    {
        return true;
    }
    
    public static TipsGuidContent getWorkerTalking ()
    {
        retTip.person = NPanelTipsGuid.PersonType.worker;
        // Chooses at random between two sources: the first stores the localised text of a random
        // DBTips row's GID, and the second stores a random key from workerTalkings.
        if (NumEx.NextBool ())
        {
            DBTips tip = DBCFTips.getRandom ();
            retTip.contentKey = Utl.getLocString (tip.GID);
        }
        else
        {
            int i = NumEx.NextInt (0, workerTalkings.Count);
            retTip.contentKey = workerTalkings [i].ToString ();
        }
        
        // Clears any action left on the shared instance by an earlier woman tip, so a worker line
        // never carries a stale click action.
        retTip.onClick = null;
        return retTip;
    }
    
    /// <summary>
    /// Builds a fresh list of eligible tip keys on each call and returns one of them on the shared
    /// retTip.
    /// </summary>
    public static TipsGuidContent getWomanTalking ()
    {
        retTip.person = NPanelTipsGuid.PersonType.woman;
        ArrayList ls = new ArrayList ();

        if (SIsland.self.canUpgradeBuilding ()) ls.Add ("WomanTalk1");
        if (SIsland.self.canCollectRes ()) ls.Add ("WomanTalk2");
        if (DBUtl.hadRewardAchievement ()) ls.Add ("WomanTalk3");
        if (DBUtl.isCanCreateBuilding (0)) ls.Add ("WomanTalk4");
        if (DBUtl.isCanCreateBuilding (4)) ls.Add ("WomanTalk5");
        if (DBUtl.haveUnreadMail ()) ls.Add ("WomanTalk6");
        // WomanTalk7 is added with no condition, so the list always has at least one key.
        ls.Add ("WomanTalk7");
        if (GlVar.userInfor.currNpc < 50) ls.Add ("WomanTalk8");
        // Adds the tip once protectTime is at or before Utl.nowMS().
        if (GlVar.userInfor.protectTime - Utl.nowMS () <= 0) ls.Add ("WomanTalk9");
        if (DBUtl.isCanBuySkill ()) ls.Add ("WomanTalk10");
        if (SIsland.self.isGoldFullStorage) ls.Add ("WomanTalk11");
        if (SIsland.self.isOilFullStorage) ls.Add ("WomanTalk12");
        // Needs both conditions: no free builders and maxOrderNum below 5.
        if (DBUtl.getFreeBuilders () <= 0 && GlVar.userInfor.maxOrderNum < 5) ls.Add ("WomanTalk13");
		if (DBUtl.isCanCreateBuilding (5)) ls.Add ("WomanTalk14");
        
        string tipKey = string.Empty;
        if (ls.Count > 0)
        {
            int i = NumEx.NextInt (0, ls.Count);
            tipKey = ls [i].ToString ();
        }
        
        // Only tipKey is used from here on; the list is emptied and dropped.
        ls.Clear ();
        ls = null;
        
        if (string.IsNullOrEmpty (tipKey))
        {
            // getWorkerTalking sets person back to worker and returns the same shared object, so
            // the assignment does not change which object retTip refers to.
            return retTip = getWorkerTalking ();
        }
        else
        {
            retTip.contentKey = tipKey;
            // A key with no map entry gives null, which leaves the tip without a click action.
            object func = MapEx.getObject (womanGuidMap, tipKey);
            retTip.onClick = func == null ? null : (DelegateWithNoneParam)func;
        }
        
        return retTip;
    }

    /// <summary>
    /// Each guide helper configures the shared NPanelGuidMask for one task with the flags (false,
    /// true), then shows it; init must come before showPanel so the panel opens already set up.
    /// </summary>
    static void guidCollectRes ()
    {
        NPanelGuidMask.self.init4CollectRes (false, true);
        NPanelManager.showPanel (NPanelGuidMask.self);
    }

    static void guidAchievement ()
    {
        NPanelGuidMask.self.init4Achievement (false, true);
        NPanelManager.showPanel (NPanelGuidMask.self);
    }

    static void guidCreateBuilding ()
    {
        NPanelGuidMask.self.init4CreateBuilding (false, true);
        NPanelManager.showPanel (NPanelGuidMask.self);
    }

    static void guidCreateBuildingDefense ()
    {
        NPanelGuidMask.self.init4CreateBuildingDefense (false, true);
        NPanelManager.showPanel (NPanelGuidMask.self);
    }

    static void guidReadMail ()
    {
        NPanelGuidMask.self.init4ReadMail (false, true);
        NPanelManager.showPanel (NPanelGuidMask.self);
    }

    static void guidGotoPve ()
    {
        NPanelGuidMask.self.init4GotoPve (false, true);
        NPanelManager.showPanel (NPanelGuidMask.self);
    }

    static void guidGotoPvp ()
    {
        NPanelGuidMask.self.init4GotoPvp (false, true);
        NPanelManager.showPanel (NPanelGuidMask.self);
    }

    static void guidBuySkill ()
    {
        NPanelGuidMask.self.init4BuySkill (false, true);
        NPanelManager.showPanel (NPanelGuidMask.self);
    }

    static void guidBuyBuilder ()
    {
        NPanelGuidMask.self.init4BuyBuilder (false, true);
        NPanelManager.showPanel (NPanelGuidMask.self);
    }
	
	static void guidCreateTrap ()
    {
        NPanelGuidMask.self.init4CreateTrap (false, true);
        NPanelManager.showPanel (NPanelGuidMask.self);
    }
}

/// <summary>
/// Tracks the attacking side: a ship count plus lists of running ships, used spells and entries in
/// watingSailor.
/// </summary>
public class FOffense
{
    public int ships = 0;
    public NewList runShips = new NewList ();
    public NewList usedSpells = new NewList ();
    public NewList watingSailor = new NewList ();

    public FOffense () {}

    /// <summary>
    /// Checks the count first. With ships at 0 and runShips empty or all dead, it returns false.
    /// </summary>
    public bool isLived ()
    {
        if (ships > 0) return true;

        foreach (SShip ss in runShips)
        {
            if (ss.isLived) return true;
        }

        return false;
    }
}

/// <summary>
/// Tracks the defending side's buildings, traps, obstacles, decorations, ships and spells as
/// separate lists.
/// </summary>
public class FDefense
{
    public NewList buildings = new NewList ();
    public NewList traps = new NewList ();
    public NewList obstacles = new NewList ();
    public NewList decos = new NewList ();
    public NewList ships = new NewList ();
    public NewList spells = new NewList ();

    public FDefense () {}

    /// <summary>
    /// Ignores walls, so a side with only walls standing, or with no buildings at all, counts as
    /// not lived.
    /// </summary>
    public bool isLived ()
    {
        foreach (SBuilding s in buildings)
        {
            if (!s.isWall && s.isLived) return true;
        }
        return false;
    }

    /// <summary>
    /// Checks defending ships separately; isLived does not look at them.
    /// </summary>
    public bool isShipsLived ()
    {
        foreach (SShip ss in ships)
        {
            if (ss.isLived) return true;
        }

        return false;
    }
}
