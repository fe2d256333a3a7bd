using System;
using System.Collections;
using System.Linq;
using ServiceClientBuilder;
using UnityEngine;
using Xunit;

/// <summary>
/// The mends of the first commit's own lines that change a result, each through the job
/// it serves: the home-island modes, the building states, a restored default, the fight-mail flag,
/// a new hero patch, the grid cell a building leaves, the obstacle's crystal exchange, the tech
/// research time and the ships-built count. (The monthly pack's end date is HelpersTests'.)
/// </summary>
[Collection("Game")]
public class MendsTests : IDisposable
{
	public void Dispose()
	{
		Play.clean();
	}

	/// <summary>
	/// An arsenal holding ships, as the starter island saves it: its ships are listed with it.
	/// </summary>
	static void arsenal(DBIsland island, int ships, DBIslandUnit training = null)
	{
		DBIslandGridCell cell = Play.cell(island, 1, DBGIDS.Arsenal, 2389);
		DBBuildingFeatureArsenal queue = new DBBuildingFeatureArsenal();
		queue.creatingShips = new ArrayList();
		if (training != null)
		{
			queue.creatingShips.Add(training);
			queue.startCooldownTime = Utl.nowMS() - DBCFWarUnit.getbyGIDAndLev(training.gid, 1).BuildTimeS * 1000L;
		}
		cell.buildingFeatures = queue;
		DBIslandUnit held = DBIslandUnit.instance(DBGIDS.Barbarian);
		held.num = ships;
		held.bid = 1;
		island.ships.Add(held);
	}

	// GameMode's missing members pointed at the home island's mode: at home a tap selects a
	// building, an arsenal shows the ships it holds at its berths, and a building that can be
	// upgraded shows its arrow.
	[Fact]
	public void atHomeBuildingsAreSelectedShowTheirShipsAndTheirUpgradeArrow()
	{
		Play.offline(island => arsenal(island, 3));
		SBuildingArsenal yard = (SBuildingArsenal)SIsland.self.getBuildingByBID(1);
		SShip docked = Assert.Single(yard.portRoot.GetComponentsInChildren<SShip>());
		Assert.Equal((DBGIDS.Barbarian, 3), (docked.gid, docked.data.num));

		SBuilding hq = SIsland.self.headquarters;
		Assert.True(hq.checkCanUpgrade());
		Assert.Contains(hq.canUpgradeFlagRoot.GetComponentsInChildren<Transform>(), t => t != hq.canUpgradeFlagRoot && t.gameObject.activeSelf);
		hq.gameObject.SendMessage("OnClick");
		Assert.Same(hq, GlVar.selectedBuilding);
	}

	// A restored default (showTopPanel's isShowCurr, false): a building's details open over the
	// main panel, which is kept hidden beneath and comes back when they close.
	[Fact]
	public void aBuildingsDetailsHideTheMainPanelUntilTheyClose()
	{
		Play.offline();
		Play.tap(SIsland.self.headquarters);
		Play.action("Detail", 0.5f);
		Assert.IsType<NPanelBuildingInfor>(NPanelManager.topPanel);
		Assert.False(NPanelMain._self.gameObject.activeSelf);

		NPanelManager.hideTopPanel();
		Play.run(0.5f);
		Assert.IsType<NPanelMain>(NPanelManager.topPanel);
		Assert.True(NPanelMain._self.gameObject.activeSelf);
	}

	// Opening the fight reports clears the new-fight-mail flag, under its own name; the new-mail
	// flag of the mailbox is left as it was.
	[Fact]
	public void openingTheFightReportsClearsTheirFlagOnly()
	{
		Play.online();
		GlVar.isGetNewFightMail = true;
		GlVar.isGetNewMail = true;
		NPanelMain._self.refreshFightMailStat();
		Assert.True(NPanelMain._self.fightMailState.activeSelf);

		Play.tap("PanelMain/ButtonFightMail", 0.5f);

		Assert.IsType<NPanelFightMail>(NPanelManager.topPanel);
		Assert.False(GlVar.isGetNewFightMail);
		Assert.True(GlVar.isGetNewMail);
	}

	// A hero's strengthening reply for a kind of patch the player had no entry for keeps the
	// patches left, as the server counts them, and raises the hero.
	[Fact]
	public void aStrengtheningReplyKeepsANewKindOfPatch()
	{
		Play.offline();
		GlVar.userInfor.heroPatchs = new Hashtable();
		DBHero dragon = new DBHero();
		dragon.gid = DBGIDS.LandDragon;
		dragon.Damage = 100;
		GlVar.islandInfor.heros[dragon.gid] = dragon;

		Net.service.onAddHeroEnergy(new NInt { val = dragon.gid }, new NInt { val = 2 }, new NInt { val = 4 }, new NInt { val = 10 }, new ReturnStatus { succ = 0 });

		Assert.Equal(4, ((DBHeroPatch)GlVar.userInfor.heroPatchs[2]).num);
		Assert.Equal(110, dragon.Damage);
	}

