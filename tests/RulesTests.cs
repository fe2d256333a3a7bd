/*
 * Checks DBUtl's game rules against the global state that Play.bareIsland sets up: resource checks
 * and prices, storage caps, builders, shop gates, spell and unit levels, NPC loot, cup changes,
 * levels from experience, daily tasks, achievements and how resources spread over holder
 * buildings. Each case writes the player's figures straight into GlVar.islandInfor,
 * GlVar.userInfor or SIsland.self, calls DBUtl and asserts the result. xUnit builds a new instance
 * for each case, so the constructor's bare island and Dispose's Play.clean bracket every case. The
 * shared Game collection keeps these classes from running in parallel on that global state.
 */
using System;
using System.Collections;
using ServiceClientBuilder;
using UnityEngine;
using Xunit;

/// <summary>
/// DBUtl's rules as the game's callers use them, on the player's home island (headquarters level 1
/// unless a case says otherwise): a shortfall, an exact amount, a cap reached.
/// </summary>
[Collection("Game")]
public class RulesTests : IDisposable
{
	public RulesTests()
	{
		Play.bareIsland(1);
	}

	public void Dispose()
	{
		Play.clean();
	}

	/// <summary>
	/// Another player's island shown for a fight, rich in everything.
	/// </summary>
	static DBIsland showEnemy()
	{
		// Built from the home island's map form, then given another uid and a million gold and
		// oil. The fight mode and SIsland.self.data set below make it the island on show.
		DBIsland enemy = DBIsland.parse(GlVar.islandInfor.ToMap());
		enemy.uid = 2;
		enemy.gold = 1000000;
		enemy.oil = 1000000;
		GlVar.gameMode = GameMode.fight;
		SIsland.self.data = enemy;
		return enemy;
	}

	/// <summary>
	/// The cases are a shortfall of 100, an exact 600 that gives 0, a 500 surplus of oil, and gems
	/// short by one. The last case repeats the first with a rich enemy shown, and the expected -100
	/// proves the player's own stock is read.
	/// </summary>
	[Theory]
	[InlineData(ResType.Gold, 500, 600, false, -100)]
	[InlineData(ResType.Gold, 600, 600, false, 0)]
	[InlineData(ResType.Oil, 600, 100, false, 500)]
	[InlineData(ResType.Gem, 2000, 2001, false, -1)]
	[InlineData(ResType.Gold, 500, 600, true, -100)]
	public void diffResIsThePlayersOwnStockLessTheCost(string resType, int have, int cost, bool enemyShown, int expected)
	{
		// Only the resource under test gets a stock and the others are zeroed, so no case can pass
		// on a neighbouring resource. Gems come from the user's crystal, not from the island.
		GlVar.islandInfor.gold = resType == ResType.Gold ? have : 0;
		GlVar.islandInfor.oil = resType == ResType.Oil ? have : 0;
		GlVar.userInfor.crystal = resType == ResType.Gem ? have : 0;
		if (enemyShown)
		{
			showEnemy();
		}
		Assert.Equal(expected, DBUtl.diffRes(resType, cost));
		// isResEnough must agree with the sign of diffRes, so a difference of zero counts as
		// enough.
		Assert.Equal(expected >= 0, DBUtl.isResEnough(resType, cost));
	}

	/// <summary>
	/// A single second already costs a gem. Then 12, 24, 72 and 192 hours cost 40, 80, 175 and 400.
	/// </summary>
	[Theory]
	[InlineData(0, 0)]
	[InlineData(1, 1)]
	[InlineData(12 * 3600, 40)]
	[InlineData(24 * 3600, 80)]
	[InlineData(72 * 3600, 175)]
	[InlineData(192 * 3600, 400)]
	public void timeToGemsPricesTimeLeftByTheShields(int seconds, int gems)
	{
		Assert.Equal(gems, DBUtl.timeToGems(seconds));
	}

	/// <summary>
	/// 100 costs 1 gem, 1000 costs 5, 5500 costs 15 and twenty million costs 5667. Nothing owed
	/// costs nothing.
	/// </summary>
	[Theory]
	[InlineData(0, 0)]
	[InlineData(100, 1)]
	[InlineData(1000, 5)]
	[InlineData(5500, 15)]
	[InlineData(20000000, 5667)]
	public void resToGemsPricesAShortfall(int amount, int gems)
	{
		Assert.Equal(gems, DBUtl.resToGems(amount));
	}

