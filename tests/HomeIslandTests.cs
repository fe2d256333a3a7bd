/*
 * Tests of the home island driven through the Play helpers, which start a game offline or online,
 * tap units and buttons, run game time forward and read replies from the game server. Each test
 * sets up an island, acts through the panels, then checks GlVar.islandInfor, GlVar.userInfor,
 * building data and label text. Online tests also check that the server answered each request with
 * code 0. actions() and drag() read and work the selected building's controls. Dispose clears the
 * shared game state after every test, and the "Game" collection keeps these tests from running
 * side by side.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The home island: the main panel's numbers, a building selected and its actions, placing,
/// moving, upgrading and speeding up, walls, obstacles, decorations, traps, resources and builders.
/// </summary>
[Collection("Game")]
public class HomeIslandTests : IDisposable
{
	/// <summary>
	/// xUnit makes a new instance for each test and disposes it afterwards, so Play.clean runs
	/// after every test and the next one starts from a clean game.
	/// </summary>
	public void Dispose()
	{
		Play.clean();
	}

	/// <summary>
	/// The labels of the selected building's action buttons.
	/// </summary>
	static string actions()
	{
		// Only buttons active in the hierarchy are listed, each label followed by "|". The result
		// always ends in "|", as in "Upgrade|Info|", and is empty when no button shows. lbName
		// must line up with twps by index.
		NBuildingProc proc = NPanelMain._self.buildingProc;
		string shown = string.Empty;
		for (int i = 0; i < proc.twps.Count; i++)
		{
			shown += proc.twps[i].gameObject.activeInHierarchy ? proc.lbName[i].text + "|" : string.Empty;
		}
		return shown;
	}

	/// <summary>
	/// The selected unit pressed, dragged over the ground to a cell and let go, by the start's input.
	/// </summary>
	static void drag(SUnitScene unit, int gIndex)
	{
		Camera camera = Cfg.self.s_MainCamera.GetComponent<Camera>();
		Vector3 from = unit.transform.position, to = SIsland.self.gridRoot.grid.GetCellCenter(gIndex);
		// The start is flattened to y = 0 so the building's height does not shift it against the
		// ground cell. The viewport difference is scaled by the pixel size to give a screen
		// offset: 0.1 across a 1000-pixel-wide camera is 100 pixels.
		Vector3 d = camera.WorldToViewportPoint(to) - camera.WorldToViewportPoint(new Vector3(from.x, 0, from.z));
		Assert.True(Scene.press(unit.gameObject));
		Assert.True(Scene.drag(unit.gameObject, d.x * camera.pixelWidth, d.y * camera.pixelHeight));
		Assert.True(Scene.release(unit.gameObject));
	}

	[Fact]
	public void theMainPanelShowsTheIslandsStockCapsBuildersAndShield()
	{
		// An offline start gives 1000 gold with a cap of 1000, 2000 gems, both builders free and
		// no shield.
		Play.offline();
		NPanelMain main = NPanelMain._self;
		Assert.Equal("1000", main.LabelGold.text);
		Assert.Equal("Max:1000", main.LabelGoldMax.text);
		Assert.Equal("2000", main.LabelCrystal.text);
		Assert.Equal("2/2", main.lbBuilder.text);
		Assert.Equal(Utl.getLocString("None"), main.LabelShield.text);

		// The server's player info sets the flag; the panel takes it up on its next frame.
		GlVar.userInfor.crystal = 1500;
		// The shield ends an hour from now, in milliseconds, so the label stops reading "None".
		GlVar.userInfor.protectTime = Utl.nowMS() + 3600 * 1000;
		// Without this flag the labels keep their old values.
		NPanelMain.isRefreshPanel = true;
		Play.run(0.1f);

		Assert.Equal("1500", main.LabelCrystal.text);
		Assert.NotEqual(Utl.getLocString("None"), main.LabelShield.text);
	}

	[Fact]
	public void aTappedBuildingShowsItsNameAndActionsAndATapBesideItLetsGo()
	{
		Play.offline();
		NBuildingProc proc = NPanelMain._self.buildingProc;

		Play.tap(SIsland.self.headquarters);
		Assert.Same(SIsland.self.headquarters, GlVar.selectedBuilding);
		Assert.Equal("Headquarters (level 1)", proc.LabelSelectedBuilding.text);
		Assert.Equal("Upgrade|Info|", actions());

		// An obstacle: its name, and its removal with the price.
		Play.tap(Play.unit(DBGIDS.ObstructTree));
		Assert.Equal("Coconut Palm", proc.LabelSelectedBuilding.text);
		Assert.Equal("[99ff00]500[-]Gold\nRemove|", actions());

		// A tap on empty ground away from every building clears the selection and hides the action
		// bar.
		Play.tapAt(new Vector3(1, 0, 1));
		Assert.Null(GlVar.selectedBuilding);
		Assert.False(proc.gameObject.activeInHierarchy);
	}

	[Fact]
	public void aCannonBoughtInTheShopIsPaidForAndBuiltUp()
	{
		Play.offline();
		// The cannon costs 250 gold (1000 → 750). It starts at level 0 and takes a builder until
		// its build time runs out; 61 seconds is enough to reach level 1.
		SBuilding cannon = Play.buy("ButtonDefense", DBGIDS.Cannon);
		Assert.Equal(750, GlVar.islandInfor.gold);
		Assert.Equal(0, cannon.data.lev);
		Assert.Equal(BState.Upgrading, cannon.data.state);
		Assert.Equal("1/2", NPanelMain._self.lbBuilder.text);
		Play.run(61);
		Assert.Equal(1, cannon.data.lev);
	}

	[Fact]
	public void aGuestFinishesAJustPlacedCannonWithGemsAndTheServerAgrees()
	{
		Play.online();
		SBuilding cannon = Play.buy("ButtonDefense", DBGIDS.Cannon);
		long crystal = GlVar.userInfor.crystal;
		Play.action("Immediate", 0);
		// The server must accept the finish before the level and gem checks mean anything;
		// finishing the new cannon costs 1 gem.
		Assert.Equal(0, Play.reply(CallSeaWarServiceI.const_FinishBuild));
		Assert.Equal(1, cannon.data.lev);
		Assert.Equal(crystal - 1, GlVar.userInfor.crystal);
	}

	[Fact]
	public void aBuildingDraggedToFreeGroundStaysThereAndTheIslandIsSaved()
	{
		Play.offline();
		SBuilding hq = SIsland.self.headquarters;
		Play.tap(hq);
		// Adding numCols moves the target five rows on in the same column.
		int to = hq.data.gIndex + 5 * SIsland.self.gridRoot.numCols;

		drag(hq, to);
		// The tap beside the building lets it go. The check against DBUtl.getIsland shows that the
		// new cell was saved locally, not just moved on screen.
		Play.tapAt(new Vector3(1, 0, 1));

		Assert.Equal(to, hq.data.gIndex);
		Assert.Same(hq.data, SIsland.self.data.layoutOfDock[to]);
		Assert.Equal(DBGIDS.Headquarters, ((DBIslandGridCell)DBUtl.getIsland().layoutOfDock[to]).gid);
	}

	[Fact]
	public void aGuestsBuildingMovedIsThereAtTheNextLogin()
	{
		Play.online();
		SBuilding hq = SIsland.self.headquarters;
		Play.tap(hq);
		// Free cells beside it (the obstacles the server grew lie anywhere).
		int to = hq.data.gIndex + hq.size;
		while (!SIsland.self.isSizeInFreeCell(SIsland.self.gridRoot.getOwnGrids(to, hq.size), hq.attr, false))
		{
			to++;
		}

		drag(hq, to);
		Assert.Equal(0, Play.reply(CallSeaWarServiceI.const_MoveBuild));
		// Logging in again reloads the island from the server, so the position checked is the one
		// the server stored.
		Play.login();
		Assert.Equal(to, SIsland.self.headquarters.data.gIndex);
	}

	[Fact]
	public void anUpgradeIsPaidForAndTheBuildingGoesUpALevelWhenItsTimeIsOver()
	{
		Play.offline();
		SBuilding hq = SIsland.self.headquarters;
		// The user's lev field is the value that grows by the experience the upgrade gives.
		int exp = GlVar.userInfor.lev;
		Play.tap(hq);
		Play.action("Upgrade");
		Assert.IsType<NPanelBuildingInfor>(NPanelManager.topPanel);
		// The level 2 upgrade costs all 1000 gold.
		Play.tap("PanelBuildingInfor/buttonUpgrade");

		Assert.Equal(0, GlVar.islandInfor.gold);
		Assert.Equal(BState.Upgrading, hq.data.state);
		Assert.Equal("1/2", NPanelMain._self.lbBuilder.text);
		// Five minutes of build time plus 2 seconds to spare. sqrt(300) ≈ 17.3, so experience
		// rises by 17.
		Play.run(5 * 60 + 2);
		Assert.Equal(2, hq.data.lev);
		// Experience: the square root of the build seconds (5 minutes).
		Assert.Equal(exp + 17, GlVar.userInfor.lev);
		Assert.Equal("Max:1500", NPanelMain._self.LabelGoldMax.text);
		Assert.Equal("2/2", NPanelMain._self.lbBuilder.text);
	}

	// Taste mode keeps an upgrade that runs when the game is left: the next start shows it running,
	// and it ends.
	[Fact]
	public void tasteModeKeepsARunningUpgradeOnQuit()
	{
		Play.offline();
		// The save folder is kept so the restart below reads the same data.
		string saved = StandIn.persistentDataPath;
		Play.tap(SIsland.self.headquarters);
		Play.action("Upgrade");
		Play.tap("PanelBuildingInfor/buttonUpgrade");
		Play.run(20);
		StandIn.quit();

		// The restart on the same folder finds the upgrade still running, its 1000 gold still
		// spent and one builder busy. Twenty of the 300 seconds have already passed, so 302 more
		// seconds finish it.
		Play.fresh(false, saved: saved);
		Assert.True(Scene.start());
		SBuilding hq = SIsland.self.headquarters;
		Assert.Equal((BState.Upgrading, 0L, "1/2"), (hq.data.state, GlVar.islandInfor.gold, NPanelMain._self.lbBuilder.text));
		Play.run(5 * 60 + 2);
		Assert.Equal(2, hq.data.lev);
	}

	[Fact]
	public void aLevelTheHeadquartersDoesNotAllowYetOffersNoUpgrade()
	{
		// A cannon at level 2: level 3 needs the headquarters at level 2.
		Play.offline(island => Play.cell(island, 1, DBGIDS.Cannon, 1773, 2));
		Play.tap(Play.unit(DBGIDS.Cannon));
		// Only "Info|" shows: the Upgrade button is left out.
		Assert.Equal("Info|", actions());
	}

	[Fact]
	public void anUpgradeShortOfGoldIsPaidWithGemsForTheRest()
	{
		// With 400 gold the 1000-gold upgrade is 600 short, so the exchange panel asks
		// resToGems(600) gems for the rest.
		Play.offline(island => island.gold = 400);
		SBuilding hq = SIsland.self.headquarters;
		Play.tap(hq);
		Play.action("Upgrade");
		Play.tap("PanelBuildingInfor/buttonUpgrade");
		Assert.IsType<NPanelCrystalExchange>(NPanelManager.topPanel);
		Play.tap("PanelCrystalExchange/OK");

		Assert.Equal(0, GlVar.islandInfor.gold);
		Assert.Equal(2000 - DBUtl.resToGems(600), GlVar.userInfor.crystal);
		Assert.Equal(BState.Upgrading, hq.data.state);
		Assert.True(Play.onTop<NPanelMain>());
	}

	[Fact]
	public void finishingNowWithTooFewGemsOpensTheGemShop()
	{
		Play.offline();
		Play.buy("ButtonDefense", DBGIDS.Cannon);
		// With no gems, finish-now opens the gem shop instead and the cannon stays at level 0.
		GlVar.userInfor.crystal = 0;
		Play.action("Immediate");
		Assert.IsType<NPanelShop2>(NPanelManager.topPanel);
		Assert.Equal(0, Play.unit(DBGIDS.Cannon).data.lev);
	}

	[Fact]
	public void anEventSetsThePriceOfFinishingANewBuildingNow()
	{
		Play.offline();
		Play.buy("ButtonDefense", DBGIDS.Cannon);
		GlVar.FAEventCfg = new Hashtable() { { "isActive", true }, { "buildingBoosting", 7 } };
		// refreshBuildingPoc rebuilds the buttons so the event's price shows first. Finishing then
		// costs exactly those 7 gems.
		NPanelMain._self.refreshBuildingPoc();
		Assert.StartsWith("[99ff00]7[-]", actions());
		Play.action("Immediate");
		Assert.Equal(2000 - 7, GlVar.userInfor.crystal);
		Assert.Equal(1, Play.unit(DBGIDS.Cannon).data.lev);
	}

	[Fact]
	public void wallsGoUpInARowAndTheRowIsUpgradedAtOnce()
	{
		// Walls come with the headquarters at level 2; a gold storage holds the gold to raise them.
		Play.offline(island =>
		{
			((DBIslandGridCell)island.layoutOfDock[1953]).lev = 2;
			Play.cell(island, 1, DBGIDS.GoldStorage, 1773);
			island.gold = 3000;
		});
		SBuilding first = Play.buy("ButtonDefense", DBGIDS.Wall);
		// The next wall is proposed beside it (here on the beach, so the player moves it).
		SBuilding second = (SBuilding)NAffirm.self.data;
		Assert.NotSame(first, second);
		drag(second, first.data.gIndex + 1);
		Play.tap("Affirm(Clone)/OK");
		Play.tap("Affirm(Clone)/Cancel", 1.5f);
		// The two walls cost 400 of the 3000 gold, 200 each. The second proposal is confirmed and
		// the third one cancelled.
		Assert.Equal(2600, GlVar.islandInfor.gold);
		Assert.Equal(1, first.data.lev);
		Assert.Equal(1, second.data.lev);

		Play.tap(first);
		Play.action("SelectRowWalls");
		Assert.True(first.toWall().isSelectGroup);
		// Selecting the row groups both walls under SSelectedWalls.
		Assert.Equal(2, SSelectedWalls.self.transform.childCount);
		Play.action("UpSelectedWalls");
		Assert.Equal("Upgrade the walls for 2000 gold?", Play.alert());
		Play.tap("panelAlert/Ok", 1.5f);

		// 2600 − 2000 = 600, and both walls reach level 2.
		Assert.Equal(600, GlVar.islandInfor.gold);
		Assert.Equal(2, first.data.lev);
		Assert.Equal(2, second.data.lev);
	}

	[Fact]
	public void aTreeIsPaidForAndClearedByABuilderInItsTime()
	{
		Play.offline();
		SBuilding tree = Play.unit(DBGIDS.ObstructTree);
		int place = tree.data.gIndex;
		Play.tap(tree);
		// Removal costs 500 gold and takes a builder. After 61 seconds the tree is gone, its cell
		// is free and the builder is back.
		Play.action("Remove");
		Assert.Equal(500, GlVar.islandInfor.gold);
		Assert.Equal("1/2", NPanelMain._self.lbBuilder.text);

		Play.run(61);
		Assert.False(SIsland.self.obstructs.Contains(tree));
		Assert.True(((DBIslandGridCell)GlVar.islandInfor.layoutOfDock[place]).isFree);
		Assert.Equal("2/2", NPanelMain._self.lbBuilder.text);
	}

	[Fact]
	public void aGuestsGrownObstacleIsClearedOnTheServer()
	{
		Play.online();
		SBuilding obstacle = null;
		foreach (SBuilding o in SIsland.self.obstructs)
		{
			// The obstacle with the lowest bid is chosen, so the pick does not depend on the order
			// of the list.
			obstacle = obstacle == null || o.data.bid < obstacle.data.bid ? o : obstacle;
		}
		Play.tap(obstacle);
		Play.action("Remove", 0);
		Assert.Equal(0, Play.reply(CallSeaWarServiceI.const_RemoveObst));
	}

	[Theory]
	[InlineData(0, 3)]
	[InlineData(30, 5)]
	[InlineData(1000, 10)]
	public void obstaclesGrowBackOneEvery12HoursUpTo10(int hoursAgo, int obstacles)
	{
		// An island left with 3 obstacles that many hours ago.
		Play.offline(island =>
		{
			int kept = 0;
			// The Values are copied first, so cells can be removed from layoutOfDock while
			// looping. The first three obstacles met are kept and every later one is removed.
			foreach (DBIslandGridCell c in new ArrayList(island.layoutOfDock.Values))
			{
				if (c.type == SType.TObstruct && ++kept > 3)
				{
					island.layoutOfDock.Remove(c.gIndex);
				}
			}
			island.lastProcObsTime = Utl.nowMS() - hoursAgo * 3600000L;
		});
		// 0 hours leaves 3. 30 hours holds two 12-hour periods, giving 3 + 2 = 5. 1000 hours would
		// add 83, but the count stops at 10.
		Assert.Equal(obstacles, SIsland.self.obstructs.Count);
	}

	[Fact]
	public void aDecorationIsSoldBackForATenthOfItsPrice()
	{
		Play.offline();
		SBuilding flag = Play.buy("ButtonDecoration", DBGIDS.Flag1);
		Play.run(1.5f);
		Assert.Equal(0, GlVar.islandInfor.gold);
		Play.tap(flag);
		Play.action("Sail");
		Play.tap("panelAlert/Ok");

		// The flag took all 1000 gold, and selling it back pays a tenth, 100. The flag is hidden
		// and the selection cleared.
		Assert.Equal(100, GlVar.islandInfor.gold);
		Assert.False(flag.gameObject.activeInHierarchy);
		Assert.Null(GlVar.selectedBuilding);
	}

	[Fact]
	public void aSpentTrapIsRepairedForAHundredthOfItsPrice()
	{
		Play.offline(island => Play.cell(island, 1, DBGIDS.Landmine, 1773, 1, BState.Destroied));
		STrap mine = (STrap)Play.unit(DBGIDS.Landmine);
		Play.tap(mine);
		// The spent mine's repair shows a price of 4 gold; repairing takes it (1000 → 996) and
		// sets the mine Idle.
		Assert.Contains("[99ff00]4[-]Gold", actions());
		Play.action("Repair");

		Assert.Equal(BState.Idle, mine.data.state);
		Assert.Equal(996, GlVar.islandInfor.gold);
	}

	[Theory]
	[InlineData(500, 700)]
	[InlineData(900, 1000)]
	[InlineData(1000, 1000)]
	public void aMinesGoldIsCollectedIntoTheStoragesAsFarAsTheyHoldIt(int stock, int collected)
	{
		// A gold mine that began an hour ago has made 200; the headquarters holds 1000.
		Play.offline(island =>
		{
			Play.mine(island, 1773);
			island.gold = stock;
		});
		SBuildingRes mine = (SBuildingRes)Play.unit(DBGIDS.GoldMine);
		// The collect button shows only while the mine has something to hand in.
		Assert.True(mine.resCollectPoc.gameObject.activeInHierarchy);

		mine.resCollectPoc.gameObject.SendMessage("OnClick");
		Play.run(0.2f);

		// 500 + 200 = 700. 900 + 200 = 1100 is cut to the 1000 cap. At 1000 the stock stays 1000.
		Assert.Equal(collected, GlVar.islandInfor.gold);
		Assert.Equal(collected.ToString(), NPanelMain._self.LabelGold.text);
	}

	/// <summary>
	/// A collect that fills the storages starts the mine over, as the server does: what it had
	/// made is not paid a second time once gold is spent.
	/// </summary>
	[Fact]
	public void aMineThatFillsTheStoragesStartsOver()
	{
		Play.offline(island =>
		{
			Play.mine(island, 1773);
			island.gold = 900;
		});
		SBuildingRes mine = (SBuildingRes)Play.unit(DBGIDS.GoldMine);
		// 900 + 200 fills the cap at 1000.
		mine.resCollectPoc.gameObject.SendMessage("OnClick");
		Play.run(0.2f);
		// Spending 500 gold brings the stock to 500. The second collect must add nothing, because
		// the mine started over on the first collect.
		SIsland.self.headquarters.storageRes(-500, 0);

		mine.resCollectPoc.gameObject.SendMessage("OnClick");
		Play.run(0.2f);
		Assert.Equal(500, GlVar.islandInfor.gold);
	}

	[Fact]
	public void eachTimedJobTakesABuilderAndTheShopWaitsForAFreeOne()
	{
		Play.offline();
		Play.buy("ButtonDefense", DBGIDS.Cannon);
		Play.buy("ButtonBuilding", DBGIDS.GoldMine);
		// The cannon and the gold mine each hold a builder, so none is free.
		Assert.Equal("0/2", NPanelMain._self.lbBuilder.text);

		Play.tap("PanelMain/ButtonDefense");
		NCellGoods goods = Array.Find(NPanelShop.self().gridBuy.GetComponentsInChildren<NCellGoods>(), g => g.data.GID == DBGIDS.Cannon);
		Assert.Contains(Utl.getLocString("BuilderQueueFull"), goods.LabelRequirement.text);
		// Tapping the cannon again leaves the shop open, and only the first cannon exists.
		Play.tap("gridBuy/" + goods.name);
		Assert.IsType<NPanelShop>(NPanelManager.topPanel);
		Assert.Single(SIsland.self.defenses);
	}

	[Fact]
	public void withNoNetworkNoEventOrNewFanPageApplies()
	{
		// The main panel has asked the web for the event, fan page and activity; no answer came.
		Play.offline();
		Assert.Empty(GlVar.FAEventCfg);
		// With no reply, FAEventCfg stays empty and the activity marker stays hidden.
		Assert.False(NPanelMain._self.activityState.activeSelf);
	}

	[Theory]
	[InlineData("{\"isActive\":true,\"channel\":\"nd91and\",\"buildingBoosting\":3}", 3)]
	[InlineData("{\"isActive\":true,\"channel\":\"nd91and\",\"onlyTestUser\":\"船长的码头,x\",\"buildingBoosting\":3}", 3)]
	[InlineData("{\"isActive\":true,\"channel\":\"appstore\",\"buildingBoosting\":3}", 0)]
	[InlineData("{\"isActive\":true,\"channel\":\"nd91and\",\"onlyTestUser\":\"x\",\"buildingBoosting\":3}", 0)]
	public void anEventAppliesOnItsChannelAndToItsTestIslandsOnly(string cfg, int boosting)
	{
		Play.offline();
		string file = Path.Combine(StandIn.persistentDataPath, "eventCL.cfg");
		File.WriteAllText(file, cfg);
		// Reflection reaches getEventCfg because it is not public.
		MethodInfo get = typeof(NPanelMain).GetMethod("getEventCfg", BindingFlags.Instance | BindingFlags.NonPublic);
		NPanelMain._self.StartCoroutine((IEnumerator)get.Invoke(NPanelMain._self, new object[] { "file://" + file }));
		Play.run(0.1f);
		// The nd91and channel gives 3, and so does a test list that includes 船长的码头. The appstore
		// channel gives 0, and so does a list holding only x.
		Assert.Equal(boosting, MapEx.getInt(GlVar.FAEventCfg, "buildingBoosting"));
	}
}