	// Building states joined to BState, and the cell a building leaves: a mine with output to
	// collect can still be upgraded; carried to another cell before its upgrade ends, it is stored
	// at its new cell when its time is up, a level higher and idle again, and its old cell is
	// cleared.
	[Fact]
	public void aMineWithOutputIsUpgradedAndTheUpgradeEndsWhereItWasCarried()
	{
		Play.offline(island =>
		{
			island.gold = 100;
			Play.mine(island, 2389);
		});
		SBuilding mine = SIsland.self.getBuildingByBID(1);
		Assert.Equal(BState.Collect, mine.data.state);
		Assert.True(mine.checkCanUpgrade());

		Play.tap(mine);
		Play.action("Upgrade", 0.5f);
		Play.tap("PanelBuildingInfor/buttonUpgrade", 0.5f);
		Assert.Equal((1, BState.Upgrading), (mine.data.lev, mine.data.state));
		Play.tap("BackGround", 0.5f);
		Assert.Same(mine.data, SIsland.self.data.layoutOfDock[2389]);
		mine.transform.position += new Vector3(-6, 0, 0);

		Play.run(DBCFBuilding.getbyGIDAndLev(DBGIDS.GoldMine, 2).BuildTimeM * 60 + 2);

		Assert.Equal((2, BState.Idle, 2389 - 6), (mine.data.lev, mine.data.state, mine.data.gIndex));
		Assert.Same(mine.data, SIsland.self.data.layoutOfDock[2389 - 6]);
		Assert.NotSame(mine.data, SIsland.self.data.layoutOfDock[2389]);
	}

	// Clearing an obstacle without the gold for it offers the crystal exchange.
	[Fact]
	public void clearingAnObstacleShortOfGoldOffersTheExchange()
	{
		Play.offline(island => island.gold = 0);
		SBuilding tree = (SBuilding)SIsland.self.obstructs.Cast<SBuilding>().First(o => o.attr.BuildCost > 0);

		Play.tap(tree);
		Play.action("Remove", 0.5f);

		Assert.IsType<NPanelCrystalExchange>(NPanelManager.topPanel);
		Assert.Equal(1, tree.data.lev);
	}

	// Ships trained at the arsenal count for the day's ship-building task.
	[Fact]
	public void shipsTrainedCountForTheDailyTask()
	{
		DBAchevement task = DBCFAchevement.getAllTasks().Cast<DBAchevement>().First(r => r.GID == 13);
		DBIslandUnit training = DBIslandUnit.instance(task.ShipGid);
		training.bid = 1;
		Play.offline(island => arsenal(island, 0, training));

		Play.run(3);

		Assert.Equal(1, DBPrefsTask.getShipNum(task.ShipGid));
		Assert.Equal(1, DBUtl.getTasks().Cast<DBAcheveData>().First(d => d.content.localId == task.id).currValue);
	}

	// A tech's research time goes to the server in milliseconds: it ends the research that long
	// after it starts.
	[Fact]
	public void aResearchEndsAfterItsTimeOnTheServer()
	{
		Play.online();
		Net.createBuilding(++GlVar.userInfor.maxBuidId, DBGIDS.TechnologicalCenter, 2573, ResType.Oil, 0, 0, 0);
		Play.run(0.5f);
		Play.login();
		Play.tap(SIsland.self.techCenter);
		Play.action("Study", 0.5f);
		NCellUnit barbarian = NPanelTechCenter.self().GetComponentsInChildren<NCellUnit>().First(c => ((SubUnitSimple)c.data).gid == DBGIDS.Barbarian);
		barbarian.gameObject.SendMessage("OnClick");
		Play.run(0.5f);
		Play.tap("PanelUnitInfor/ButtonProc", 0.5f);
		Play.tap("PanelCrystalExchange/OK", 1);

		Play.login();

		DBBuildingFeatureTech research = GlVar.islandInfor.TechCenterFeature;
		Assert.Equal(DBGIDS.Barbarian, research.currUpTechGid);
		long ms = DBCFWarUnit.getbyGIDAndLev(DBGIDS.Barbarian, 2).BuildTimeM * 60000L;
		Assert.InRange(research.finishUpgradeTime - Utl.nowMS(), ms - 60000, ms);
	}
}
