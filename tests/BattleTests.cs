using System;
using System.Collections;
using System.IO;
using Server;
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
	GameServer server;

	public void Dispose()
	{
		if (server != null)
		{
			Net.close();
			server.stop();
		}
		Battle.clean();
	}

	/// <summary>
	/// Starts the server and logs a new account in from the login screen (the guest button on a
	/// device whose id is the account).
	/// </summary>
	void online(string account)
	{
		server = GameServer.start(0);
		StandIn.persistentDataPath = Path.Combine(Path.GetTempPath(), "battle-" + Guid.NewGuid().ToString("N"));
		Scene.build(true, "127.0.0.1", server.port);
		Scene.start();
		DBPrefs.setStr("uuid", account);
		Assert.True(Scene.click("PanelLogin4FA/ButtonLogin"));
		award();
	}

	/// <summary>
	/// Logs an account in on the same device, as the settings' switch does (Main.reLoading), taking
	/// a new player's award when asked (the ships in it).
	/// </summary>
	static void relogin(string account, bool withAward)
	{
		GlVar.platformUid = account;
		Main.self.reLoading();
		if (withAward)
		{
			award();
		}
		else
		{
			Assert.True(Battle.until(() => NPanelManager.topPanel is NPanelMain, 10));
		}
	}

	/// <summary>
	/// A new player's first day's login award over the main panel, taken: gold, oil, gems and five
	/// ships.
	/// </summary>
	static void award()
	{
		Assert.True(Battle.until(() => NPanelLoginAward.self().isActive, 10));
		Assert.True(Scene.click("PanelLoginAward/ButtonProc"));
		Scene.run(0.2f);
	}

	[Fact]
	public void aPlayerBeatsTheFirstPirateIslandAndUnlocksTheNext()
	{
		Battle.home(6);
		Battle.attackNpc(1);
		Assert.Equal("Pirate Camp 1", Battle.label("PanelFightBattle", "lbtargetUser"));

		for (int i = 0; i < 5; i++)
		{
			Battle.tap(Battle.sea);
		}
		Assert.Equal(5, FBattle.self.offense.runShips.Count);
		Assert.Equal(1, DBUtl.totalShip());
		Assert.True(Battle.until(() => NPanelManager.topPanel is NPanelFightResult, 180));

		Assert.Equal(3, FBattle.self.result.stars);
		Assert.Equal(3, GlVar.userInfor.npcsStars.getInt(1));
		Assert.Equal(2, GlVar.userInfor.currNpc);
		Assert.Equal(3, DBUtl.getUser().npcsStars.getInt(1));
		Assert.Equal(FBattle.self.result.gold, GlVar.userInfor.npcsGoldRes.getInt(1));
	}

	[Fact]
	public void aLostFightEndsOnItsResultAndThePlayerGoesHomeWithoutTheShipsPutDown()
	{
		Battle.home(2);
		Battle.attackNpc(1);
		Battle.tap(Battle.sea);

		Assert.True(Scene.click("PanelFightBattle/Exit"));
		Assert.True(Battle.until(() => NPanelFightResult.self().buttonExit.activeInHierarchy, 5));
		Assert.Equal(Utl.getLocString("FightLost"), Battle.label("PanelFightResult", "lbTitle"));
		Assert.True(Scene.click("PanelFightResult/Goback"));
		Assert.True(Battle.until(() => NPanelManager.topPanel is NPanelMain, 10));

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
		online("rival");
		int rival = GlVar.userInfor.uid;
		relogin("raider", true);
		int ships = DBUtl.totalShip();
		long gold = GlVar.islandInfor.gold;

		Assert.True(Scene.click("PanelMain/ButtonPVP"));
		Assert.True(Battle.until(() => NPanelManager.topPanel is NPanelFightBattle, 10));
		Assert.Equal(rival, GlVar.targetUser.uid);
		Assert.Equal(gold - DBCFHeadquartersLevs.getbyGIDAndLev(1, 1).AttackCost, GlVar.islandInfor.gold);
		Assert.Equal(GlVar.targetIslandInfor.gold.ToString(), Battle.label("PanelFightBattle", "lbtargetUserGold"));
		Battle.tap(Battle.sea);
		Battle.tap(Battle.sea);
		// The first ship begins the attack on the server, which names the patches three stars win.
		Assert.True(Battle.until(() => FBattle.self.result.pieceGid > 0, 5));
		Scene.run(2);
		Assert.True(Scene.click("PanelFightBattle/Exit"));
		// No stars: the exit button shows at once.
		Assert.True(Battle.until(() => NPanelFightResult.self().buttonExit.activeInHierarchy, 5));
		Assert.Equal(0, FBattle.self.result.stars);
		Assert.True(Scene.click("PanelFightResult/Goback"));
		Assert.True(Battle.until(() => NPanelManager.topPanel is NPanelMain, 10));

		Assert.Equal(GameMode.normal, GlVar.gameMode);
		Assert.Equal(GlVar.userInfor.uid, SIsland.self.data.uid);
		// The island the server sends back: without the ships put down.
		Assert.Equal(ships - 2, DBUtl.totalShip());
		Assert.Equal(1, GlVar.userInfor.maxAttMailId);
	}

	[Fact]
	public void aRaidedPlayerReplaysTheReportAndTakesRevenge()
	{
		online("rival");
		relogin("raider", false);
		int raider = GlVar.userInfor.uid;
		// The raider's fight, as its battle reports it: one ship put down half a second in, and
		// over a second later the end, with no stars.
		Net.findBeAttactPlayer("g", DBCFHeadquartersLevs.getbyGIDAndLev(1, 1).AttackCost, 0);
		Net.beginAttact(new NHeros() { lists = new ArrayList() }, false);
		NAttackInfos deployed = new NAttackInfos() { infos = new ArrayList() };
		deployed.infos.Add(new NAttackInfo() { type = 1, gid = 1009, lvl = 1, num = 1, x = Battle.sea.x, y = Battle.sea.z, diffTime = 500 });
		Net.attackInfor(1, deployed, new NAttackInfos() { infos = new ArrayList() }, new NAttackInfos() { infos = new ArrayList() });
		// The server times the fight on its own clock.
		Scene.run(0.5f);
		System.Threading.Thread.Sleep(1500);
		Net.endAttack(1, 0, 0, 0, 0, 0, 2500, 2500, new NAttackInfos() { infos = new ArrayList() },
			new NBuildBlast() { bcids = new ArrayList(), bgids = new ArrayList() },
			new NAttackInfos() { infos = new ArrayList() }, new NAttackInfos() { infos = new ArrayList() });
		relogin("rival", false);

		// The session's first poll brings the report.
		Assert.Single(GlVar.fightReports);
		Assert.True(Scene.click("PanelMain/ButtonFightMail"));
		Scene.run(0.2f);
		Assert.Equal(((NAttMail)GlVar.fightReports[0]).attName, Battle.label("PanelFightMail", "lbName"));

		Assert.True(Scene.click("00000/Playback"));
		Assert.True(Battle.until(() => NPanelManager.topPanel is NPanelFightReplay, 10));
		// The replay starts 3 s in and puts the recorded ship down half a second later.
		Assert.True(Battle.until(() => FBattle.self.offense.runShips.Count == 1, 5));
		Assert.Equal(GameMode.playback, GlVar.gameMode);
		Assert.True(Battle.until(() => NPanelFightReplay.self().ButtonReplay.activeInHierarchy, 5));
		Assert.True(Scene.click("PanelFightReplay/Exit"));
		Assert.True(Battle.until(() => NPanelManager.topPanel is NPanelMain, 10));

		Assert.True(Scene.click("PanelMain/ButtonFightMail"));
		Scene.run(0.2f);
		Assert.True(Scene.click("00000/Revenge"));
		Assert.True(Battle.until(() => NPanelManager.topPanel is NPanelFightBattle, 10));
		Assert.Equal(raider, GlVar.targetUser.uid);
		Assert.True(NPanelFightMail.self().selectedAttMail.isHitBack);
		// The revenge is a fight like any other: the first ship begins it on the server.
		Battle.tap(Battle.sea);
		Assert.True(Battle.until(() => FBattle.self.result.pieceGid > 0, 5));
	}

	[Fact]
	public void aNewPlayersPrologueReplaysTheRecordedBattleBeforeTheGuide()
	{
		StandIn.persistentDataPath = Path.Combine(Path.GetTempPath(), "battle-" + Guid.NewGuid().ToString("N"));
		Scene.build(false);

		Assert.True(Battle.until(() => GlVar.gameMode == GameMode.playback, 30));
		Assert.IsType<NPanelPrologue>(NPanelManager.topPanel);
		Assert.Equal(FBattle.Type.guid, FBattle.self.type);
		int deploys = 0;
		foreach (NAttackInfo info in FBattle.self.attackInfors)
		{
			deploys += info.type == 1 ? 1 : 0;
		}
		Assert.True(deploys > 0);
		Assert.True(Battle.until(() => FBattle.self.offense.runShips.Count == deploys, 30));
		Assert.True(Scene.start());

		Assert.Equal(GameMode.normal, GlVar.gameMode);
		Assert.True(GlVar.newGuidMode);
		Assert.Empty(FBattle.self.offense.runShips);
	}

	[Fact]
	public void theDefenceDemoSendsTwentyShipsAgainstTheHomeIsland()
	{
		Battle.home(0);

		Assert.True(Scene.click("PanelMain/DefenseFight"));
		Assert.Equal(GameMode.fight, GlVar.gameMode);
		Assert.Equal(FBattle.Type.defense, FBattle.self.type);
		Assert.Equal(20, FBattle.self.offense.runShips.Count);
		Assert.True(Battle.until(() => FBattle.self.isPause, 120));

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
		Battle.home(0);
		ArrayList ours = new ArrayList { new DBIslandUnit() { type = 1000, gid = 1009, lev = 1, num = 3 } };
		ArrayList theirs = new ArrayList { new DBIslandUnit() { type = 1000, gid = 1009, lev = 1, num = 2 } };
		GlVar.gameMode = GameMode.arena;
		// Both fleets are on the water from the start: no ships wait to be put down.
		FBattle.self.begain(0, FBattle.Type.arena, 0, 0, 0);
		SIsland.self.initArena(ours, theirs);
		NPanelFightArena arena = NPanelFightArena.self();
		arena.init(3, 2);
		Assert.Equal(3, FBattle.self.offense.runShips.Count);
		Assert.Equal(2, FBattle.self.defense.ships.Count);

		arena.Invoke("startArena", 0);
		Assert.True(Battle.until(() => NPanelManager.topPanel is NPanelFightResult, 60));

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
		Battle.home(0);
		NPanelManager.showTopPanel(NPanelCamps.self());
		Scene.run(0.2f);
		Assert.Equal(Utl.getLocString("Camps2"), Battle.label("PanelCamps", "LabelCampsName"));

		GameObject button = new GameObject("3");
		button.transform.parent = new GameObject("camp3").transform;
		NPanelCamps.self().SendMessage("OnSelectCamps", button);
		Assert.Equal(Utl.getLocString("Camps3"), Battle.label("PanelCamps", "LabelCampsName"));
		Assert.Equal(Utl.getLocString("CampsDesc3"), Battle.label("PanelCamps", "LabelCampsDesc"));

		Assert.True(Scene.click("PanelCamps/ButtonOK"));
		Scene.run(0.5f);
		Assert.IsType<NPanelMain>(NPanelManager.topPanel);
	}
}

