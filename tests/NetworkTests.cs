/*
 * Runs the client's network path against a game server started in this process. Each test logs in
 * online, then sends a request, closes the connection, zeroes the session uid or stops the server.
 * It then checks the top panel, the alert text, the saved building id and
 * Main.self.isCheckAnybody.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's network client against the server stand-in: a request through Net and its reply
/// through SeaWarServiceImp to the top panel; a request with no connection; the kick (-8000) and
/// the lost connection (-9999), each back to the login.
/// </summary>
[Collection("Game")]
public class NetworkTests : IDisposable
{
	public void Dispose()
	{
		// Stops the server and drops the saved-data folders, so the next test in the shared "Game"
		// collection starts without them.
		Play.clean();
	}

	[Fact]
	public void aRequestThroughNetBringsItsReplyToThePanelThatAsked()
	{
		Play.online();
		Play.tap("PanelMain/ButtonSetting");
		Play.tap("PanelSetting/Rename");
		Play.answer(true);
		Assert.True(Play.until(Play.onTop<NPanelSetName>, 1f));
		Assert.Equal(GlVar.islandInfor.name, NPanelSetName.self()._InputName.text);

		Assert.True(Scene.click("PanelSetName/ButtonRefresh"));

		// The refresh reply comes back over the network, so frames run for up to two seconds of
		// game clock until the name field changes.
		Assert.True(Play.until(() => NPanelSetName.self()._InputName.text != GlVar.islandInfor.name, 2f));
		Assert.StartsWith(DBUser.instance(0, 0).uname, NPanelSetName.self()._InputName.text);
	}

	[Fact]
	public void aRequestWithoutAConnectionIsDropped()
	{
		Play.online();
		int bid = GlVar.userInfor.maxBuidId + 1;
		// Closing before the request means createBuilding is sent with no connection at all.
		Net.close();

		Net.createBuilding(bid, DBGIDS.Cannon, GlVar.islandInfor.Headquarters.gIndex + 10, "g", 250, 0, 60000);
		Play.run(1f);

		Assert.Empty(NAbsPanel.networkQueue);
		Assert.True(Play.onTop<NPanelMain>());
		Assert.False(NPanelAlert.self.isActive);
		Play.login();
		// After a new login the server's maxBuidId is still bid - 1, so the building was never
		// recorded.
		Assert.Equal(bid - 1, GlVar.userInfor.maxBuidId);
	}

	[Fact]
	public void aSessionTheServerNoLongerKnowsIsKickedBackToTheLogin()
	{
		Play.online();
		int pid = GlVar.userInfor.uid;
		// With the session uid zeroed, the exchange after the 30-second wait brings the -8000
		// alert checked below.
		CallSeaWarServiceI.__uid = 0;

		StandIn.wait(30f);
		Assert.True(Play.until(() => NPanelAlert.self.isActive, 2f));

		Assert.Equal(Utl.getLocString("error_-8000"), NPanelAlert.self.LabelMsg.text);
		Assert.False(Main.self.isCheckAnybody);
		Assert.True(Scene.click("panelAlert/Ok"));
		Assert.True(Play.until(Play.onTop<NPanelMain>));
		Assert.NotEqual(0, CallSeaWarServiceI.__uid);
		Assert.Equal(pid, GlVar.userInfor.uid);
		Assert.True(Main.self.isCheckAnybody);
	}

	[Fact]
	public void aLostConnectionGoesOfflineAndLogsInAgainOnceTheServerIsBack()
	{
		Play.online();

		Play.server.stop();
		Assert.True(Play.until(() => NPanelAlert.self.isActive, 2f));

		Assert.Equal(Utl.getLocString("error_-9999"), NPanelAlert.self.LabelMsg.text);
		Assert.False(Main.self.isCheckAnybody);
		// The new server's port goes into gatePort before OK is tapped, so the login that follows
		// can reach it.
		Cfg.self.gatePort = Play.serve();
		Assert.True(Scene.click("panelAlert/Ok"));
		Assert.True(Play.until(Play.onTop<NPanelMain>));
		Assert.True(Main.self.isCheckAnybody);
	}
}