	[Theory]
	[InlineData(3999, 999, false, false)]
	[InlineData(4000, 1000, true, true)]
	public void storesAreFullAtTheHeadquartersAndStoragesCaps(long gold, long oil, bool goldFull, bool oilFull)
	{
		// The level-2 gold storage adds 3000 to the headquarters' 1000 for gold. Oil has no
		// storage and stays at 1000. One below each cap is not full, and reaching the cap is full.
		Play.addBuilding(DBGIDS.GoldStorage, 2);
		GlVar.islandInfor.gold = gold;
		GlVar.islandInfor.oil = oil;
		int maxGold, maxOil;
		DBUtl.maxStoreRes(GlVar.islandInfor, out maxGold, out maxOil);
		Assert.Equal(1000 + 3000, maxGold);
		Assert.Equal(1000, maxOil);
		Assert.Equal(goldFull, SIsland.self.isGoldFullStorage);
		Assert.Equal(oilFull, SIsland.self.isOilFullStorage);
	}

	/// <summary>
	/// One builder with three upgrades expects 0 free rather than -2. An upgrading wall leaves both
	/// builders free, so walls are not counted.
	/// </summary>
	[Theory]
	[InlineData(2, 0, 0, 2)]
	[InlineData(2, 1, 0, 1)]
	[InlineData(1, 3, 0, 0)]
	[InlineData(2, 0, 1, 2)]
	public void anUpgradeTakesABuilderNeverBelowNone(int builders, int upgrading, int wallsUpgrading, int free)
	{
		GlVar.userInfor.maxOrderNum = builders;
		for (int i = 0; i < upgrading; i++)
		{
			Play.addBuilding(DBGIDS.GoldMine, 2, BState.Upgrading);
		}
		for (int i = 0; i < wallsUpgrading; i++)
		{
			Play.addBuilding(DBGIDS.Wall, 2, BState.Upgrading);
		}
		Assert.Equal(free, DBUtl.getFreeBuilders());
	}

	/// <summary>
	/// At headquarters level 1, a building needs a free builder, and one level-1 arsenal already
	/// placed turns the answer to false. Decorations need no builder, and atk stays closed even
	/// with two builders. Every case expects getHeadLevOpenWalls to be 0.
	/// </summary>
	[Theory]
	[InlineData(ShopType.operbuild, 0, 2, true)]
	[InlineData(ShopType.operbuild, 1, 2, false)]
	[InlineData(ShopType.operbuild, 0, 0, false)]
	[InlineData(ShopType.deco, 0, 0, true)]
	[InlineData(ShopType.atk, 0, 2, false)]
	public void theHeadquartersLevelOneOpensTheShop(ShopType shopType, int arsenals, int builders, bool canCreate)
	{
		GlVar.userInfor.maxOrderNum = builders;
		for (int i = 0; i < arsenals; i++)
		{
			Play.addBuilding(DBGIDS.Arsenal, 1);
		}
		Assert.Equal(canCreate, DBUtl.isCanCreateBuilding((int)shopType));
		Assert.Equal(0, DBUtl.getHeadLevOpenWalls());
	}

	/// <summary>
	/// Headquarters 3 gives the air-raid spell level 1, and headquarters 6 gives it level 3.
	/// </summary>
	[Theory]
	[InlineData(3, 1)]
	[InlineData(6, 3)]
	public void aSpellsLevelFollowsTheHeadquarters(int hqLev, int spellLev)
	{
		Assert.Equal(spellLev, DBUtl.getSkillLev(DBGIDS.AirRaidMagic, hqLev));
	}

	[Theory]
	[InlineData(1, 0, false)]
	[InlineData(4, 0, true)]
	[InlineData(4, 1, false)]
	public void aSpellCanBeBoughtBelowTheHeadquartersCap(int hqLev, int held, bool canBuy)
	{
		// Replaces the constructor's level-1 island. At level 1 no spell can be bought. At level 4
		// one held spell blocks the purchase and none held allows it.
		Play.bareIsland(hqLev);
		GlVar.islandInfor.skills[DBGIDS.AirRaidMagic] = Utl.int2Bio(held);
		Assert.Equal(canBuy, DBUtl.isCanBuySkill());
	}

	/// <summary>
	/// Offense reads the player's own tech centre: 0 is lifted to 1, 3 stays 3, and 99 is cut to
	/// the Barbarian's maximum of 6. Defense reads the shown enemy's 5.
	/// </summary>
	[Theory]
	[InlineData(0, 5, true, 1)]
	[InlineData(3, 5, true, 3)]
	[InlineData(99, 5, true, 6)]
	[InlineData(3, 5, false, 5)]
	public void shipTechLevIsTheResearchedLevelWithinTheUnitsLevels(int ownLev, int enemyLev, bool isOffense, int lev)
	{
		research(Play.addBuilding(DBGIDS.TechnologicalCenter, 1), ownLev);
		research((DBIslandGridCell)showEnemy().TechCenter, enemyLev);
		Assert.Equal(6, DBCFWarUnit.getMaxLev(DBGIDS.Barbarian));
		Assert.Equal(lev, DBUtl.shipTechLev(DBGIDS.Barbarian, isOffense));
	}

