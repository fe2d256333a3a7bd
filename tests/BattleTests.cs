using System;
using System.Collections;
using ServiceClientBuilder;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle jobs as a player runs them, on the scene the host builds: the NPC campaign, a fight
/// against another player and its result, going home, the fight reports with their replay and
/// revenge, the prologue, the defence demo, the arena and the camps.
/// </summary>
[Collection("Game")]
public class BattleTests : IDisposable
{
	public void Dispose()
	{
		Play.clean();
	}

	[Fact]
	public void aPlayerBeatsTheFirstPirateIslandAndUnlocksTheNext()
	{
		Play.offline();
		Play.addShips(6);
		Assert.True(Play.attackNpc(1));
		Assert.Equal("Pirate Camp 1", Play.label("PanelFightBattle", "lbtargetUser"));

		for (int i = 0; i < 5; i++)
		{
			Play.tapAt(Play.sea);
		}
		Assert.Equal(5, FBattle.self.offense.runShips.Count);
		Assert.Equal(1, DBUtl.totalShip());
		Assert.True(Play.until(Play.onTop<NPanelFightResult>, 180));

		Assert.Equal(3, FBattle.self.result.stars);
		Assert.Equal(3, GlVar.userInfor.npcsStars.getInt(1));
		Assert.Equal(2, GlVar.userInfor.currNpc);
		Assert.Equal(3, DBUtl.getUser().npcsStars.getInt(1));
		Assert.Equal(FBattle.self.result.gold, GlVar.userInfor.npcsGoldRes.getInt(1));
	}

	// Online the session's poll, in a fight, leaves the island fought alone: the first pirate island
	// pays its 500 gold and 500 oil to an attacker holding 250 gold.
	[Fact]
	public void aPirateIslandPaysWhatItHoldsWhateverTheAttackerHolds()
	{
		Play.online();
		Play.tap(SIsland.self.headquarters);
		Play.action("Upgrade");
		Play.tap("PanelBuildingInfor/buttonUpgrade");
		Play.buy("ButtonDefense", DBGIDS.Cannon);
		Assert.Equal(250, GlVar.islandInfor.gold);
		Assert.True(Play.attackNpc(1));
		for (int i = 0; i < 5; i++)
		{
			Play.tapAt(Play.sea);
		}
		// The blows are timed by the game's clock, which the tests' fast frames leave behind online.
		Assert.True(Play.until(() => { Utl.adjustTime(Utl.nowMS() + 100); return Play.onTop<NPanelFightResult>(); }, 180));

		Assert.Equal((3, 500L, 500L), (FBattle.self.result.stars, FBattle.self.result.gold, FBattle.self.result.oil));
	}

	[Fact]
	public void aLostFightEndsOnItsResultAndThePlayerGoesHomeWithoutTheShipsPutDown()
	{
		Play.offline();
		Play.addShips(2);
		Assert.True(Play.attackNpc(1));
		Play.tapAt(Play.sea);

		Assert.True(Scene.click("PanelFightBattle/Exit"));
		Assert.True(Play.until(() => NPanelFightResult.self().buttonExit.activeInHierarchy, 5));
		Assert.Equal(Utl.getLocString("FightLost"), Play.label("PanelFightResult", "lbTitle"));
		Assert.True(Scene.click("PanelFightResult/buttonExit"));
		Assert.True(Play.until(Play.onTop<NPanelMain>, 10));

		Assert.Equal(GameMode.normal, GlVar.gameMode);
		Assert.Equal(GlVar.islandInfor.name, SIsland.self.data.name);
		Assert.Equal(1, DBUtl.totalShip());
		Assert.Equal(1, GlVar.userInfor.currNpc);
		Assert.Equal(0, GlVar.userInfor.npcsStars.getInt(1));
		Assert.Empty(FBattle.self.offense.runShips);
	}

	[Fact]
	public void aPlayerPaysToFindARivalFightsAndGoesHomeToTheServersIsland()
	{
		Play.online("rival");
		int rival = GlVar.userInfor.uid;
		Play.login("raider");
		int ships = DBUtl.totalShip();
		long gold = GlVar.islandInfor.gold;

		Assert.True(Scene.click("PanelMain/ButtonPVP"));
		Assert.True(Play.until(Play.onTop<NPanelFightBattle>, 10));
		Assert.Equal(rival, GlVar.targetUser.uid);
		Assert.Equal(gold - DBCFHeadquartersLevs.getbyGIDAndLev(1, 1).AttackCost, GlVar.islandInfor.gold);
		Assert.Equal(GlVar.targetIslandInfor.gold.ToString(), Play.label("PanelFightBattle", "lbtargetUserGold"));
		Play.tapAt(Play.sea);
		Play.tapAt(Play.sea);
		// The first ship begins the attack on the server, which names the patches three stars win.
		Assert.True(Play.until(() => FBattle.self.result.pieceGid > 0, 5));
		Play.run(2);
		Assert.True(Scene.click("PanelFightBattle/Exit"));
		// No stars: the exit button shows at once.
		Assert.True(Play.until(() => NPanelFightResult.self().buttonExit.activeInHierarchy, 5));
		Assert.Equal(0, FBattle.self.result.stars);
		Assert.True(Scene.click("PanelFightResult/buttonExit"));
		Assert.True(Play.until(Play.onTop<NPanelMain>, 10));

		Assert.Equal(GameMode.normal, GlVar.gameMode);
		Assert.Equal(GlVar.userInfor.uid, SIsland.self.data.uid);
		// The island the server sends back: without the ships put down.
		Assert.Equal(ships - 2, DBUtl.totalShip());
		Assert.Equal(1, GlVar.userInfor.maxAttMailId);
	}

