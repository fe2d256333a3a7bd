using System;
using System.Collections;
using System.IO;
using System.Linq;
using Server;
using ServiceClientBuilder;
using UnityEngine;
using Xunit;

/// <summary>
/// The mends of the first commit's own lines that change a result (issue 4), each through the job
/// it serves: the home-island modes, the building states, a restored default, the fight-mail flag,
/// a new hero patch, the grid cell a building leaves, the obstacle's crystal exchange, the tech
/// research time and the ships-built count. (The monthly pack's end date is HelpersTests'.)
/// </summary>
[Collection("Game")]
public class MendsTests : IDisposable
{
	GameServer server;

	public void Dispose()
	{
		if (server != null)
		{
			Net.close();
			server.stop();
		}
		Tutor.clean();
	}

	/// <summary>
	/// A guest's login against the server stand-in (started for the first), as the host starts the
	/// game, the day's award taken.
	/// </summary>
	void online()
	{
		if (server == null)
		{
			server = GameServer.start(0);
			StandIn.persistentDataPath = Path.Combine(Path.GetTempPath(), "mends-" + Guid.NewGuid().ToString("N"));
		}
		Scene.build(true, "127.0.0.1", server.port);
		Scene.start();
		Tutor.tap("PanelLogin4FA/ButtonLogin", 0.1f);
		Assert.True(Tutor.until(() => NPanelManager.topPanel is NPanelMain || Scene.click("PanelLoginAward/ButtonProc")));
		Assert.True(Tutor.until(() => NPanelManager.topPanel is NPanelMain));
		Scene.run(0.5f);
	}

	/// <summary>
	/// The guest's account logged in again: the player and island as the server keeps them.
	/// </summary>
	static void relogin()
	{
		DBIsland before = GlVar.islandInfor;
		Net.loginUPlayer(Utl.uuid());
		Assert.True(Tutor.until(() => GlVar.islandInfor != before));
	}

	/// <summary>
	/// An arsenal holding ships, as the starter island saves it: its ships are listed with it.
	/// </summary>
	static void arsenal(DBIsland island, int ships, DBIslandUnit training = null)
	{
		DBIslandGridCell cell = Tutor.build(island, 1, DBGIDS.Arsenal, 2389);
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
		Tutor.returning(0, island => arsenal(island, 3));
		SBuildingArsenal yard = (SBuildingArsenal)SIsland.self.getBuildingByBID(1);
		SShip docked = Assert.Single(yard.portRoot.GetComponentsInChildren<SShip>());
		Assert.Equal((DBGIDS.Barbarian, 3), (docked.gid, docked.data.num));

		SBuilding hq = SIsland.self.headquarters;
		Assert.True(hq.checkCanUpgrade());
		Assert.Contains(hq.canUpgradeFlagRoot.GetComponentsInChildren<Transform>(), t => t != hq.canUpgradeFlagRoot && t.gameObject.activeSelf);
		hq.gameObject.SendMessage("OnClick");
		Assert.Same(hq, GlVar.selectedBuilding);
	}

	// Building states joined to BState: a mine with output to collect can still be upgraded, and
	// an upgrade ends when its time is up, a level higher and idle again.
	[Fact]
	public void aMineWithOutputCanBeUpgradedAndItsUpgradeEndsOnTime()
	{
		Tutor.returning(0, island =>
		{
			island.gold = 100;
			DBBuildingFeatureRes output = new DBBuildingFeatureRes();
			output.beginTime = Utl.nowMS() - 3600 * 1000;
			Tutor.build(island, 1, DBGIDS.GoldMine, 2389).buildingFeatures = output;
		});
		SBuilding mine = SIsland.self.getBuildingByBID(1);
		Assert.Equal(BState.Collect, mine.data.state);
		Assert.True(mine.checkCanUpgrade());

		Tutor.action(mine, "Upgrade");
		Tutor.tap("PanelBuildingInfor/ButtonUpgrade", 0.5f);
		Assert.Equal((1, BState.Upgrading), (mine.data.lev, mine.data.state));
		Scene.run(DBCFBuilding.getbyGIDAndLev(DBGIDS.GoldMine, 2).BuildTimeM * 60 + 2);
		Assert.Equal((2, BState.Idle), (mine.data.lev, mine.data.state));
	}

	// A restored default (showTopPanel's isShowCurr, false): a building's details open over the
	// main panel, which is kept hidden beneath and comes back when they close.
	[Fact]
	public void aBuildingsDetailsHideTheMainPanelUntilTheyClose()
	{
		Tutor.returning();
		Tutor.action(SIsland.self.headquarters, "Detail");
		Assert.IsType<NPanelBuildingInfor>(NPanelManager.topPanel);
		Assert.False(NPanelMain._self.gameObject.activeSelf);

		NPanelManager.hideTopPanel();
		Scene.run(0.5f);
		Assert.IsType<NPanelMain>(NPanelManager.topPanel);
		Assert.True(NPanelMain._self.gameObject.activeSelf);
	}

