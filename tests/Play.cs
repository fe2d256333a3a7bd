using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Server;
using UnityEngine;
using Xunit;

/// <summary>
/// What the tests share: the main scene the host builds, offline or against the game server
/// stand-in started here, the player's logins, taps as NGUI delivers them, frames run until the
/// screen shows something, what the screen shows; and clean() at a test's end.
/// </summary>
static class Play
{
	/// <summary>
	/// A spot of sea west of the island (terrain map "1") where ships may be put down.
	/// </summary>
	public static readonly Vector3 sea = new Vector3(14.5f, 0, 27.5f);

	/// <summary>
	/// The game server started by serve(), until clean().
	/// </summary>
	public static GameServer server { get; private set; }

	static TcpListener listener;
	// The scene was built online.
	static bool network;
	// The saved-data folders made, to drop at clean().
	static readonly List<string> folders = new List<string>();
	// Replies reply() has given: they stay queued for the panels, but are not given again.
	static readonly HashSet<NAbsPanel.OnNetWorkData> seen = new HashSet<NAbsPanel.OnNetWorkData>();

	/// <summary>
	/// The main scene built afresh, offline or against the server at port, with a new device's
	/// saved data (or the given folder's, for a second start); the folder.
	/// </summary>
	public static string fresh(bool online, int port = 7301, string saved = null)
	{
		// What the last build in this process left: the scene, the panels' buffers, the game's
		// statics, the clock.
		StandIn.reset();
		NPanelManager.isFinishStart = false;
		NPanelManager.panelBuff.Clear();
		NPanelManager.showingPanels.Clear();
		NPanelManager.panelRetainLayer.Clear();
		NPanelManager.seaShowPanel.Clear();
		NPanelManager.seaHidePanel.Clear();
		NPanelManager.isShowPanel = NPanelManager.isHidePanel = NPanelManager.isShowTopPanel = false;
		NPanelManager.topPanel = NPanelManager.oldPanel = NPanelManager.oldoldPanel = null;
		NAbsPanel.networkQueue.Clear();
		GlVar.clean();
		GlVar.gameMode = GameMode.normal;
		GlVar.platformUid = string.Empty;
		GlVar.isTasteMode = GlVar.newGuidMode = false;
		GlVar.userInfor = null;
		GlVar.islandInfor = null;
		Utl.adjustTime(DateTime.Now.Ticks / 10000);
		network = online;
		StandIn.persistentDataPath = saved ?? folder();
		Scene.build(online, "127.0.0.1", port);
		GlVar.isGetNewChat = GlVar.isGetNewMail = GlVar.isGetNewFightMail = false;
		return StandIn.persistentDataPath;
	}

	/// <summary>
	/// The offline start of a returning taste-mode player past the guide: the main panel on top.
	/// change edits the starter island (StreamingAssets/npc/0.npc) before it is saved as the
	/// player's.
	/// </summary>
	public static void offline(Action<DBIsland> change = null)
	{
		fresh(false);
		DBUser user = DBUser.instance(1, 1);
		user.guid_step = NPanelGuidMask.lastNewGuidSteps;
		user.maxBuidId = 100;
		DBUtl.saveUser(user);
		if (change != null)
		{
			DBIsland island = starter();
			change(island);
			GlVar.islandInfor = island;
			DBUtl.saveIsland(island);
		}
		Assert.True(Scene.start());
	}

	/// <summary>
	/// Taste mode's starter island (StreamingAssets/npc/0.npc).
	/// </summary>
	public static DBIsland starter()
	{
		return DBIsland.parse((Hashtable)BIO2.B2InputStream.readObject(new MemoryStream(File.ReadAllBytes(Application.streamingAssetsPath + "/npc/0.npc"))));
	}

	/// <summary>
	/// A built cell put on an island: bid, kind and place, at a level and in a state.
	/// </summary>
	public static DBIslandGridCell cell(DBIsland island, int bid, int gid, int gIndex, int lev = 1, int state = BState.Idle)
	{
		DBIslandGridCell c = DBIslandGridCell.instance(gid, gIndex, DBCFBuilding.getbyGIDAndLev(gid, 1).Type);
		c.bid = bid;
		c.lev = lev;
		c.state = state;
		island.layoutOfDock[gIndex] = c;
		return c;
	}

