using UnityEngine;
using System.Collections;

public partial class DBCFBuildingData {
	public DBCFBuildingData() 
	{
		
	}
	
	/// <summary>
	/// Static, so one list is shared by every instance and caller.
	/// </summary>
	public static ArrayList datas = new ArrayList(); 
	/// <summary>
	/// Starts false.
	/// </summary>
	public static bool isInited = false;	

	/// <summary>
	/// Fills the building table once: for each building the game places (the buildings, defences,
	/// traps, decorations and obstacles of DBGIDS.buildingGrids, the alliance port and the hero door),
	/// one row per level up to what the headquarters table leads to. A group row holds what all
	/// levels share; each level row is a copy of it with that level's numbers. Level 1 is the price
	/// of building it; level n the price of the upgrade to n. Costs never pass what the storages the
	/// required headquarters level allows can hold. BuildTimeM is in minutes, 0 for what is built at
	/// once; ranges and radii are in hundredths of a cell, times in milliseconds.
	/// </summary>
	public static void init()
	{
		if (isInited)
		{
			return;
		}
		DBBuilding g = null;

		// Headquarters: storage of both resources.           lev hq  cost     min   hp
		g = group(DBGIDS.Headquarters, SType.TBuilding, "主基地", "Headquarters", 4, ResType.Gold);
		store(lev(g, 1, 0, 0, 1, 1500), 1000, 1000);
		store(lev(g, 2, 1, 1000, 5, 1600), 1500, 1500);
		store(lev(g, 3, 2, 4000, 60, 1850), 2000, 2000);
		store(lev(g, 4, 3, 25000, 180, 2100), 3000, 3000);
		store(lev(g, 5, 4, 150000, 480, 2400), 4000, 4000);
		store(lev(g, 6, 5, 750000, 720, 2800), 5000, 5000);
		store(lev(g, 7, 6, 1200000, 1440, 3200), 6000, 6000);
		store(lev(g, 8, 7, 2000000, 2880, 3700), 7000, 7000);
		store(lev(g, 9, 8, 3000000, 4320, 4200), 8000, 8000);
		store(lev(g, 10, 9, 3500000, 5760, 5000), 10000, 10000);

		// Tech centre: researches the ships' levels (up to their TechCenterLevel 8).
		g = group(DBGIDS.TechnologicalCenter, SType.TBuilding, "科技研究中心", "TechnologicalCentre", 3, ResType.Oil);
		lev(g, 1, 3, 25000, 30, 500);
		lev(g, 2, 4, 50000, 300, 550);
		lev(g, 3, 5, 90000, 720, 600);
		lev(g, 4, 6, 270000, 1440, 650);
		lev(g, 5, 7, 500000, 2880, 700);
		lev(g, 6, 8, 1000000, 4320, 750);
		lev(g, 7, 9, 2000000, 5760, 800);
		lev(g, 8, 10, 3000000, 7200, 850);

		// Arsenal: Space is the ships it holds (all arsenals together the headquarters'
		// TroopHousing), SpaceLimited what it holds and trains at once (up to ArsenalLev 7).
		g = group(DBGIDS.Arsenal, SType.TBuilding, "军工厂", "Arsenal", 3, ResType.Oil);
		space(lev(g, 1, 1, 200, 1, 250), 20);
		space(lev(g, 2, 2, 1000, 15, 290), 25);
		space(lev(g, 3, 3, 2500, 120, 330), 35);
		space(lev(g, 4, 4, 5000, 240, 370), 40);
		space(lev(g, 5, 5, 10000, 480, 420), 45);
		space(lev(g, 6, 6, 80000, 960, 470), 50);
		space(lev(g, 7, 7, 240000, 1440, 520), 55);

		// Oil well and gold mine: per hour, the most held before collecting, and the amount that
		// shows the collect sign.
		g = group(DBGIDS.OilWell, SType.TResBuilding, "油井", "OilWell", 3, ResType.Gold);
		g.ProducesRscType = ResType.Oil;
		g.CollectEffect = "aif/elixir_collect_02";
		mines(g);
		g = group(DBGIDS.GoldMine, SType.TResBuilding, "金矿", "GoldMine", 3, ResType.Oil);
		g.ProducesRscType = ResType.Gold;
		g.CollectEffect = "aif/coins_collect_01";
		mines(g);

		// Alliance port: the members an alliance can have.
		g = group(DBGIDS.Alliance, SType.TBuilding, "联盟港口", "Alliance", 3, ResType.Gold);
		lev(g, 1, 3, 10000, 60, 1000).MaxMembers = 10;
		lev(g, 2, 4, 40000, 240, 1400).MaxMembers = 15;
		lev(g, 3, 5, 100000, 480, 2000).MaxMembers = 20;
		lev(g, 4, 6, 300000, 720, 2600).MaxMembers = 25;
		lev(g, 5, 7, 800000, 1440, 3000).MaxMembers = 30;
		lev(g, 6, 8, 1500000, 2880, 3400).MaxMembers = 40;

		// Walls: built and raised at once.
		g = group(DBGIDS.Wall, SType.TWall, "围墙", "Wall", 1, ResType.Gold);
		lev(g, 1, 2, 200, 0, 300);
		lev(g, 2, 2, 1000, 0, 500);
		lev(g, 3, 3, 5000, 0, 700);
		lev(g, 4, 4, 10000, 0, 900);
		lev(g, 5, 5, 30000, 0, 1400);
		lev(g, 6, 6, 75000, 0, 2000);

		// Gold and oil storages.
		g = group(DBGIDS.GoldStorage, SType.TResBuilding, "金库", "GoldStorage", 3, ResType.Oil);
		g.ProducesRscType = ResType.Gold;
		g.CollectEffect = "aif/coins_collect_01";
		storages(g, 1, 0);
		g = group(DBGIDS.OilStorage, SType.TResBuilding, "油库", "OilStorage", 3, ResType.Gold);
		g.ProducesRscType = ResType.Oil;
		g.CollectEffect = "aif/elixir_collect_02";
		storages(g, 0, 1);

		// Hero door: where the heroes are summoned; every island has one.
		g = group(DBGIDS.CallHeroDoor, SType.TBuilding, "CallHeroDoor", "CallHeroDoor", 3, ResType.Oil);
		lev(g, 1, 1, 0, 0, 800);

		// Defences, on ground or shallow sea; Damage by level.  lev hq  cost    min   hp
		g = defence(DBGIDS.Cannon, "预警机炮", "Cannon", 1, 900, 0, 800, 0, true, false, "aif/cannon1");
		lev(g, 1, 1, 250, 1, 400).Damage = 9;
		lev(g, 2, 1, 1000, 15, 450).Damage = 11;
		lev(g, 3, 2, 4000, 120, 500).Damage = 15;
		lev(g, 4, 3, 16000, 240, 590).Damage = 19;
		lev(g, 5, 4, 50000, 480, 690).Damage = 25;
		lev(g, 6, 5, 100000, 720, 800).Damage = 31;
		lev(g, 7, 6, 200000, 1440, 910).Damage = 40;
		lev(g, 8, 7, 400000, 2880, 1020).Damage = 48;
		g = defence(DBGIDS.ArrowTower, "狙击塔", "ArrowTower", 1, 1000, 0, 1000, 0, true, true, "aif/bullet_normal");
		lev(g, 1, 2, 1000, 15, 380).Damage = 11;
		lev(g, 2, 2, 2000, 30, 420).Damage = 15;
		lev(g, 3, 3, 5000, 60, 460).Damage = 19;
		lev(g, 4, 4, 20000, 240, 500).Damage = 25;
		lev(g, 5, 5, 80000, 480, 540).Damage = 30;
		lev(g, 6, 5, 180000, 720, 580).Damage = 35;
		lev(g, 7, 6, 360000, 1440, 630).Damage = 40;
		lev(g, 8, 7, 720000, 2880, 690).Damage = 48;
		g = defence(DBGIDS.HeavyGun, "迫击炮", "HeavyGun", 3, 1100, 400, 5000, 150, true, false, "aif/cannon2");
		lev(g, 1, 3, 8000, 480, 400).Damage = 20;
		lev(g, 2, 4, 32000, 720, 450).Damage = 25;
		lev(g, 3, 5, 120000, 1440, 500).Damage = 30;
		lev(g, 4, 6, 400000, 2880, 550).Damage = 35;
		lev(g, 5, 7, 800000, 4320, 600).Damage = 45;
		lev(g, 6, 8, 1600000, 5760, 650).Damage = 55;
		lev(g, 7, 9, 3200000, 7200, 700).Damage = 65;
		g = defence(DBGIDS.Rocket, "防空火箭", "Rocket", 4, 1000, 0, 1000, 0, false, true, "aif/missile");
		lev(g, 1, 5, 22500, 300, 800).Damage = 80;
		lev(g, 2, 6, 90000, 720, 850).Damage = 110;
		lev(g, 3, 7, 270000, 1440, 900).Damage = 140;
		lev(g, 4, 8, 540000, 2880, 950).Damage = 160;
		lev(g, 5, 9, 1080000, 4320, 1000).Damage = 190;
		lev(g, 6, 10, 2160000, 5760, 1050).Damage = 230;
		g = defence(DBGIDS.Mortar, "散射机炮", "Mortar", 11, 700, 0, 1500, 100, true, false, "aif/cannon1");
		g.PreferedTargetType = SType.TRole;
		g.PreferedTargetDamageMod = 2;
		lev(g, 1, 5, 120000, 720, 450).Damage = 20;
		lev(g, 2, 6, 220000, 1440, 500).Damage = 24;
		lev(g, 3, 7, 320000, 2880, 550).Damage = 28;
		lev(g, 4, 8, 620000, 4320, 600).Damage = 32;
		lev(g, 5, 9, 1200000, 5760, 650).Damage = 38;
		lev(g, 6, 10, 2400000, 7200, 700).Damage = 44;
		g = defence(DBGIDS.Thunderbolt, "电磁塔", "Thunderbolt", 6, 700, 0, 2000, 0, true, true, "aif/bullet_electric");
		lev(g, 1, 6, 1000000, 1440, 600).Damage = 34;
		lev(g, 2, 7, 1250000, 2880, 630).Damage = 40;
		lev(g, 3, 8, 1500000, 4320, 660).Damage = 48;
		lev(g, 4, 9, 2000000, 5760, 690).Damage = 56;
		lev(g, 5, 10, 2500000, 7200, 730).Damage = 64;
		g = defence(DBGIDS.DestroyerRocket, "飞弹炮", "DestroyerRocket", 8, 1200, 300, 3000, 150, true, true, "aif/missile");
		lev(g, 1, 8, 2000000, 4320, 1200).Damage = 100;
		lev(g, 2, 9, 2500000, 5760, 1350).Damage = 130;
		lev(g, 3, 10, 3000000, 7200, 1500).Damage = 160;

		// Traps: hidden until they go off within TriggerRadius.    lev hq  cost    hp
		g = trap(DBGIDS.Landmine, "地雷", "Landmine", 150, 300, 500, true, false, true, false);
		lev(g, 1, 1, 400, 0, 100).Damage = 20;
		lev(g, 2, 2, 1000, 0, 100).Damage = 24;
		lev(g, 3, 4, 10000, 0, 100).Damage = 29;
		lev(g, 4, 6, 100000, 0, 100).Damage = 35;
		lev(g, 5, 8, 800000, 0, 100).Damage = 42;
		// The air balloon flies at the target (MoveSpeed) before it bursts.
		g = trap(DBGIDS.AirBomb, "防空气球", "AirBomb", 500, 300, 1000, false, true, true, true);
		g.MoveSpeed = 300;
		lev(g, 1, 3, 4000, 0, 100).Damage = 100;
		lev(g, 2, 5, 20000, 0, 100).Damage = 120;
		lev(g, 3, 7, 200000, 0, 100).Damage = 144;
		lev(g, 4, 9, 1000000, 0, 100).Damage = 173;
		g = trap(DBGIDS.Mine, "水雷", "Mine", 150, 200, 500, true, false, false, true);
		lev(g, 1, 2, 1500, 0, 100).Damage = 60;
		lev(g, 2, 4, 15000, 0, 100).Damage = 80;
		lev(g, 3, 6, 150000, 0, 100).Damage = 100;
		lev(g, 4, 8, 1000000, 0, 100).Damage = 120;
		// FrozenTime: how long a hit unit stays frozen.
		g = trap(DBGIDS.FrozenMine, "冰冻地雷", "FrozenMine", 150, 200, 500, true, false, true, false);
		frozen(lev(g, 1, 2, 2000, 0, 100), 10, 3000);
		frozen(lev(g, 2, 4, 20000, 0, 100), 15, 4000);
		frozen(lev(g, 3, 6, 200000, 0, 100), 20, 5000);
		frozen(lev(g, 4, 8, 1200000, 0, 100), 25, 6000);
		// The storm and the whirlpool strike every AttackSpeedMS for FrozenTime.
		g = trap(DBGIDS.IceStorm, "风暴控制器", "IceStorm", 300, 400, 1000, true, true, true, true);
		frozen(lev(g, 1, 4, 30000, 0, 100), 8, 6000);
		frozen(lev(g, 2, 6, 300000, 0, 100), 12, 7000);
		frozen(lev(g, 3, 8, 1500000, 0, 100), 16, 8000);
		g = trap(DBGIDS.Monster, "海怪", "Monster", 200, 200, 1000, true, false, false, true);
		lev(g, 1, 3, 12000, 0, 100).Damage = 150;
		lev(g, 2, 5, 120000, 0, 100).Damage = 200;
		lev(g, 3, 7, 1200000, 0, 100).Damage = 250;
		g = trap(DBGIDS.Swirl, "漩涡制造器", "Swirl", 250, 300, 500, true, false, false, true);
		frozen(lev(g, 1, 4, 25000, 0, 100), 5, 5000);
		frozen(lev(g, 2, 6, 250000, 0, 100), 8, 6000);
		frozen(lev(g, 3, 8, 1250000, 0, 100), 11, 7000);

		// Decorations: bought and placed at once.                lev hq  cost   min  hp
		lev(group(DBGIDS.Flag1, SType.TDecoration, "旗帜1", "Flag1", 1, ResType.Gold), 1, 1, 1000, 0, 100);
		lev(group(DBGIDS.Flag2, SType.TDecoration, "旗帜2", "Flag2", 1, ResType.Gold), 1, 1, 1000, 0, 100);
		lev(group(DBGIDS.Flag3, SType.TDecoration, "旗帜3", "Flag3", 1, ResType.Gold), 1, 1, 1000, 0, 100);
		lev(group(DBGIDS.Flag4, SType.TDecoration, "旗帜4", "Flag4", 1, ResType.Gold), 1, 1, 1000, 0, 100);
		lev(group(DBGIDS.Flag5, SType.TDecoration, "旗帜5", "Flag5", 1, ResType.Gold), 1, 1, 1000, 0, 100);
		lev(group(DBGIDS.Sculpture, SType.TDecoration, "雕塑", "Sculpture", 2, ResType.Gold), 1, 1, 2000, 0, 200);

		// Obstacles: the cost and minutes are those of clearing one (or of buying a tree).
		lev(group(DBGIDS.ObstructTree, SType.TObstruct, "椰树", "Coco", 2, ResType.Gold), 1, 0, 500, 1, 100);
		lev(group(DBGIDS.Tree2, SType.TObstruct, "树", "Tree", 2, ResType.Gold), 1, 0, 500, 1, 100);
		lev(group(DBGIDS.Pine, SType.TObstruct, "松树", "Pine", 2, ResType.Gold), 1, 0, 500, 1, 100);
		lev(group(DBGIDS.Wood, SType.TObstruct, "树桩", "Wood", 1, ResType.Gold), 1, 0, 100, 0, 100);
		lev(group(DBGIDS.Bush, SType.TObstruct, "灌木", "Bush", 1, ResType.Gold), 1, 0, 100, 0, 100);

		isInited = true;
	}