/// <summary>
/// What the battle tests share: a player at home past the guide, offline, with ships; the NPC
/// attack; taps on the island as the camera's ray reports them.
/// </summary>
static class Battle
{
	/// <summary>
	/// A sea cell of the terrain map "1" where ships may be put down, west of the island.
	/// </summary>
	public static readonly Vector3 sea = new Vector3(14.5f, 0, 27.5f);

	/// <summary>
	/// A fresh player's second start (taste mode, the guide done) on the home island, with ships
	/// of gid 1009 in its fleet.
	/// </summary>
	public static void home(int ships)
	{
		StandIn.persistentDataPath = Path.Combine(Path.GetTempPath(), "battle-" + Guid.NewGuid().ToString("N"));
		Scene.build(false);
		DBUser user = DBUser.instance(1, 1);
		user.guid_step = 100;
		DBUtl.saveUser(user);
		Assert.True(Scene.start());
		DBIslandUnit ship = new DBIslandUnit();
		ship.type = 1000;
		ship.gid = 1009;
		ship.lev = 1;
		ship.num = ships;
		GlVar.islandInfor.ships.Add(ship);
	}

	/// <summary>
	/// Drops the test's saved data.
	/// </summary>
	public static void clean()
	{
		if (Directory.Exists(StandIn.persistentDataPath))
		{
			Directory.Delete(StandIn.persistentDataPath, true);
		}
	}