	/// <summary>
	/// Replaces the cell's features with a tech record that holds only the Barbarian's level.
	/// </summary>
	static void research(DBIslandGridCell techCenter, int lev)
	{
		DBBuildingFeatureTech tech = new DBBuildingFeatureTech();
		tech.techMapShip[DBGIDS.Barbarian] = lev;
		techCenter.buildingFeatures = tech;
	}

	/// <summary>
	/// From 200 taken leaving 300, NPC 1's table holds 500 of each resource. Taking 500 or 800
	/// leaves 0, never a negative.
	/// </summary>
	[Theory]
	[InlineData(200, 300)]
	[InlineData(500, 0)]
	[InlineData(800, 0)]
	public void anNpcsLootIsItsRaidTableLessWhatFightsTook(int taken, int left)
	{
		GlVar.userInfor.npcsGoldRes[1] = taken;
		GlVar.userInfor.npcsOilRes[1] = taken;
		int gold, oil;
		DBUtl.getNpcRobRes(out gold, out oil, 1);
		Assert.Equal(left, gold);
		Assert.Equal(left, oil);
	}

	/// <summary>
	/// Renown is read with a networked Cfg and a pvp battle in the scene. At 1000 cups each, three
	/// stars moves +30/-30 and none moves -30/+30. A 1400-cup attacker with one star gains 1 while
	/// the defender loses 5. At 10 cups each a loss costs the attacker 10 while the defender gains
	/// 30.
	/// </summary>
	[Theory]
	[InlineData(1000, 1000, 3, 30, -30)]
	[InlineData(1000, 1000, 0, -30, 30)]
	[InlineData(1400, 1000, 1, 1, -5)]
	[InlineData(10, 10, 0, -10, 30)]
	public void aPvpFightMovesTheCupsByTheOutcome(int attackerCups, int defenderCups, int stars, int attackRenown, int defenseRenown)
	{
		new GameObject("Cfg").AddComponent<Cfg>().isNetwork = true;
		new GameObject("FBattle").AddComponent<FBattle>().type = FBattle.Type.pvp;
		GlVar.userInfor.swz = attackerCups;
		GlVar.targetUser = DBUser.instance(2, 2);
		GlVar.targetUser.swz = defenderCups;
		DBBattleResult result = new DBBattleResult();
		result.stars = stars;
		Assert.Equal(attackRenown, result.attackRenown);
		Assert.Equal(defenseRenown, result.defenseRenown);
	}

	/// <summary>
	/// Level 2 needs 50 and level 3 needs 100 more. So 180 is level 3 with 30 into it. With the cap
	/// at 3, 10000 stays level 3 with 10000 - 150 = 9850 into it.
	/// </summary>
	[Theory]
	[InlineData(49, 0, 1, 49)]
	[InlineData(50, 0, 2, 0)]
	[InlineData(180, 0, 3, 30)]
	[InlineData(10000, 3, 3, 9850)]
	public void experienceGivesTheLevelUpToTheCap(int exp, int maxLev, int lev, int into)
	{
		int expIntoLev;
		Assert.Equal(lev, DBUtl.getJYtoLev(exp, out expIntoLev, maxLev));
		Assert.Equal(into, expIntoLev);
	}

	/// <summary>
	/// Task 14's value follows addRobShipTimes. 4 is short and 5 finishes it. Marking its localId
	/// in taskDaily leaves it finished but no longer claimable, and hadCanAcceptPrizeTask follows.
	/// </summary>
	[Theory]
	[InlineData(4, false, false, false)]
	[InlineData(5, false, false, true)]
	[InlineData(5, true, true, false)]
	public void aDailyTaskIsClaimableOnceItsCountIsReached(int robbed, bool claimed, bool finished, bool claimable)
	{
		Play.bareIsland(3);
		DBPrefsTask.addRobShipTimes(robbed);
		if (claimed)
		{
			GlVar.userInfor.taskDaily[task(14).content.localId.ToString()] = true;
		}
		DBAcheveData robTask = task(14);
		Assert.Equal(robbed, robTask.currValue);
		Assert.Equal(finished, robTask.isFinished);
		Assert.Equal(claimable, robTask.canAcceptPrize);
		Assert.Equal(claimable, DBUtl.hadCanAcceptPrizeTask());
	}