	/// <summary>
	/// A group's shared row; its levels are copies of it. Icon and DescKey follow the NameKey.
	/// </summary>
	static DBBuilding group(int gid, int type, string name, string nameKey, int width, string buildRscType)
	{
		DBBuilding g = new DBBuilding();
		g.GID = gid;
		g.Type = type;
		g.Name = name;
		g.NameKey = nameKey;
		g.DescKey = nameKey + "Infor";
		g.Icon = nameKey;
		g.Width = width;
		g.Height = width;
		g.BuildRscType = buildRscType;
		g.PlaceGround = true;
		g.CanDrag = true;
		g.SelectedEffect = "aif/button_click";
		g.ProducesRscType = string.Empty;
		g.CollectEffect = string.Empty;
		g.AttackEffect = string.Empty;
		g.DeployEffect = string.Empty;
		g.PreferedTargetDamageMod = 1;
		return g;
	}

	/// <summary>
	/// Adds one level of a group and gives it back for its other numbers.
	/// </summary>
	static DBBuilding lev(DBBuilding g, int lev, int headquartersLevel, int cost, int minutes, int hitpoints)
	{
		DBBuilding one = DBBuilding.parse(g.ToMap());
		one.ID = datas.Count + 1;
		one.Lev = lev;
		one.HeadquartersLevel = headquartersLevel;
		one.BuildCost = cost;
		one.BuildTimeM = minutes;
		one.Hitpoints = hitpoints;
		datas.Add(one);
		return one;
	}

