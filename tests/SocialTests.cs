using System;
using System.Collections;
using ServiceClientBuilder;
using UnityEngine;
using Xunit;

/// <summary>
/// Chat, mail, the rankings, visits, alliances and the player's name, online against the server
/// stand-in (taste mode's gates and the name screen's own checks offline): one client, so the
/// players take turns on it, each logging in (Play.login) as another account would on its own
/// device.
/// </summary>
[Collection("Game")]
public class SocialTests : IDisposable
{
	public void Dispose()
	{
		Play.clean();
	}

	// An account's island name: its player is made at its first login.
	static string player(string account)
	{
		Play.login(account);
		return GlVar.islandInfor.name;
	}

	// The chat screen from the main panel, its lists shown.
	static void openChat()
	{
		Play.tap("PanelMain/ChatMini", 1);
		Assert.IsType<NPanelChat>(NPanelManager.topPanel);
	}

	static void say(string tab, string text)
	{
		Assert.True(Scene.click("PanelChat/tabRoot/tabRoot/" + tab));
		Assert.True(Scene.type(NPanelChat.self()._inputLabel.gameObject, text));
		Play.tap("PanelChat/Send", 0.5f);
	}

	static int count(ArrayList chats, string text)
	{
		int n = 0;
		foreach (DBChatMsg m in chats)
		{
			n += m.msg == text ? 1 : 0;
		}
		return n;
	}

	/// <summary>
	/// A world chat line: the speaker's own list has it once, also after Main's poll brings the
	/// chat since; the other players get it with the speaker's name.
	/// </summary>
	[Fact]
	public void aWorldChatReachesTheOtherPlayers()
	{
		Play.online("listener");
		string speaker = player("speaker");
		openChat();

		say("1", "fair winds");
		Assert.Equal(1, count(GlVar.chatPublic, "fair winds"));
		Assert.Equal(string.Empty, NPanelChat.self()._inputLabel.text);
		Net.service.getNChats();
		Play.run(0.5f);
		Assert.Equal(1, count(GlVar.chatPublic, "fair winds"));

		Play.login("listener");
		Assert.True(Play.until(() => GlVar.chatPublic.Count > 0));
		DBChatMsg got = (DBChatMsg)GlVar.chatPublic[0];
		Assert.Equal("fair winds", got.msg);
		Assert.Equal(speaker, got.uname1);
		openChat();
		Assert.Contains(NPanelChat.self().grid.GetComponentsInChildren<NCellChat>(), c => c.data == got);
	}

	/// <summary>
	/// "Name@text" on the private tab goes to the player named alone.
	/// </summary>
	[Fact]
	public void aPrivateChatReachesThePlayerNamed()
	{
		Play.online("listener");
		string listener = GlVar.islandInfor.name;
		Play.login("speaker");
		openChat();

		say("2", listener + "@psst");
		Assert.Equal(1, count(GlVar.chatPrivate, "psst"));
		Assert.Equal(listener + "@", NPanelChat.self()._inputLabel.text);

		Play.login("listener");
		Assert.True(Play.until(() => GlVar.chatPrivate.Count > 0));
		Assert.Equal(1, count(GlVar.chatPrivate, "psst"));
		Assert.Empty(GlVar.chatPublic);
	}

	/// <summary>
	/// What the chat screen turns down sends nothing: no text, a private line without a name, a
	/// second line within ten seconds.
	/// </summary>
	[Theory]
	[InlineData("1", "", "PleaseInput")]
	[InlineData("2", "psst", "PleaseSetToName")]
	[InlineData("1", "again", "SendTooFrequent")]
	public void aChatTheScreenTurnsDownSendsNothing(string tab, string text, string toast)
	{
		Play.online();
		openChat();
		if (toast == "SendTooFrequent")
		{
			say("1", "first");
		}

		say(tab, text);
		Assert.Contains(Play.loc(toast), Play.toasts());
		Net.service.getNChats();
		Play.run(0.5f);

		Assert.Equal(0, count(GlVar.chatPublic, text) + count(GlVar.chatPrivate, text));
	}