	/// <summary>
	/// Task 17 counts the other claimed tasks. Once every other task is marked, its value is
	/// tasks.Count - 1 and it becomes claimable.
	/// </summary>
	[Fact]
	public void theLastDailyTaskIsClaimableWhenAllOthersAreClaimed()
	{
		Play.bareIsland(3);
		ArrayList tasks = DBUtl.getTasks();
		Assert.False(task(17).canAcceptPrize);
		foreach (DBAcheveData d in tasks)
		{
			if (d.content.gid != 17)
			{
				GlVar.userInfor.taskDaily[d.content.localId.ToString()] = true;
			}
		}
		DBAcheveData last = task(17);
		Assert.Equal(tasks.Count - 1, last.currValue);
		Assert.True(last.canAcceptPrize);
		Assert.True(DBUtl.hadCanAcceptPrizeTask());
	}

	/// <summary>
	/// Throws when the gid is absent, so a missing task fails the case instead of passing a null
	/// on.
	/// </summary>
	static DBAcheveData task(int gid)
	{
		foreach (DBAcheveData d in DBUtl.getTasks())
		{
			if (d.content.gid == gid)
			{
				return d;
			}
		}
		throw new InvalidOperationException("no task of gid " + gid);
	}

	/// <summary>
	/// Achievement 1's value is the gold storage's level, so level 2 meets it and level 1 doesn't.
	/// Achievement 4 reads val and needs 10. isDraw marks a stage already drawn, which is no longer
	/// claimable.
	/// </summary>
	[Theory]
	[InlineData(1, 1, 0, false, false)]
	[InlineData(1, 2, 0, false, true)]
	[InlineData(1, 2, 0, true, false)]
	[InlineData(4, 1, 9, false, false)]
	[InlineData(4, 1, 10, false, true)]
	public void anAchievementStageIsClaimableOnceItsGoalIsMet(int localId, int storageLev, int val, bool isDraw, bool claimable)
	{
		Play.addBuilding(DBGIDS.GoldStorage, storageLev);
		NAchievement a = new NAchievement();
		a.gid = DBCFAchevement.getbyID(localId).GID;
		a.localId = localId;
		a.val = val;
		a.isDraw = isDraw;
		GlVar.achievements.Add(a);
		DBAcheveData d = (DBAcheveData)DBUtl.getAchievements()[0];
		Assert.Equal(localId == 1 ? storageLev : val, d.currValue);
		Assert.Equal(claimable, d.canAcceptPrize);
		Assert.Equal(claimable, DBUtl.hadRewardAchievement());
	}

	/// <summary>
	/// All holders are level 1. Outside battle, gold 1250 lands 500 in the headquarters and 750 in
	/// storage, and oil 500 lands 200/300. In battle, 10000 gold and 2500 oil fill 1000+1500 each.
	/// The last two asserts require each total to be the amount, cut to 2500.
	/// </summary>
	[Theory]
	[InlineData(false, 1250, 500, 500, 750, 200, 300)]
	[InlineData(true, 10000, 2500, 1000, 1500, 1000, 1500)]
	public void resourcesSpreadOverTheHoldersByTheirCaps(bool battle, long gold, long oil, int hqGold, int storageGold, int hqOil, int storageOil)
	{
		SBuildingHeadquarters hq = holder<SBuildingHeadquarters>(DBGIDS.Headquarters);
		SBuildingResStore goldStorage = holder<SBuildingResStore>(DBGIDS.GoldStorage);
		SBuildingResStore oilStorage = holder<SBuildingResStore>(DBGIDS.OilStorage);
		SIsland.self.headquarters = hq;
		if (battle)
		{
			showEnemy();
			DBUtl.DistributResBattle(gold, oil);
		}
		else
		{
			SIsland.self.data.gold = gold;
			SIsland.self.data.oil = oil;
			DBUtl.DistributRes();
		}
		Assert.Equal(hqGold, hq.storeGold);
		Assert.Equal(hqOil, hq.storeOil);
		Assert.Equal(storageGold, goldStorage.storedRes);
		Assert.Equal(storageOil, oilStorage.storedRes);
		Assert.Equal(Math.Min(gold, 2500), hq.storeGold + goldStorage.storedRes);
		Assert.Equal(Math.Min(oil, 2500), hq.storeOil + oilStorage.storedRes);
	}

	/// <summary>
	/// A level-1 building of the scene, with its row of the building table.
	/// </summary>
	static T holder<T>(int gid) where T : SBuilding
	{
		// The building joins SIsland.self.buildings with the level-1 row as attr. The caller
		// assigns the headquarters separately.
		T b = new GameObject(gid.ToString()).AddComponent<T>();
		b.attr = DBCFBuilding.getbyGIDAndLev(gid, 1);
		SIsland.self.buildings.Add(b);
		return b;
	}
}