	static void store(DBBuilding one, int gold, int oil)
	{
		one.MaxStoredGold = gold;
		one.MaxStoredOil = oil;
	}

	static void space(DBBuilding one, int space)
	{
		one.Space = space;
		one.SpaceLimited = space * 2;
	}

	static void frozen(DBBuilding one, int damage, int frozenTime)
	{
		one.Damage = damage;
		one.FrozenTime = frozenTime;
	}

	/// <summary>
	/// The ten levels of an oil well or a gold mine.   lev hq  cost   min   hp  perHour  max  sign
	/// </summary>
	static void mines(DBBuilding g)
	{
		mine(lev(g, 1, 1, 150, 1, 400), 200, 500, 50);
		mine(lev(g, 2, 1, 300, 5, 440), 400, 1000, 100);
		mine(lev(g, 3, 2, 700, 15, 480), 600, 1500, 150);
		mine(lev(g, 4, 2, 1400, 60, 520), 800, 2500, 250);
		mine(lev(g, 5, 3, 3500, 120, 560), 1000, 10000, 1000);
		mine(lev(g, 6, 3, 7000, 240, 600), 1300, 20000, 2000);
		mine(lev(g, 7, 4, 14000, 480, 640), 1600, 30000, 3000);
		mine(lev(g, 8, 4, 28000, 720, 680), 1900, 50000, 5000);
		mine(lev(g, 9, 5, 56000, 1440, 720), 2200, 75000, 7500);
		mine(lev(g, 10, 6, 84000, 2880, 780), 2500, 100000, 10000);
	}