	/// <summary>
	/// Without an alliance its tab doesn't open: the world tab stays, and a line goes there.
	/// </summary>
	[Fact]
	public void theAllianceTabNeedsAnAlliance()
	{
		Play.online();
		openChat();

		say("3", "all hands");

		Assert.Contains(Play.loc("NoneAlliance"), Play.toasts());
		Assert.Equal(1, count(GlVar.chatPublic, "all hands"));
		Assert.Empty(GlVar.chatUnion);
	}

	/// <summary>
	/// A mail written to a player by name is in the receiver's inbox at its next login, unread
	/// until opened; the server keeps it read; the answer goes back to the writer as "Re.".
	/// </summary>
	[Fact]
	public void aMailReachesItsReceiverWhoReadsAndAnswersIt()
	{
		Play.online("reader");
		string reader = GlVar.islandInfor.name;
		string writer = player("writer");
		Play.tap("PanelMain/ButtonMail", 0.5f);
		Assert.True(Scene.click("PanelMail/tabRoot/tabRoot/2"));
		NPanelMail mail = NPanelMail.self();
		mail.InputReciver.text = reader;
		mail.InputTitle.text = "Orders";
		mail.InputContent01.text = "Meet at dawn";
		Assert.True(Scene.click("PanelMail/SendMail"));
		Assert.True(Play.until(() => Play.toasts().Contains(Play.loc("SendSuccess"))));
		Assert.Equal(string.Empty, mail.InputContent01.text);

		Play.login("reader");
		Assert.True(Play.until(() => GlVar.mails.Count == 1));
		Assert.True(DBUtl.haveUnreadMail());
		Play.tap("PanelMain/ButtonMail", 0.5f);
		Assert.True(Scene.click("PanelMail/tabRoot/tabRoot/1"));
		NCellMail cell = mail.mailGrid.GetComponentInChildren<NCellMail>();
		Assert.Equal("[66FA33]" + writer + "[-]@Orders", cell.lbTitle.text);
		Assert.Equal("Meet at dawn", cell.lbContent.text);
		cell.SendMessage("OnClick");
		Play.run(0.5f);
		Assert.False(DBUtl.haveUnreadMail());
		Assert.False(mail.UnReadMailFlag.activeSelf);
		Play.tap(cell, "Answer");
		Assert.Equal(writer, mail.InputReciver.text);
		Assert.Equal("Re.Orders", mail.InputTitle.text);

		Play.login("reader");
		Assert.True(Play.until(() => GlVar.mails.Count == 1));
		Assert.True(((NMail)GlVar.mails[0]).isRead);
	}

	/// <summary>
	/// A mail needs its receiver, title and text; the screen sends none without them.
	/// </summary>
	[Theory]
	[InlineData("", "Orders", "Meet", "PleaseSetToName")]
	[InlineData("someone", "Orders", "", "PleaseInput")]
	public void aMailWithoutItsReceiverOrTextIsNotSent(string to, string title, string text, string toast)
	{
		Play.online();
		Play.tap("PanelMain/ButtonMail", 0.5f);
		Assert.True(Scene.click("PanelMail/tabRoot/tabRoot/2"));
		NPanelMail mail = NPanelMail.self();
		mail.InputReciver.text = to;
		mail.InputTitle.text = title;
		mail.InputContent01.text = text;

		Play.tap("PanelMail/SendMail", 0.5f);

		Assert.Contains(Play.loc(toast), Play.toasts());
		Assert.DoesNotContain(Play.loc("SendSuccess"), Play.toasts());
	}

	static NCellRankMatch[] rankRows()
	{
		return NPanelRanking.self().grid.GetComponentsInChildren<NCellRankMatch>();
	}

