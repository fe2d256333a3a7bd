using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Server;
using ServiceClientBuilder;
using UnityEngine;
using Xunit;

/// <summary>
/// The steps the session, network and panel tests share: a fresh main scene, frames run until the
/// screen shows something, the guest's login as the player makes it, another player's session.
/// </summary>
static class Play
{
	/// <summary>
	/// The main scene built afresh, offline or against the server at port, with a new device's
	/// saved data (or the given folder's, for a second start).
	/// </summary>
	public static string fresh(bool online, int port = 7301, string saved = null)
	{
		StandIn.persistentDataPath = saved ?? Path.Combine(Path.GetTempPath(), "t1-" + Guid.NewGuid().ToString("N"));
		Scene.build(online, "127.0.0.1", port);
		GlVar.isGetNewChat = GlVar.isGetNewMail = GlVar.isGetNewFightMail = false;
		return StandIn.persistentDataPath;
	}

	/// <summary>
	/// A taste-mode player past the guide, started a second time: the main panel on top.
	/// </summary>
	public static void pastTheGuide()
	{
		string saved = fresh(false);
		Assert.True(Scene.start());
		GlVar.userInfor.guid_step = 100;
		DBUtl.saveUser(GlVar.userInfor);
		fresh(false, saved: saved);
		Assert.True(Scene.start());
	}