	static void mine(DBBuilding one, int perHour, int max, int iconLimit)
	{
		one.ResourcePerHour = perHour;
		one.ResourceMax = max;
		one.ResourceIconLimit = iconLimit;
	}

	/// <summary>
	/// The ten levels of a storage; gold and oil (0 or 1) pick what it holds.   lev hq  cost  min  hp
	/// </summary>
	static void storages(DBBuilding g, int gold, int oil)
	{
		int[] caps = { 1500, 3000, 6000, 12000, 25000, 45000, 100000, 225000, 450000, 1000000 };
		DBBuilding[] levs = {
			lev(g, 1, 1, 300, 1, 400),
			lev(g, 2, 2, 750, 15, 600),
			lev(g, 3, 2, 1500, 60, 800),
			lev(g, 4, 3, 3000, 120, 1000),
			lev(g, 5, 3, 6000, 180, 1200),
			lev(g, 6, 3, 12000, 240, 1400),
			lev(g, 7, 4, 25000, 360, 1600),
			lev(g, 8, 4, 50000, 480, 1800),
			lev(g, 9, 5, 100000, 720, 2000),
			lev(g, 10, 6, 250000, 1440, 2200)
		};
		for (int i = 0; i < levs.Length; i++)
		{
			store(levs[i], caps[i] * gold, caps[i] * oil);
		}
	}