	/// <summary>
	/// The ranking opens on this week's match: every player in a row by renown; the alliance tab
	/// has none to show while there are no alliances.
	/// </summary>
	[Fact]
	public void theRankingListsThePlayers()
	{
		Play.online("first");
		string first = GlVar.islandInfor.name;
		string second = player("second");

		Assert.True(Scene.click("PanelMain/Ranking"));
		Assert.True(Play.until(() => GlVar.ranks.Count == 2));

		Assert.IsType<NPanelRanking>(NPanelManager.topPanel);
		Assert.Equal(new[] { first, second }, Array.ConvertAll(rankRows(), r => r.data.pname));
		Assert.True(Scene.click("PanelRanking/tabRoot/tabRoot/3"));
		Assert.True(Play.until(() => Play.toasts().Contains(Play.loc("NoMoreContent"))));
		Assert.Empty(GlVar.allianceRanks);
	}

	/// <summary>
	/// The "more" button under the last row asks the tab's next page, which past the last player
	/// is empty.
	/// </summary>
	[Fact]
	public void theRankingsMoreButtonAsksTheNextPage()
	{
		Play.online();
		Assert.True(Scene.click("PanelMain/Ranking"));
		Assert.True(Play.until(() => GlVar.ranks.Count == 1));

		Assert.True(Scene.click("PanelRanking/grid/grid/00000/buttonNextPage"));
		Assert.Equal(0, Play.reply("onGetNRankUse"));
		Assert.True(Play.until(() => Play.toasts().Contains(Play.loc("NoMoreContent"))));
		Assert.Equal(2, NPanelRanking.curPage);
	}

	/// <summary>
	/// From a ranked player's row the player visits that island, read-only, and goes home again.
	/// </summary>
	[Fact]
	public void aVisitShowsTheOtherIslandAndGoesHome()
	{
		Play.online("host");
		string host = GlVar.islandInfor.name;
		string guest = player("guest");
		Assert.True(Scene.click("PanelMain/Ranking"));
		Assert.True(Play.until(() => GlVar.ranks.Count == 2));

		Array.Find(rankRows(), r => r.data.pname == host).SendMessage("OnClick");
		Play.run(0.2f);
		Assert.Equal(host, NPanelRankingProc.self().lbTitle.text);
		Assert.True(Scene.click("PanelRankingProc/Visit"));
		Assert.True(Play.until(() => NPanelMainVisit.self().isActive, 10));

		Assert.Equal(GameMode.visit, GlVar.gameMode);
		Assert.Equal(host, NPanelMainVisit.self().lbName.text);
		Assert.Equal(host, SIsland.self.data.name);
		Assert.True(Scene.click("PanelMainVisit/Gohome"));
		Assert.True(Play.until(() => NPanelMain._self.isActive, 10));
		Assert.Equal(GameMode.normal, GlVar.gameMode);
		Assert.Equal(guest, SIsland.self.data.name);
	}

	/// <summary>
	/// The island gets an alliance harbour, which a new island, at headquarters level 1, can't
	/// build yet: made on the server at once, the island loaded again.
	/// </summary>
	static void harbour()
	{
		Play.harbour();
		Play.run(0.5f);
		Play.login();
		Assert.NotNull(SIsland.self.alliance);
	}

	// A player with a harbour who founds an alliance; its id.
	static string founder(string name)
	{
		harbour();
		Net.createClan(1, name, "Free sailors", "g", 0, 0);
		Play.run(0.5f);
		return GlVar.getAlliance().id;
	}

	/// <summary>
	/// The alliance screen, as the harbour's action opens it (with the player's alliance fetched).
	/// </summary>
	static NPanelAlliance openAlliance()
	{
		Play.tap(SIsland.self.alliance);
		Play.action("Alliance");
		Assert.True(Play.until(() => NPanelAlliance.self().isActive && !NHotWheel.self.gameObject.activeInHierarchy));
		return NPanelAlliance.self();
	}