	/// <summary>
	/// A gold mine (bid 1) put on an island at gIndex, its output begun an hour ago: 200 gold to
	/// collect.
	/// </summary>
	public static void mine(DBIsland island, int gIndex)
	{
		cell(island, 1, DBGIDS.GoldMine, gIndex).buildingFeatures = new DBBuildingFeatureRes() { beginTime = Utl.nowMS() - 3600 * 1000 };
	}

	/// <summary>
	/// That many ships (DBGIDS.Archer) added to the player's fleet.
	/// </summary>
	public static void addShips(int num)
	{
		GlVar.islandInfor.ships.Add(new DBIslandUnit() { type = SType.TShip, gid = DBGIDS.Archer, lev = 1, num = num });
	}

	/// <summary>
	/// The game server stand-in started (again) on a free loopback port, its new accounts past the
	/// guide unless they are to start it; its port.
	/// </summary>
	public static int serve(bool guide = false)
	{
		server?.stop();
		server = GameServer.start(0, !guide);
		return server.port;
	}

	/// <summary>
	/// A new device against a new server, logged in (login) as account.
	/// </summary>
	public static void online(string account = null)
	{
		fresh(true, serve());
		login(account);
	}

	/// <summary>
	/// The login: on the login screen the guest button (account, when given, is the device's id),
	/// in a session a login again (as account, when given), the way Main.reLoading takes;
	/// then the day's login award taken when it comes: the main panel of the player's island.
	/// </summary>
	public static void login(string account = null)
	{
		DBUser before = GlVar.userInfor;
		if (Main.self.isCheckAnybody)
		{
			GlVar.platformUid = account ?? GlVar.platformUid;
			Main.self.reLoading();
		}
		else
		{
			Assert.False(start());
			if (account != null)
			{
				DBPrefs.setStr("uuid", account);
			}
			Assert.True(Scene.click("PanelLogin4FA/ButtonLogin"));
		}
		Assert.True(until(() => GlVar.userInfor != before && onTop<NPanelMain>(), 20f));
		if (GlVar.userInfor.needLoginReward)
		{
			Assert.True(until(() => NPanelLoginAward.self().isActive, 3f));
			Assert.True(Scene.click("PanelLoginAward/ButtonProc"));
			Assert.True(until(() => !NPanelLoginAward.self().isActive));
		}
		run(0.5f);
	}

	/// <summary>
	/// Another player's session before the guest's: its login and requests through Net, the
	/// replies run (the top panel, the publisher's logo, lets them by).
	/// </summary>
	public static void other(string account, Action act)
	{
		run(0.1f);
		Assert.True(Net.connect());
		CallSeaWarServiceI.__uid = 0;
		Net.loginUPlayer(account);
		Assert.True(until(() => CallSeaWarServiceI.__uid != 0, 3f));
		act();
		run(0.5f);
		Net.close();
	}

	/// <summary>
	/// An alliance harbour, built at once on the server for the player logged in, on the first free
	/// cells ten past the headquarters (of the island shown, with the obstacles it grew, or of the
	/// player's record before any is shown); the island shows it from the next login.
	/// </summary>
	public static void harbour()
	{
		Hashtable layout = (SIsland.self.data ?? GlVar.islandInfor).layoutOfDock;
		int width = DBCFBuilding.getbyGIDAndLev(DBGIDS.Alliance, 1).Width;
		int k = GlVar.islandInfor.Headquarters.gIndex + 10;
		while (!SIsland.self.gridRoot.getOwnGrids(k, width).Cast<int>().All(c => layout[c] == null || ((DBIslandGridCell)layout[c]).isFree))
		{
			k++;
		}
		Net.createBuilding(++GlVar.userInfor.maxBuidId, DBGIDS.Alliance, k, "g", 0, 0, 0);
	}

	/// <summary>
	/// A returning player's login under way against a server that takes the connection and never
	/// answers: the loading screen waits. The listener, to take the connection or see another.
	/// </summary>
	public static TcpListener unanswered()
	{
		listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		fresh(true, ((IPEndPoint)listener.LocalEndpoint).Port);
		GlVar.platformUid = "returning";
		Assert.True(until(onTop<NPanelLoading>, 5f));
		return listener;
	}