	/// <summary>
	/// A defence group: its bullet (DBCFBulletData), ranges, time between shots, splash radius, what
	/// it can hit and its sound.
	/// </summary>
	static DBBuilding defence(int gid, string name, string nameKey, int bullets, int range, int minRange, int attackSpeedMS, int damageRadius, bool ground, bool air, string attackEffect)
	{
		DBBuilding g = group(gid, SType.TDefense, name, nameKey, 3, ResType.Gold);
		g.PlaceSea = true;
		g.Bullets = bullets;
		g.AttackRange = range;
		g.MinAttackRange = minRange;
		g.AttackSpeedMS = attackSpeedMS;
		g.DamageRadius = damageRadius;
		g.GroundTargets = ground;
		g.AirTargets = air;
		g.AttackEffect = attackEffect;
		return g;
	}

	/// <summary>
	/// A trap group: trigger and damage radii, its delay (and strike interval), what it can hit and
	/// where it can lie.
	/// </summary>
	static DBBuilding trap(int gid, string name, string nameKey, int triggerRadius, int damageRadius, int attackSpeedMS, bool ground, bool air, bool placeGround, bool placeSea)
	{
		DBBuilding g = group(gid, SType.TTrap, name, nameKey, 1, ResType.Gold);
		g.Hidden = true;
		g.TriggerRadius = triggerRadius;
		g.DamageRadius = damageRadius;
		g.AttackSpeedMS = attackSpeedMS;
		g.GroundTargets = ground;
		g.AirTargets = air;
		g.PlaceGround = placeGround;
		g.PlaceSea = placeSea;
		g.AttackEffect = "aif/bullet_airbomb";
		return g;
	}
}