	/// <summary>
	/// The campaign's attack on an NPC island: the main panel's button, a tap on the NPC's cell (as
	/// the campaign's pages build it), the attack button, until the battle panel is up.
	/// </summary>
	public static void attackNpc(int npc)
	{
		Assert.True(Scene.click("PanelMain/ButtonPVE"));
		Scene.run(0.2f);
		NCellNpc cell = Utl.cloneRes("prefab/ui/cell/cellNpc").GetComponent<NCellNpc>();
		cell.init(npc);
		cell.OnClick();
		Assert.True(Scene.click("PanelNpcPirate/Attack"));
		Assert.True(until(() => NPanelManager.topPanel is NPanelFightBattle, 10));
	}

	/// <summary>
	/// A tap on the island at pos: the main camera's ray hits it there (MyMainCamera.lastHit) and
	/// NGUI sends OnClick to the background.
	/// </summary>
	public static void tap(Vector3 pos)
	{
		MyMainCamera.lastHit = new RaycastHit { point = pos };
		Assert.True(Scene.click("Island/BackGround"));
	}

	/// <summary>
	/// Runs frames until done() holds, for at most seconds; whether it holds.
	/// </summary>
	public static bool until(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += 0.25f)
		{
			Scene.run(0.25f);
		}
		return done();
	}

	/// <summary>
	/// The text of the label named name in the panel.
	/// </summary>
	public static string label(string panel, string name)
	{
		foreach (UILabel l in GameObject.Find(panel).GetComponentsInChildren<UILabel>())
		{
			if (l.name == name)
			{
				return l.text;
			}
		}
		return null;
	}
}