	static void allianceTab(string tab)
	{
		Play.tap("PanelAlliance/tabRoot/tabRoot/" + tab);
	}

	static T row<T>(Component list, Predicate<T> which) where T : Component
	{
		return Array.Find(list.GetComponentsInChildren<T>(), which);
	}

	/// <summary>
	/// Founding an alliance costs 100 000 gold; crystal makes up what the island lacks. The new
	/// alliance, under the flag picked of the 28, shows on the members tab with its founder as
	/// leader, and the server keeps it.
	/// </summary>
	[Fact]
	public void anAllianceIsFoundedWithCrystalMakingUpTheGold()
	{
		Play.online();
		harbour();
		long crystal = GlVar.userInfor.crystal;
		int gems = DBUtl.resToGems(100000 - (int)GlVar.islandInfor.gold);
		NPanelAlliance alliance = openAlliance();
		allianceTab("3");
		alliance.panelNew.InputName.text = "Corsairs";
		alliance.panelNew.InputDesc.text = "Free sailors";
		Play.tap(alliance.panelNew, "ButtonShowFlags");
		Assert.Equal(28, NPanelAllianceFlags.self().grid.GetComponentsInChildren<NCellAllianceFlag>().Length);
		Play.tap("PanelAllianceFlags/grid/grid/00006");
		Scene.back();
		Play.run(0.2f);
		Assert.Equal("iconAlliance_7", alliance.panelNew.SpriteFlag.spriteName);

		Play.tap(alliance.panelNew, "NewAlliance");
		Assert.IsType<NPanelCrystalExchange>(NPanelManager.topPanel);
		Assert.Equal(gems.ToString(), NPanelCrystalExchange.self().lbCrystal.text);
		Assert.True(Scene.click("PanelCrystalExchange/OK"));
		Assert.True(Play.until(() => !string.IsNullOrEmpty(GlVar.getAlliance().id)));

		Assert.Equal(0, GlVar.islandInfor.gold);
		Assert.Equal(crystal - gems, GlVar.userInfor.crystal);
		Assert.Equal("Corsairs", GlVar.getAlliance().name);
		Assert.True(alliance.panelMembers.gameObject.activeSelf);
		Assert.StartsWith("Corsairs", alliance.panelMembers.LabelName.text);
		Play.login();
		Assert.Equal("Corsairs", GlVar.getAlliance().name);
		Assert.Equal(7, GlVar.getAlliance().flag);
		Assert.Equal(0, GlVar.getAlliance().post);
		Assert.Equal(crystal - gems, GlVar.userInfor.crystal);
	}

	/// <summary>
	/// An alliance needs a name of up to ten (a wide letter counts two) and a description, and a
	/// player who left one waits a day; the screen founds none otherwise.
	/// </summary>
	[Theory]
	[InlineData("", "Free sailors", 48, "AllianceNameAlert")]
	[InlineData("海盗联盟海盗联", "Free sailors", 48, "AllianceNameAlert")]
	[InlineData("Corsairs", "", 48, "AllianceDescAlert")]
	[InlineData("Corsairs", "Free sailors", 23, "CannotJoinAlliance")]
	public void anAllianceTheScreenTurnsDownIsNotFounded(string name, string desc, int hoursSinceLeaving, string toast)
	{
		Play.online();
		harbour();
		GlVar.islandInfor.leaveAllianceTime = Utl.nowMS() - hoursSinceLeaving * 3600000L;
		NPanelAlliance alliance = openAlliance();
		allianceTab("3");
		alliance.panelNew.InputName.text = name;
		alliance.panelNew.InputDesc.text = desc;

		Play.tap(alliance.panelNew, "NewAlliance");
		Play.run(0.5f);

		Assert.Contains(Play.loc(toast), Play.toasts());
		Assert.IsType<NPanelAlliance>(NPanelManager.topPanel);
		Assert.True(string.IsNullOrEmpty(GlVar.getAlliance().id));
	}