	/// <summary>
	/// Runs frames until done holds (true) or that many seconds of the game's clock have passed.
	/// </summary>
	public static bool until(Func<bool> done, float seconds = 10f)
	{
		for (float t = 0; t < seconds && !done(); t += 0.1f)
		{
			Scene.run(0.1f);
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
	/// The login on the loading screen: the guest button, or the account a platform gave; then the
	/// day's login award taken: the main panel of the player's island.
	/// </summary>
	public static void login(string account = null)
	{
		if (account == null)
		{
			Assert.False(Scene.start());
			Assert.True(Scene.click("PanelLogin4FA/ButtonLogin"));
		}
		else
		{
			GlVar.platformUid = account;
		}
		Assert.True(until(onTop<NPanelMain>));
		if (GlVar.userInfor.needLoginReward)
		{
			Assert.True(until(() => NPanelLoginAward.self().isActive, 3f));
			Assert.True(Scene.click("PanelLoginAward/ButtonProc"));
			Assert.True(until(() => !NPanelLoginAward.self().isActive));
		}
		Scene.run(0.5f);
	}

	/// <summary>
	/// Another player's session before the guest's: its login and requests through Net, the
	/// replies run (the top panel, the publisher's logo, lets them by).
	/// </summary>
	public static void other(string account, Action act)
	{
		Scene.run(0.1f);
		Assert.True(Net.connect());
		CallSeaWarServiceI.__uid = 0;
		Net.loginUPlayer(account);
		Assert.True(until(() => CallSeaWarServiceI.__uid != 0, 3f));
		act();
		Scene.run(0.5f);
		Net.close();
	}

	/// <summary>
	/// A listener that takes connections and never answers: a server that keeps the client
	/// waiting.
	/// </summary>
	public static TcpListener quiet()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		return l;
	}

	public static int port(TcpListener l)
	{
		return ((IPEndPoint)l.LocalEndpoint).Port;
	}
}

/// <summary>
/// The start and the session: the splash, the publisher's logo, the login on the loading screen
/// (guest, queue, refusal, no connection), the session's polls and clock, taste mode's saved
/// island.
/// </summary>
[Collection("Game")]
public class SessionTests
{
	[Fact]
	public void theSplashShowsItsLogoThenLoadsTheMainScene()
	{
		Play.fresh(false);
		// The first scene: the splash, shown, and no Main yet.
		UnityEngine.Object.Destroy(Main.self);
		NPanelSplash splash = StandIn.placeholder("PanelSplash", typeof(NPanelSplash)).GetComponent<NPanelSplash>();
		splash.transform.parent = NPanelManager.self.uiPanelRoot;
		splash.gameObject.SetActive(true);

		Scene.run(0.5f);
		Assert.Same(splash, NPanelManager.topPanel);
		Assert.Equal("loading_logo04", splash.spLogo.spriteName);
		Assert.False(splash.progressBar.gameObject.activeSelf);

		Scene.run(1f);
		Assert.True(splash.progressBar.gameObject.activeSelf);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void thePublisherLogoLeadsToTheLoadingScreenAfterThreeSeconds(bool welratro)
	{
		Play.fresh(false);
		Cfg.self.isWelratro = welratro;

		Scene.run(2.8f);
		Assert.True(Play.onTop<NPanelCompany>());
		Assert.Equal(welratro, NPanelCompany.self.content2.activeSelf);

		Scene.run(0.4f);
		Assert.Same(NPanelLoading.self(), NPanelManager.topPanel);
	}

	[Fact]
	public void aGuestLoginOnTheLoadingScreenLoadsThePlayer()
	{
		GameServer server = GameServer.start(0);
		try
		{
			Play.fresh(true, server.port);

			Play.login();

			Assert.False(string.IsNullOrEmpty(GlVar.platformUid));
			Assert.NotEqual(0, CallSeaWarServiceI.__uid);
			Assert.False(GlVar.isTasteMode);
			Assert.True(Main.self.isCheckAnybody);
			Assert.NotNull(SIsland.self.headquarters);
			Assert.Equal(GlVar.islandInfor.name, SIsland.self.data.name);
			Assert.Equal(GlVar.userInfor.crystal.ToString(), NPanelMain._self.LabelCrystal.text);
		}
		finally
		{
			Net.close();
			server.stop();
		}
	}

	[Fact]
	public void aQueuedLoginWaitsItsTurnThenLogsInAgain()
	{
		TcpListener server = Play.quiet();
		TcpClient first = null;
		try
		{
			Play.fresh(true, Play.port(server));
			GlVar.platformUid = "returning";
			Assert.True(Play.until(Play.onTop<NPanelLoading>, 5f));
			first = server.AcceptTcpClient();

			Net.service.onLoginUPlayer(null, null, null, null, null, null, null, null, null, new ReturnStatus() { succ = -20, dt = 2 });

			Assert.True(Play.until(Play.onTop<NPanelWaiting4Login>, 1f));
			Assert.Equal(DateEx.ToTime2(2000), NPanelWaiting4Login.self().LabelCooldown.text);
			Assert.True(Play.until(Play.onTop<NPanelLoading>, 4f));
			Assert.True(Play.until(server.Pending, 1f));
		}
		finally
		{
			Net.close();
			first?.Close();
			server.Stop();
		}
	}

	[Fact]
	public void aRefusedLoginAsksForTheAccountAgain()
	{
		TcpListener server = Play.quiet();
		try
		{
			Play.fresh(true, Play.port(server));
			GlVar.platformUid = "returning";
			Assert.True(Play.until(Play.onTop<NPanelLoading>, 5f));

			Net.service.onLoginUPlayer(null, null, null, null, null, null, null, null, null, new ReturnStatus() { succ = -1 });

			Assert.True(Play.until(Play.onTop<NPanelLogin4FA>, 1f));
			Assert.Equal(string.Empty, GlVar.platformUid);
		}
		finally
		{
			Net.close();
			server.Stop();
		}
	}

	[Fact]
	public void aLoginWithoutAServerOffersToTryAgain()
	{
		TcpListener closed = Play.quiet();
		int port = Play.port(closed);
		closed.Stop();
		Play.fresh(true, port);
		Assert.False(Scene.start());

		Assert.True(Scene.click("PanelLogin4FA/ButtonLogin"));
		Scene.run(0.5f);
		Assert.True(NPanelAlert.self.isActive);
		Assert.Equal(Utl.getLocString("error_-9999"), NPanelAlert.self.LabelMsg.text);

		GameServer server = GameServer.start(0);
		try
		{
			Cfg.self.gatePort = server.port;
			Assert.True(Scene.click("panelAlert/Ok"));
			Assert.True(Play.until(Play.onTop<NPanelMain>));
		}
		finally
		{
			Net.close();
			server.stop();
		}
	}

	[Fact]
	public void theSessionPollsFromLoginAndEveryHalfMinuteUntilItStops()
	{
		GameServer server = GameServer.start(0);
		try
		{
			Play.fresh(true, server.port);
			Play.other("rival", () => Net.sendChat(new DBChatMsg() { type = 1, msg = "ahoy" }));

			Play.login();
			Assert.Equal("ahoy", ((DBChatMsg)GlVar.chatPublic[0]).msg);
			Assert.True(NPanelMain._self.chatState.activeSelf);

			long crystal = GlVar.userInfor.crystal;
			GlVar.userInfor.crystal = 0;
			StandIn.wait(30f);
			Scene.run(1f);
			Assert.Equal(crystal, GlVar.userInfor.crystal);
			Assert.Equal(crystal.ToString(), NPanelMain._self.LabelCrystal.text);

			Main.self.isCheckAnybody = false;
			GlVar.userInfor.crystal = 0;
			StandIn.wait(30f);
			Scene.run(1f);
			Assert.Equal(0, GlVar.userInfor.crystal);
		}
		finally
		{
			Net.close();
			server.stop();
		}
	}

	[Theory]
	[InlineData(-29)]
	[InlineData(-32)]
	public void aHeartbeatOutOfTheAllianceDropsIt(int succ)
	{
		GameServer server = GameServer.start(0);
		try
		{
			Play.fresh(true, server.port);
			Play.login();
			Net.service.onGetOwnClan(new NClan() { ccid = "c1", cname = "Corsairs" }, new ReturnStatus());
			Assert.Equal("c1", GlVar.getAlliance().id);

			Net.service.onHeart(null, new ReturnStatus() { succ = succ });

			Assert.True(string.IsNullOrEmpty(GlVar.getAlliance().id));
		}
		finally
		{
			Net.close();
			server.stop();
		}
	}

	[Fact]
	public void theLoginSetsTheGameClockToTheServers()
	{
		TcpListener server = Play.quiet();
		try
		{
			Play.fresh(true, Play.port(server));
			GlVar.platformUid = "returning";
			Assert.True(Play.until(Play.onTop<NPanelLoading>, 5f));
			long hourAhead = DateTime.Now.Ticks / 10000 + 3600000;

			Net.service.onLoginUPlayer(new NSession() { sessionKey = 7 }, new NPlayer() { sys_time = hourAhead },
				null, null, null, null, null, null, null, new ReturnStatus());

			Assert.InRange(Utl.nowMS() - hourAhead, 0, 1000);
		}
		finally
		{
			Utl.adjustTime(DateTime.Now.Ticks / 10000);
			Net.close();
			server.Stop();
		}
	}

	[Theory]
	[InlineData(5, false)]
	[InlineData(100, true)]
	public void aSecondOfflineStartResumesTheSavedIslandAndTheGuideUntilItIsDone(int savedStep, bool straightToMain)
	{
		string saved = Play.fresh(false);
		Assert.True(Scene.start());
		GlVar.userInfor.guid_step = savedStep;
		DBUtl.saveUser(GlVar.userInfor);
		GlVar.islandInfor.gold = 123;
		DBUtl.saveIsland(GlVar.islandInfor);

		Play.fresh(false, saved: saved);
		Assert.True(Scene.start());

		Assert.Equal(123, SIsland.self.data.gold);
		Assert.Equal(straightToMain, Play.onTop<NPanelMain>());
		Assert.Equal(straightToMain, !GlVar.newGuidMode);
	}
}
