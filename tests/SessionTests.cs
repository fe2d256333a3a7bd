using System;
using System.Net;
using System.Net.Sockets;
using ServiceClientBuilder;
using UnityEngine;
using Xunit;

/// <summary>
/// The start and the session: the splash, the publisher's logo, the login on the loading screen
/// (guest, queue, refusal, no connection), the session's polls and clock, taste mode's saved
/// island.
/// </summary>
[Collection("Game")]
public class SessionTests : IDisposable
{
	public void Dispose()
	{
		Play.clean();
	}

	[Fact]
	public void theSplashShowsItsLogoThenLoadsTheMainScene()
	{
		Play.fresh(false);
		Main last = Main.self;
		Scene.splash(false);

		// At 0.5 s the splash is on top and Main is still the old object. By 1.5 s a new Main has
		// replaced it, the publisher panel follows within a second, and the pirate NPC panel is
		// already buffered.
		Play.run(0.5f);
		NPanelSplash splash = Assert.IsType<NPanelSplash>(NPanelManager.topPanel);
		Assert.Equal("loading_logo04", splash.spLogo.spriteName);
		Assert.Same(last, Main.self);

		Play.run(1f);
		Assert.NotSame(last, Main.self);
		Assert.True(Play.until(Play.onTop<NPanelCompany>, 1f));
		Assert.True(NPanelManager.panelBuff.ContainsKey(NPanelNpcPirate.pName));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void thePublisherLogoLeadsToTheLoadingScreenAfterThreeSeconds(bool welratro)
	{
		Play.fresh(false);
		Cfg.self.isWelratro = welratro;

		// At 2.8 s the publisher panel is still on top, and its second content shows only when
		// isWelratro is set. 0.4 s later the loading panel has taken over.
		Play.run(2.8f);
		Assert.True(Play.onTop<NPanelCompany>());
		Assert.Equal(welratro, NPanelCompany.self.content2.activeSelf);

		Play.run(0.4f);
		Assert.Same(NPanelLoading.self(), NPanelManager.topPanel);
	}

	[Fact]
	public void aGuestLoginOnTheLoadingScreenLoadsThePlayer()
	{
		Play.online();

		Assert.False(string.IsNullOrEmpty(GlVar.platformUid));
		Assert.NotEqual(0, CallSeaWarServiceI.__uid);
		Assert.False(GlVar.isTasteMode);
		Assert.True(Main.self.isCheckAnybody);
		Assert.NotNull(SIsland.self.headquarters);
		Assert.Equal(GlVar.islandInfor.name, SIsland.self.data.name);
		Assert.Equal(GlVar.userInfor.crystal.ToString(), NPanelMain._self.LabelCrystal.text);
	}

	// A new account starts the guide with the prologue, played to its set-name step, which takes the
	// name the server gives, which the server keeps, and ends the guide: the next login has no guide.
	[Fact]
	public void aNewGuestStartsTheGuideAndNamesItself()
	{
		Play.fresh(true, Play.serve(guide: true));
		Assert.False(Play.start());
		Play.tap("PanelLogin4FA/ButtonLogin");
		Assert.True(Play.until(Play.onTop<NPanelPrologue>, 20f));
		Assert.True(GlVar.newGuidMode);
		Assert.True(Play.start());

		// The dialogue moved on, else a tap through the guide's hole where it shows, to the name step.
		for (int i = 0; i < 300 && !Play.onTop<NPanelSetName>(); i++)
		{
			if (!Scene.click("PanelRoleTalking"))
			{
				Scene.click("leakRoot/Leakage");
			}
			Play.run(1f);
		}
		Assert.True(Play.onTop<NPanelSetName>());
		// The name arrives from the server a moment after the screen opens, so the test waits for
		// it. The screen shows no close button.
		Assert.True(Play.until(() => NPanelSetName.self()._InputName.text != "", 5f));
		string name = NPanelSetName.self()._InputName.text;
		Assert.False(NPanelSetName.self().closeButton.activeSelf);
		Play.tap("PanelSetName/ButtonOK", 0);
		Assert.Equal(0, Play.reply(CallSeaWarServiceI.const_SetPlayerName));
		// Then the guide's end.
		Play.run(1);

		string account = GlVar.platformUid;
		// A new client on the same port, logged in as the same account, finds the name kept and
		// guid_step at 100.
		Play.fresh(true, Play.server.port);
		Play.login(account);
		Assert.Equal((name, 100), (GlVar.islandInfor.name, GlVar.userInfor.guid_step));
		Assert.False(GlVar.newGuidMode);
	}

	// The 91 channel's loading screen opens its SDK's login, whose answer, a message to the SDK's
	// object, logs the SDK's player in.
	[Fact]
	public void theSdkChannelLogsInWithTheSdksUid()
	{
		Play.fresh(true, Play.serve());
		Cfg.self.chlType = ChlType.ND91AND;
		Assert.False(Scene.start());
		Assert.True(Play.onTop<NPanelLoading>());
		Assert.False(PlfND91And.self.isGoToHome);

		GameObject.Find("PlfND91And").SendMessage("OnLoginSuccess", "sdk-1");
		Assert.True(Play.until(() => Main.self.isCheckAnybody && NPanelMain._self != null, 20f));
		Assert.Equal("sdk-1", GlVar.platformUid);
		Assert.NotEqual(0, CallSeaWarServiceI.__uid);
	}

	[Fact]
	public void aQueuedLoginWaitsItsTurnThenLogsInAgain()
	{
		// The first connection is accepted and held open. The reply with succ -20 and dt 2 shows a
		// 2000 ms cooldown, returns to the loading screen within 4 s, and the new login attempt
		// shows as a pending connection.
		TcpListener server = Play.unanswered();
		using TcpClient first = server.AcceptTcpClient();

		Net.service.onLoginUPlayer(null, null, null, null, null, null, null, null, null, new ReturnStatus() { succ = -20, dt = 2 });

		Assert.True(Play.until(Play.onTop<NPanelWaiting4Login>, 1f));
		Assert.Equal(DateEx.ToTime2(2000), NPanelWaiting4Login.self().LabelCooldown.text);
		Assert.True(Play.until(Play.onTop<NPanelLoading>, 4f));
		Assert.True(Play.until(server.Pending, 1f));
	}

	[Fact]
	public void aRefusedLoginAsksForTheAccountAgain()
	{
		Play.unanswered();

		// succ -1 brings back the account login with platformUid cleared.
		Net.service.onLoginUPlayer(null, null, null, null, null, null, null, null, null, new ReturnStatus() { succ = -1 });

		Assert.True(Play.until(Play.onTop<NPanelLogin4FA>, 1f));
		Assert.Equal(string.Empty, GlVar.platformUid);
	}

	[Fact]
	public void aLoginWithoutAServerOffersToTryAgain()
	{
		// Starting and stopping a listener on port 0 leaves a loopback port with nothing
		// listening, so the login fails with error_-9999's text. Pointing gatePort at a served
		// port before Ok lets the retry reach the main panel.
		TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
		closed.Start();
		closed.Stop();
		Play.fresh(true, ((IPEndPoint)closed.LocalEndpoint).Port);
		Assert.False(Play.start());

		Play.tap("PanelLogin4FA/ButtonLogin", 0.5f);
		Assert.Equal(Utl.getLocString("error_-9999"), Play.alert());

		Cfg.self.gatePort = Play.serve();
		Assert.True(Scene.click("panelAlert/Ok"));
		Assert.True(Play.until(Play.onTop<NPanelMain>));
	}

	[Fact]
	public void theSessionPollsFromLoginAndEveryHalfMinuteUntilItStops()
	{
		Play.fresh(true, Play.serve());
		// The rival's chat predates this login, so seeing it right after login shows the first
		// poll runs at login. Zeroed crystal comes back after 30 s, but stays zero once
		// isCheckAnybody is false.
		Play.other("rival", () => Net.sendChat(new DBChatMsg() { type = 1, msg = "ahoy" }));

		Play.login();
		Assert.Equal("ahoy", ((DBChatMsg)GlVar.chatPublic[0]).msg);
		Assert.True(NPanelMain._self.chatState.activeSelf);

		long crystal = GlVar.userInfor.crystal;
		GlVar.userInfor.crystal = 0;
		StandIn.wait(30f);
		Play.run(1f);
		Assert.Equal(crystal, GlVar.userInfor.crystal);
		Assert.Equal(crystal.ToString(), NPanelMain._self.LabelCrystal.text);

		Main.self.isCheckAnybody = false;
		GlVar.userInfor.crystal = 0;
		StandIn.wait(30f);
		Play.run(1f);
		Assert.Equal(0, GlVar.userInfor.crystal);
	}

	// -29 and -32 take the same branch.
	[Fact]
	public void aHeartbeatOutOfTheAllianceDropsIt()
	{
		Play.online();
		Net.service.onGetOwnClan(new NClan() { ccid = "c1", cname = "Corsairs" }, new ReturnStatus());
		Assert.Equal("c1", GlVar.getAlliance().id);

		Net.service.onHeart(null, new ReturnStatus() { succ = -29 });

		Assert.True(string.IsNullOrEmpty(GlVar.getAlliance().id));
	}

	[Fact]
	public void theLoginSetsTheGameClockToTheServers()
	{
		Play.unanswered();
		// An hour ahead, in ticks divided by 10000. Once the login reply carries it as sys_time,
		// Utl.nowMS must read within a second after it.
		long hourAhead = DateTime.Now.Ticks / 10000 + 3600000;

		Net.service.onLoginUPlayer(new NSession() { sessionKey = 7 }, new NPlayer() { sys_time = hourAhead },
			null, null, null, null, null, null, null, new ReturnStatus());

		Assert.InRange(Utl.nowMS() - hourAhead, 0, 1000);
	}

	[Theory]
	[InlineData(5, false)]
	[InlineData(100, true)]
	public void aSecondOfflineStartResumesTheSavedIslandAndTheGuideUntilItIsDone(int savedStep, bool straightToMain)
	{
		// The first offline start saves guide step and gold 123. A start given the saved path
		// loads that gold. Only step 100 goes straight to the main panel with the guide off, and
		// step 5 resumes the guide.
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