	/// <summary>
	/// A player finds an alliance by part of its name and asks to join; the leader sees the
	/// request on the requests tab.
	/// </summary>
	[Fact]
	public void aPlayerFindsAnAllianceAndAsksToJoin()
	{
		Play.online("leader");
		founder("Corsairs");
		string joiner = player("joiner");
		harbour();
		NPanelAlliance alliance = openAlliance();
		allianceTab("2");
		alliance.panelSearch.InputName.text = "cors";

		Play.tap(alliance.panelSearch, "ButtonSearch");
		Assert.True(Play.until(() => row<NCellAlliance>(alliance.panelSearch, c => c.data.name == "Corsairs") != null));
		row<NCellAlliance>(alliance.panelSearch, c => c.data.name == "Corsairs").SendMessage("OnClick");
		Play.run(0.2f);
		Assert.IsType<NPanelAllianceProc>(NPanelManager.topPanel);
		Assert.True(NPanelAllianceProc.self().ButtonJoin.activeSelf);
		Assert.True(Scene.click("PanelAllianceProc/ButtonJoin"));
		Assert.True(Play.until(() => Play.toasts().Contains(Play.loc("error_-39"))));

		Play.login("leader");
		alliance = openAlliance();
		allianceTab("4");
		Assert.NotNull(row<NCellAllianceApply>(alliance.gridRequests, c => c.data.pname == joiner));
		Assert.False(alliance.LabelNoneRequest.gameObject.activeSelf);
	}

	/// <summary>
	/// The leader accepts a request, makes the new member an elder and later puts it out; the
	/// member's alliance follows on the server.
	/// </summary>
	[Fact]
	public void theLeaderAcceptsPromotesAndPutsOutAMember()
	{
		Play.online("leader");
		string ccid = founder("Corsairs");
		string joiner = player("joiner");
		harbour();
		Net.joinInClan(ccid);
		Play.run(0.5f);
		Play.login("leader");
		NPanelAlliance alliance = openAlliance();
		allianceTab("4");

		Play.tap(row<NCellAllianceApply>(alliance.gridRequests, c => c.data.pname == joiner), "Accept");
		Assert.True(Play.until(() => GlVar.getAlliance().members.Count == 2));
		Assert.Empty(GlVar.clanRequests);
		allianceTab("1");
		row<NCellAllianceMember>(alliance.panelMembers, c => c.data.pName == joiner).SendMessage("OnClick");
		Play.run(0.2f);
		NPanelAllianceProc proc = NPanelAllianceProc.self();
		Assert.True(proc.ButtonRemove.activeSelf && proc.ButtonSetPost.activeSelf);
		Assert.True(Scene.click("PanelAllianceProc/ButtonSetPost"));
		Assert.True(Play.until(() => Play.toasts().Contains(Play.loc("ProcSuccess"))));
		Assert.Equal(1, row<NCellAllianceMember>(alliance.panelMembers, c => c.data.pName == joiner).data.post);

		Play.login("joiner");
		alliance = openAlliance();
		Assert.Equal(ccid, GlVar.getAlliance().id);
		Assert.Equal(1, GlVar.getAlliance().post);
		Assert.Equal(Play.loc("ExitAlliance"), alliance.panelMembers.LabelAllianceProc.text);
		Assert.False(alliance.panelMembers.ButtonEditDesc.activeSelf);
		Play.login("leader");
		alliance = openAlliance();
		row<NCellAllianceMember>(alliance.panelMembers, c => c.data.pName == joiner).SendMessage("OnClick");
		Play.run(0.2f);
		Play.tap("PanelAllianceProc/ButtonRemove");
		Assert.Equal(Play.loc("RemoveAllianceMemComfire"), Play.alert());
		Play.answer(true);
		Assert.True(Play.until(() => GlVar.getAlliance().members.Count == 1));
		Play.login("joiner");
		Assert.True(string.IsNullOrEmpty(GlVar.getAlliance().id));
	}