	/// <summary>
	/// Pumps the server's replies as Main does until a new one of that name comes to the panels;
	/// its status.
	/// </summary>
	public static int reply(string name)
	{
		for (Stopwatch waited = Stopwatch.StartNew(); waited.ElapsedMilliseconds < 10000; Thread.Sleep(5))
		{
			Net.update();
			foreach (NAbsPanel.OnNetWorkData reply in NAbsPanel.networkQueue)
			{
				if (reply.interfaceName == name && seen.Add(reply))
				{
					return reply.succ;
				}
			}
		}
		throw new TimeoutException("no " + name);
	}

	/// <summary>
	/// The server stopped, the connection closed, the saved data dropped, the clock set back, the
	/// NPC editor off.
	/// </summary>
	public static void clean()
	{
		Net.close();
		GlVar.isEditNPC = false;
		server?.stop();
		server = null;
		listener?.Stop();
		listener = null;
		seen.Clear();
		Utl.adjustTime(DateTime.Now.Ticks / 10000);
		foreach (string f in folders)
		{
			if (Directory.Exists(f))
			{
				Directory.Delete(f, true);
			}
		}
		folders.Clear();
	}

	static string folder()
	{
		folders.Add(Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N")));
		return folders[folders.Count - 1];
	}

	/// <summary>
	/// Lets the game run for that many seconds of its clock (Scene.run); networked frames don't wait
	/// for the wall clock: each only gives the server in this process a moment to answer.
	/// </summary>
	public static void run(float seconds)
	{
		if (!network && !Cfg.self.isNetwork)
		{
			Scene.run(seconds);
			return;
		}
		for (float t = 0; t < seconds; t += 1f / 30f)
		{
			StandIn.frame(1f / 30f);
			Thread.Sleep(2);
		}
	}

	/// <summary>
	/// Scene.start in the tests' frames: until the main panel, or the login panel, is on top, and a
	/// little more; true when the main panel is on screen.
	/// </summary>
	public static bool start()
	{
		until(() => NPanelManager.topPanel is NPanelMain || NPanelManager.topPanel is NPanelLogin4FA, 120f);
		run(0.5f);
		return NPanelMain._self != null && NPanelMain._self.isActive;
	}

	/// <summary>
	/// Runs frames until done holds (true) or that many seconds of the game's clock have passed.
	/// </summary>
	public static bool until(Func<bool> done, float seconds = 10f)
	{
		for (float t = 0; t < seconds && !done(); t += 0.1f)
		{
			run(0.1f);
		}
		return done();
	}

	/// <summary>
	/// The panel on top is a T, and shown.
	/// </summary>
	public static bool onTop<T>() where T : NAbsPanel
	{
		return NPanelManager.topPanel is T && NPanelManager.topPanel.isActive;
	}

	/// <summary>
	/// A tap on the object at path (Scene.click), and the frames the screen takes to follow.
	/// </summary>
	public static void tap(string path, float seconds = 0.2f)
	{
		Assert.True(Scene.click(path), "nothing to tap at " + path);
		run(seconds);
	}

	/// <summary>
	/// A tap on a button of a cell or panel (its child named after the handler), as NGUI sends it.
	/// </summary>
	public static void tap(Component owner, string button)
	{
		owner.transform.Find(button).gameObject.SendMessage("OnClick");
		run(0.2f);
	}

	/// <summary>
	/// A tap on the island at point, as the start gives it (Scene.tap): on the unit whose collider is
	/// there, else on the background.
	/// </summary>
	public static void tapAt(Vector3 point)
	{
		Scene.tap(point.x, point.z);
		run(0.2f);
	}

	/// <summary>
	/// A tap on the island where the unit stands.
	/// </summary>
	public static void tap(SUnitScene unit)
	{
		tapAt(unit.transform.position);
	}

	/// <summary>
	/// A tap on the selected building's action button whose label has that text (a language key),
	/// and the frames the screen takes to follow (none where the test reads the server's reply
	/// before the panels take it).
	/// </summary>
	public static void action(string key, float seconds = 0.2f)
	{
		NBuildingProc proc = NPanelMain._self.buildingProc;
		int i = proc.twps.FindIndex(tw => tw.gameObject.activeInHierarchy && proc.lbName[proc.twps.IndexOf(tw)].text.Contains(loc(key)));
		Assert.True(i >= 0, "no action " + key);
		tap("twps" + i + "/" + i, seconds);
	}

	/// <summary>
	/// Goods gid bought from the main panel's shop button (ButtonBuilding, ButtonDefense,
	/// ButtonTrap, ButtonDecoration) and placed where the island proposes.
	/// </summary>
	public static SBuilding buy(string shopButton, int gid)
	{
		tap("PanelMain/" + shopButton);
		NCellGoods goods = Array.Find(NPanelShop.self().gridBuy.GetComponentsInChildren<NCellGoods>(), g => g.data.GID == gid);
		tap("gridBuy/" + goods.name);
		SBuilding placed = (SBuilding)NAffirm.self.data;
		tap("Affirm(Clone)/OK");
		return placed;
	}

	/// <summary>
	/// The campaign's attack on an NPC island: the main panel's button, a tap on the NPC's cell
	/// (on its page, twenty a page), the attack button it moves onto the cell; whether the battle
	/// panel comes up.
	/// </summary>
	public static bool attackNpc(int npc)
	{
		tap("PanelMain/ButtonPVE");
		string cell = "page" + (npc - 1) / 20 + "/cellRoot/cellRoot/" + npc;
		tap(cell);
		Assert.True(Scene.click(cell + "/ButtonAttack"));
		return until(onTop<NPanelFightBattle>);
	}

	/// <summary>
	/// The first unit on the island of that kind.
	/// </summary>
	public static SBuilding unit(int gid)
	{
		foreach (ArrayList units in new[] { SIsland.self.buildings, SIsland.self.defenses, SIsland.self.traps, SIsland.self.obstructs })
		{
			foreach (SBuilding b in units)
			{
				if (b.gid == gid && b.gameObject.activeInHierarchy)
				{
					return b;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// The text of the label named name in the panel.
	/// </summary>
	public static string label(string panel, string name)
	{
		return Array.Find(GameObject.Find(panel).GetComponentsInChildren<UILabel>(), l => l.name == name)?.text;
	}

	/// <summary>
	/// The alert's message while it is up, else null.
	/// </summary>
	public static string alert()
	{
		return NPanelAlert.self.gameObject.activeInHierarchy ? NPanelAlert.self.LabelMsg.text : null;
	}

	/// <summary>
	/// Taps the alert's OK (or Cancel) as the player does.
	/// </summary>
	public static void answer(bool ok)
	{
		tap(ok ? "panelAlert/Ok" : "panelAlert/ButtonCancel");
	}

	/// <summary>
	/// The floating messages on screen.
	/// </summary>
	public static string toasts()
	{
		StringBuilder sb = new StringBuilder();
		foreach (UILabel label in NAlertTxt.self.GetComponentsInChildren<UILabel>())
		{
			if (label.gameObject.activeInHierarchy)
			{
				sb.Append(label.text).Append('\n');
			}
		}
		return sb.ToString();
	}

	public static string loc(string key)
	{
		return Utl.getLocString(key);
	}

	/// <summary>
	/// A bare home island for the rules: the offline start of a returning player whose island holds
	/// only its headquarters, at hqLev, and has grown no obstacle.
	/// </summary>
	public static void bareIsland(int hqLev)
	{
		offline(island =>
		{
			foreach (object k in new ArrayList(island.layoutOfDock.Keys))
			{
				island.layoutOfDock[k] = new DBIslandGridCell();
			}
			island.lastProcObsTime = Utl.nowMS();
			cell(island, 1, DBGIDS.Headquarters, 100, hqLev);
		});
	}

	/// <summary>
	/// A building added to the player's island, which is loaded again as the game loads an island
	/// (SIsland.init).
	/// </summary>
	public static DBIslandGridCell addBuilding(int gid, int lev, int state = BState.Idle)
	{
		int placed = 0;
		foreach (DBIslandGridCell c in GlVar.islandInfor.layoutOfDock.Values)
		{
			placed += c.gid > 0 ? 1 : 0;
		}
		DBIslandGridCell added = cell(GlVar.islandInfor, placed + 1, gid, 100 + 50 * placed, lev, state);
		SIsland.self.init(GlVar.islandInfor);
		Assert.True(until(() => !SIsland.self.isDoingInit, 5f));
		return added;
	}
}