	/// <summary>
	/// "Next" pays for another search while no ship is put down; then it is gone.
	/// </summary>
	[Fact]
	public void nextSearchesAgainUntilTheFirstShipIsPutDown()
	{
		Play.online("rival");
		Play.login("raider");
		long gold = GlVar.islandInfor.gold;
		int cost = DBCFHeadquartersLevs.getbyGIDAndLev(1, 1).AttackCost;
		Assert.True(Scene.click("PanelMain/ButtonPVP"));
		Assert.True(Play.until(Play.onTop<NPanelFightBattle>, 10));

		Assert.True(Scene.click("PanelFightBattle/ButtonNext"));
		Assert.True(Play.until(() => Play.onTop<NPanelFightBattle>() && GlVar.islandInfor.gold == gold - 2 * cost, 10));
		Play.tapAt(Play.sea);
		Assert.False(Scene.click("PanelFightBattle/ButtonNext"));
	}

	/// <summary>
	/// The loading screen of the next search takes the taps: no ship is put down, and lost, under it.
	/// </summary>
	[Fact]
	public void theLoadingScreenOfTheNextSearchTakesTheTaps()
	{
		Play.online("rival");
		Play.login("raider");
		int ships = DBUtl.totalShip();
		Assert.True(Scene.click("PanelMain/ButtonPVP"));
		Assert.True(Play.until(Play.onTop<NPanelFightBattle>, 10));
		Play.tap("PanelFightBattle/ButtonNext");
		Assert.True(Play.onTop<NPanelWaiting>());

		Play.tapAt(Play.sea);
		Assert.True(Play.until(Play.onTop<NPanelFightBattle>, 10));
		Assert.Equal(ships, DBUtl.totalShip());
	}

	[Fact]
	public void aRaidedPlayerReplaysTheReportAndTakesRevenge()
	{
		Play.online("rival");
		Play.login("raider");
		int raider = GlVar.userInfor.uid;
		// The raider's fight, as its battle reports it: one ship put down half a second in, and
		// over a second later the end, with no stars.
		Net.findBeAttactPlayer("g", DBCFHeadquartersLevs.getbyGIDAndLev(1, 1).AttackCost, 0);
		Net.beginAttact(new NHeros() { lists = new ArrayList() }, false);
		NAttackInfos deployed = new NAttackInfos() { infos = new ArrayList() };
		deployed.infos.Add(new NAttackInfo() { type = 1, gid = DBGIDS.Archer, lvl = 1, num = 1, x = Play.sea.x, y = Play.sea.z, diffTime = 500 });
		Net.attackInfor(1, deployed, new NAttackInfos() { infos = new ArrayList() }, new NAttackInfos() { infos = new ArrayList() });
		// The server times the fight on its own clock.
		Play.run(0.5f);
		System.Threading.Thread.Sleep(1500);
		Net.endAttack(1, 0, 0, 0, 0, 0, 2500, 2500, new NAttackInfos() { infos = new ArrayList() },
			new NBuildBlast() { bcids = new ArrayList(), bgids = new ArrayList() },
			new NAttackInfos() { infos = new ArrayList() }, new NAttackInfos() { infos = new ArrayList() });
		Play.login("rival");

		// The session's first poll brings the report.
		Assert.Single(GlVar.fightReports);
		Play.tap("PanelMain/ButtonFightMail");
		Assert.Equal(((NAttMail)GlVar.fightReports[0]).attName, Play.label("PanelFightMail", "lbName"));

		Assert.True(Scene.click("00000/Playback"));
		Assert.True(Play.until(Play.onTop<NPanelFightReplay>, 10));
		// The replay starts 3 s in and puts the recorded ship down half a second later.
		Assert.True(Play.until(() => FBattle.self.offense.runShips.Count == 1, 5));
		Assert.Equal(GameMode.playback, GlVar.gameMode);
		Assert.True(Play.until(() => NPanelFightReplay.self().ButtonReplay.activeInHierarchy, 5));
		Assert.True(Scene.click("PanelFightReplay/Exit"));
		Assert.True(Play.until(Play.onTop<NPanelMain>, 10));

		Play.tap("PanelMain/ButtonFightMail");
		Assert.True(Scene.click("00000/buttlonRevenge"));
		Assert.True(Play.until(Play.onTop<NPanelFightBattle>, 10));
		Assert.Equal(raider, GlVar.targetUser.uid);
		Assert.True(NPanelFightMail.self().selectedAttMail.isHitBack);
		// The revenge is a fight like any other: the first ship begins it on the server.
		Play.tapAt(Play.sea);
		Assert.True(Play.until(() => FBattle.self.result.pieceGid > 0, 5));
	}