	/// <summary>
	/// The leader rewrites the alliance's description from the members tab; the tab shows it when
	/// the editor closes, and the server keeps it.
	/// </summary>
	[Fact]
	public void theLeaderRewritesTheDescription()
	{
		Play.online();
		founder("Corsairs");
		NPanelAlliance alliance = openAlliance();

		Play.tap(alliance.panelMembers, "ButtonEditDesc");
		Assert.Equal("Free sailors", NPanelAllianceDescModify.self().InputDesc.text);
		NPanelAllianceDescModify.self().InputDesc.text = "Sail at dawn";
		Play.tap("PanelAllianceDescModify/Save");
		Assert.True(Play.until(() => alliance.panelMembers.LabelAllianceDesc.text == "Sail at dawn"));

		Play.login();
		Assert.Equal("Sail at dawn", GlVar.getAlliance().desc);
	}

	/// <summary>
	/// A member who leaves is out, the alliance goes on; the leader who leaves dissolves it, and
	/// a search no longer finds it. Either waits a day to join again.
	/// </summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void leavingTheAllianceEndsItOnlyForTheLeader(bool leader)
	{
		Play.online("leader");
		string ccid = founder("Corsairs");
		player("member");
		harbour();
		Net.joinInClan(ccid);
		Play.run(0.5f);
		Play.login("leader");
		Net.acceptAllianceJoinIn(ccid, GlVar.userInfor.uid + 1);
		Play.run(0.5f);
		string who = leader ? "leader" : "member";
		Play.login(who);
		NPanelAlliance alliance = openAlliance();
		Assert.Equal(ccid, GlVar.getAlliance().id);

		Play.tap(alliance.panelMembers, "ButtonAllianceProc");
		Assert.Equal(Play.loc(leader ? "DelAllianceComfire" : "ExitAllianceComfire"), Play.alert());
		Play.answer(true);
		Assert.True(Play.until(() => string.IsNullOrEmpty(GlVar.getAlliance().id)));

		Assert.True(alliance.panelMembers.LabelNoneAlliance.gameObject.activeSelf);
		allianceTab("2");
		alliance.panelSearch.InputName.text = "Corsairs";
		Play.tap(alliance.panelSearch, "ButtonSearch");
		Play.run(1);
		NCellAlliance found = row<NCellAlliance>(alliance.panelSearch, c => c.data.name == "Corsairs");
		Assert.Equal(leader, found == null);
		if (!leader)
		{
			Assert.Equal(1, found.data.currMembers);
			found.SendMessage("OnClick");
			Play.run(0.2f);
			Assert.True(Scene.click("PanelAllianceProc/ButtonJoin"));
			Assert.Contains(Play.loc("CannotJoinAlliance"), Play.toasts());
		}
	}

	/// <summary>
	/// A member gives the alliance gold once a day, an amount the screen offers (a hundredth of
	/// what its next level needs); crystal makes up a shortfall. The server adds it to the
	/// alliance, and the screen offers no second gift that day.
	/// </summary>
	[Fact]
	public void aMemberDonatesGoldOnceADay()
	{
		Play.online();
		founder("Corsairs");
		Play.login();
		NPanelAlliance alliance = openAlliance();
		long crystal = GlVar.userInfor.crystal;
		long gold = GlVar.islandInfor.gold;
		Play.tap(row<NCellAllianceMember>(alliance.panelMembers, c => c.data.pid == GlVar.userInfor.uid), "ButtonContribute");
		NPanelAllianceDonate donate = NPanelAllianceDonate.self();
		Assert.IsType<NPanelAllianceDonate>(NPanelManager.topPanel);
		int amount = (int)(GlVar.getAlliance().nextLevGold / 100);
		Assert.Equal(amount.ToString(), donate.checkBoxGold1.label.text);

		Play.tap(donate, "ButtonDonateGold");
		Assert.Contains(Play.loc("SelectDonateValue"), Play.toasts());
		Play.tap("PanelAllianceDonate/checkBoxGold1");
		Play.tap(donate, "ButtonDonateGold");
		Assert.IsType<NPanelCrystalExchange>(NPanelManager.topPanel);
		Assert.True(Scene.click("PanelCrystalExchange/OK"));
		Assert.True(Play.until(() => !donate.ButtonDonateGold.activeSelf));

		int gems = DBUtl.resToGems(amount - (int)gold);
		Assert.True(donate.LabelAlertDonateGold.activeSelf);
		Assert.Equal(0, GlVar.islandInfor.gold);
		Assert.Equal(crystal - gems, GlVar.userInfor.crystal);
		Play.login();
		Assert.Equal(amount, GlVar.getAlliance().curGold);
		Assert.Equal(crystal - gems, GlVar.userInfor.crystal);
	}