	// Opening the fight reports clears the new-fight-mail flag, under its own name; the new-mail
	// flag of the mailbox is left as it was.
	[Fact]
	public void openingTheFightReportsClearsTheirFlagOnly()
	{
		online();
		GlVar.isGetNewFightMail = true;
		GlVar.isGetNewMail = true;
		NPanelMain._self.refreshFightMailStat();
		Assert.True(NPanelMain._self.fightMailState.activeSelf);

		Tutor.tap("PanelMain/ButtonFightMail", 0.5f);

		Assert.IsType<NPanelFightMail>(NPanelManager.topPanel);
		Assert.False(GlVar.isGetNewFightMail);
		Assert.True(GlVar.isGetNewMail);
	}

	// A hero's strengthening reply for a kind of patch the player had no entry for keeps the
	// patches left, as the server counts them, and raises the hero.
	[Fact]
	public void aStrengtheningReplyKeepsANewKindOfPatch()
	{
		Tutor.returning();
		GlVar.userInfor.heroPatchs = new Hashtable();
		DBHero dragon = new DBHero();
		dragon.gid = DBGIDS.LandDragon;
		dragon.Damage = 100;
		GlVar.islandInfor.heros[dragon.gid] = dragon;

		Net.service.onAddHeroEnergy(new NInt { val = dragon.gid }, new NInt { val = 2 }, new NInt { val = 4 }, new NInt { val = 10 }, new ReturnStatus { succ = 0 });

		Assert.Equal(4, ((DBHeroPatch)GlVar.userInfor.heroPatchs[2]).num);
		Assert.Equal(110, dragon.Damage);
	}

	// A building carried to another cell before its upgrade ends is stored at its new cell, and
	// its old cell is cleared.
	[Fact]
	public void anUpgradeEndingElsewhereClearsTheOldCell()
	{
		Tutor.returning(0, island => Tutor.build(island, 1, DBGIDS.GoldMine, 2389));
		SBuilding mine = SIsland.self.getBuildingByBID(1);
		Tutor.action(mine, "Upgrade");
		Tutor.tap("PanelBuildingInfor/ButtonUpgrade", 0.5f);
		Tutor.tap("BackGround", 0.5f);
		Assert.Same(mine.data, SIsland.self.data.layoutOfDock[2389]);
		mine.transform.position += new Vector3(-6, 0, 0);

		Scene.run(DBCFBuilding.getbyGIDAndLev(DBGIDS.GoldMine, 2).BuildTimeM * 60 + 2);

		Assert.Equal((2, 2389 - 6), (mine.data.lev, mine.data.gIndex));
		Assert.Same(mine.data, SIsland.self.data.layoutOfDock[2389 - 6]);
		Assert.NotSame(mine.data, SIsland.self.data.layoutOfDock[2389]);
	}

	// Clearing an obstacle without the gold for it offers the crystal exchange.
	[Fact]
	public void clearingAnObstacleShortOfGoldOffersTheExchange()
	{
		Tutor.returning(0, island => island.gold = 0);
		SBuilding tree = (SBuilding)SIsland.self.obstructs.Cast<SBuilding>().First(o => o.attr.BuildCost > 0);

		Tutor.action(tree, "Remove");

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
		Tutor.returning(0, island => arsenal(island, 0, training));

		Scene.run(3);

		Assert.Equal(1, DBPrefsTask.getShipNum(task.ShipGid));
		Assert.Equal(1, DBUtl.getTasks().Cast<DBAcheveData>().First(d => d.content.localId == task.id).currValue);
	}

	// A tech's research time goes to the server in milliseconds: it ends the research that long
	// after it starts.
	[Fact]
	public void aResearchEndsAfterItsTimeOnTheServer()
	{
		online();
		Net.createBuilding(++GlVar.userInfor.maxBuidId, DBGIDS.TechnologicalCenter, 2573, ResType.Oil, 0, 0, 0);
		Scene.run(0.5f);
		online();
		Tutor.action(SIsland.self.techCenter, "Study");
		NCellUnit barbarian = NPanelTechCenter.self().GetComponentsInChildren<NCellUnit>().First(c => ((SubUnitSimple)c.data).gid == DBGIDS.Barbarian);
		barbarian.gameObject.SendMessage("OnClick");
		Scene.run(0.5f);
		Tutor.tap("PanelUnitInfor/ButtonProc", 0.5f);
		Tutor.tap("PanelCrystalExchange/OK", 1);

		relogin();

		DBBuildingFeatureTech research = GlVar.islandInfor.TechCenterFeature;
		Assert.Equal(DBGIDS.Barbarian, research.currUpTechGid);
		long ms = DBCFWarUnit.getbyGIDAndLev(DBGIDS.Barbarian, 2).BuildTimeM * 60000L;
		Assert.InRange(research.finishUpgradeTime - Utl.nowMS(), ms - 60000, ms);
	}
}