	[Fact]
	public void aNewPlayersPrologueReplaysTheRecordedBattleBeforeTheGuide()
	{
		Play.fresh(false);

		Assert.True(Play.until(() => GlVar.gameMode == GameMode.playback, 30));
		Assert.IsType<NPanelPrologue>(NPanelManager.topPanel);
		Assert.Equal(FBattle.Type.guid, FBattle.self.type);
		int deploys = 0;
		foreach (NAttackInfo info in FBattle.self.attackInfors)
		{
			deploys += info.type == 1 ? 1 : 0;
		}
		Assert.True(deploys > 0);
		Assert.True(Play.until(() => FBattle.self.offense.runShips.Count == deploys, 30));
		Assert.True(Scene.start());

		Assert.Equal(GameMode.normal, GlVar.gameMode);
		Assert.True(GlVar.newGuidMode);
		Assert.Empty(FBattle.self.offense.runShips);
	}

	[Fact]
	public void theDefenceDemoSendsTwentyShipsAgainstTheHomeIsland()
	{
		Play.offline();

		Assert.True(Scene.click("PanelMain/DefenseFight"));
		Assert.Equal(GameMode.fight, GlVar.gameMode);
		Assert.Equal(FBattle.Type.defense, FBattle.self.type);
		Assert.Equal(20, FBattle.self.offense.runShips.Count);
		Assert.True(Play.until(() => FBattle.self.isPause, 120));

		Assert.False(FBattle.self.defense.isLived());
		Assert.True(FBattle.self.deadBuildingsLev > 0);
	}

	/// <summary>
	/// The arena has no way in (jobs.md C): its pieces at their own entries, as a caller would join
	/// them: both fleets laid out, the panel's countdown over (startArena), the panel's bars.
	/// </summary>
	[Fact]
	public void anArenaFightRunsUntilOneFleetIsGone()
	{
		Play.offline();
		ArrayList ours = new ArrayList { new DBIslandUnit() { type = SType.TShip, gid = DBGIDS.Archer, lev = 1, num = 3 } };
		ArrayList theirs = new ArrayList { new DBIslandUnit() { type = SType.TShip, gid = DBGIDS.Archer, lev = 1, num = 2 } };
		GlVar.gameMode = GameMode.arena;
		// Both fleets are on the water from the start: no ships wait to be put down.
		FBattle.self.begain(0, FBattle.Type.arena, 0, 0, 0);
		SIsland.self.initArena(ours, theirs);
		NPanelFightArena arena = NPanelFightArena.self();
		arena.init(3, 2);
		Assert.Equal(3, FBattle.self.offense.runShips.Count);
		Assert.Equal(2, FBattle.self.defense.ships.Count);

		arena.Invoke("startArena", 0);
		Assert.True(Play.until(Play.onTop<NPanelFightResult>, 60));

		// The bar of the fleet that is gone is empty.
		bool theyLost = !FBattle.self.defense.isShipsLived();
		Assert.NotEqual(theyLost, !FBattle.self.offense.isLived());
		Assert.Equal(0f, theyLost ? arena.ProgressBarRight.sliderValue : arena.ProgressBarLeft.sliderValue);
	}

	/// <summary>
	/// The camps panel has no caller (jobs.md C): shown as a caller would, a faction picked as its
	/// buttons (named 1 to 3) send OnSelectCamps, then OK.
	/// </summary>
	[Fact]
	public void theCampsPanelShowsThePickedFactionAndLeadsToTheMainPanel()
	{
		Play.offline();
		NPanelManager.showTopPanel(NPanelCamps.self());
		Play.run(0.2f);
		Assert.Equal(Utl.getLocString("Camps2"), Play.label("PanelCamps", "LabelCampsName"));

		GameObject button = new GameObject("3");
		button.transform.parent = new GameObject("camp3").transform;
		NPanelCamps.self().SendMessage("OnSelectCamps", button);
		Assert.Equal(Utl.getLocString("Camps3"), Play.label("PanelCamps", "LabelCampsName"));
		Assert.Equal(Utl.getLocString("CampsDesc3"), Play.label("PanelCamps", "LabelCampsDesc"));

		Play.tap("PanelCamps/ButtonOK", 0.5f);
		Assert.IsType<NPanelMain>(NPanelManager.topPanel);
	}
}