	/// <summary>
	/// After the guide the settings rename the player: the name screen shows the name there is,
	/// the new one is the island's once the server takes it, and stays.
	/// </summary>
	[Fact]
	public void thePlayerIsRenamedFromTheSettings()
	{
		Play.online();
		Play.tap("PanelMain/ButtonSetting");
		Play.tap("PanelSetting/Rename");
		Assert.Equal(Play.loc("RenameAlert"), Play.alert());
		Play.answer(true);
		Assert.IsType<NPanelSetName>(NPanelManager.topPanel);
		Assert.Equal(GlVar.islandInfor.name, NPanelSetName.self()._InputName.text);

		NPanelSetName.self()._InputName.text = " Blackbeard ";
		Assert.True(Scene.click("PanelSetName/ButtonOK"));
		Assert.True(Play.until(() => !(NPanelManager.topPanel is NPanelSetName)));

		Assert.Equal("Blackbeard", GlVar.islandInfor.name);
		Assert.Equal("Blackbeard", GlVar.userInfor.uname);
		Play.login();
		Assert.Equal("Blackbeard", GlVar.islandInfor.name);
	}

	/// <summary>
	/// A name must be there, of up to ten (a wide letter counts two) and lawful; the screen
	/// sends none otherwise.
	/// </summary>
	[Theory]
	[InlineData("   ", "PleaseInput")]
	[InlineData("Blackbeard1", "UNameLenTooLong")]
	[InlineData("bad word", "HaveUnlawful")]
	public void aNameTheScreenTurnsDownIsNotSent(string name, string toast)
	{
		Play.offline();
		string had = GlVar.islandInfor.name;
		Play.tap("PanelMain/ButtonSetting");
		Play.tap("PanelSetting/Rename");
		Play.answer(true);
		NPanelSetName.self()._InputName.text = name;

		Play.tap("PanelSetName/ButtonOK", 0.5f);

		Assert.Contains(Play.loc(toast), Play.toasts());
		Assert.IsType<NPanelSetName>(NPanelManager.topPanel);
		Assert.Equal(had, GlVar.islandInfor.name);
	}

	/// <summary>
	/// Taste mode keeps what needs the server behind its alert, whose first button leads to the
	/// login: chat, the ranking, achievements (mail: PanelsTests.theAlertsButtonsReachTheirCallbacks).
	/// </summary>
	[Theory]
	[InlineData("PanelMain/ChatMini")]
	[InlineData("PanelMain/Ranking")]
	[InlineData("PanelMain/ButtonAchievement")]
	public void tasteModeKeepsTheSocialScreensBehindItsAlert(string button)
	{
		Play.offline();

		Play.tap(button);

		Assert.IsType<NPanelMain>(NPanelManager.topPanel);
		Assert.Equal(Play.loc("NotWorkForTasteMode"), Play.alert());
		Play.answer(true);
		Assert.True(Play.until(() => NPanelManager.topPanel is NPanelLogin4FA));
		Assert.True(Cfg.self.isNetwork);
	}
}
