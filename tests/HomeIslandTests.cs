using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Server;
using UnityEngine;
using Xunit;

/// <summary>
/// The home island as a player works it: the host's scene and start, taps on the island and the
/// main panel's buttons as NGUI delivers them, the result read from the island, the player's
/// records and the panels.
/// </summary>
static class Home
{
	/// <summary>
	/// The offline start of a returning taste-mode player who is past the guide; change adds to
	/// the starter island (StreamingAssets/npc/0.npc) before the game saves it as the player's.
	/// </summary>
	public static void offline(Action<DBIsland> change = null)
	{
		StandIn.persistentDataPath = Path.Combine(Path.GetTempPath(), "home-" + Guid.NewGuid().ToString("N"));
		Scene.build(false);
		DBUser user = DBUser.instance(1, 1);
		user.guid_step = NPanelGuidMask.lastNewGuidSteps;
		if (change != null)
		{
			DBIsland island = DBIsland.parse((Hashtable)BIO2.B2InputStream.readObject(new MemoryStream(File.ReadAllBytes(Application.streamingAssetsPath + "/npc/0.npc"))));
			change(island);
			GlVar.islandInfor = island;
			DBUtl.saveIsland(island);
			user.maxBuidId = 100;
		}
		DBUtl.saveUser(user);
		Assert.True(Scene.start());
	}

	/// <summary>
	/// A built cell of the starter island: bid, kind, level and place.
	/// </summary>
	public static DBIslandGridCell cell(int bid, int gid, int lev, int gIndex, int state = 1)
	{
		DBIslandGridCell c = new DBIslandGridCell();
		c.bid = bid;
		c.gid = gid;
		c.lev = lev;
		c.gIndex = gIndex;
		c.state = state;
		c.type = DBCFBuilding.getbyGIDAndLev(gid, 1).Type;
		c.isFree = false;
		return c;
	}

	/// <summary>
	/// A guest's first login against the game server stand-in (the caller starts it on a free
	/// port and stops it), the day's award taken.
	/// </summary>
	public static void online(GameServer server)
	{
		StandIn.persistentDataPath = Path.Combine(Path.GetTempPath(), "home-" + Guid.NewGuid().ToString("N"));
		Scene.build(true, "127.0.0.1", server.port);
		Scene.start();
		Assert.True(Scene.click("PanelLogin4FA/ButtonLogin"));
		for (int i = 0; i < 100 && !Scene.click("PanelLoginAward/ButtonProc"); i++)
		{
			Scene.run(0.1f);
		}
		Scene.run(0.2f);
		Assert.IsType<NPanelMain>(NPanelManager.topPanel);
	}

	public static void stop(GameServer server)
	{
		Net.close();
		server.stop();
	}

	/// <summary>
	/// Pumps the server's replies as Main does until the one named comes to the panels; its status.
	/// </summary>
	public static int reply(string name)
	{
		Stopwatch waited = Stopwatch.StartNew();
		while (waited.ElapsedMilliseconds < 10000)
		{
			Net.update();
			foreach (NAbsPanel.OnNetWorkData data in NAbsPanel.networkQueue.ToArray())
			{
				if (data.interfaceName == name)
				{
					return data.succ;
				}
			}
			Thread.Sleep(5);
		}
		throw new TimeoutException("no " + name);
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
	/// A tap on the island where the unit stands: NGUI gives it to the unit's collider, or, while
	/// the island has turned that off (another unit is selected), to the background under it.
	/// </summary>
	public static void tap(SUnitScene unit)
	{
		if (unit.boxCollider.enabled)
		{
			MyMainCamera.lastHit = new RaycastHit() { point = unit.transform.position };
			unit.gameObject.SendMessage("OnClick");
			Scene.run(0.2f);
			return;
		}
		tap(unit.transform.position);
	}

	public static void tap(Vector3 point)
	{
		MyMainCamera.lastHit = new RaycastHit() { point = point };
		Assert.True(Scene.click("Island/BackGround"));
		Scene.run(0.2f);
	}

	/// <summary>
	/// The selected unit pressed, dragged over the ground to a cell and let go, as NGUI sends it.
	/// </summary>
	public static void drag(SUnitScene unit, int gIndex)
	{
		SGrid grid = SIsland.self.gridRoot;
		unit.gameObject.SendMessage("OnPress", true);
		MyMainCamera.lastHit = new RaycastHit() { point = unit.size % 2 == 0 ? grid.grid.GetCellPosition(gIndex) : grid.grid.GetCellCenter(gIndex) };
		unit.gameObject.SendMessage("OnDrag", Vector2.one);
		unit.gameObject.SendMessage("OnPress", false);
	}

	/// <summary>
	/// A tap on the selected building's action button whose label has that text (a language key).
	/// </summary>
	public static void action(string key)
	{
		NBuildingProc proc = NPanelMain._self.buildingProc;
		int i = proc.twps.FindIndex(tw => tw.gameObject.activeInHierarchy && proc.lbName[proc.twps.IndexOf(tw)].text.Contains(Utl.getLocString(key)));
		Assert.True(i >= 0, "no action " + key);
		Assert.True(Scene.click("twps" + i + "/" + i));
	}

	/// <summary>
	/// The top panel closed, as its close button (or the back key) does.
	/// </summary>
	public static void close()
	{
		NPanelManager.hideTopPanel();
		Scene.run(0.2f);
	}

	/// <summary>
	/// The labels of the selected building's action buttons.
	/// </summary>
	public static string actions()
	{
		NBuildingProc proc = NPanelMain._self.buildingProc;
		string shown = string.Empty;
		for (int i = 0; i < proc.twps.Count; i++)
		{
			shown += proc.twps[i].gameObject.activeInHierarchy ? proc.lbName[i].text + "|" : string.Empty;
		}
		return shown;
	}

	/// <summary>
	/// Buys goods gid from the main panel's shop button (ButtonBuilding, ButtonDefense, ButtonTrap,
	/// ButtonDecoration) and places it where the island proposes.
	/// </summary>
	public static SBuilding build(string shopButton, int gid)
	{
		Assert.True(Scene.click("PanelMain/" + shopButton));
		Scene.run(0.2f);
		NCellGoods goods = Array.Find(NPanelShop.self().gridBuy.GetComponentsInChildren<NCellGoods>(), g => g.data.GID == gid);
		Assert.True(Scene.click("gridBuy/" + goods.name));
		Scene.run(0.2f);
		SBuilding placed = (SBuilding)NAffirm.self.data;
		Assert.True(Scene.click("Affirm(Clone)/OK"));
		Scene.run(0.2f);
		return placed;
	}
}

/// <summary>
/// Jobs B.2 8-20 of the home island: the main panel's numbers, a building selected and its
/// actions, placing, moving, upgrading and speeding up, walls, obstacles, decorations, traps,
/// resources and builders.
/// </summary>
[Collection("Game")]
public class HomeIslandTests
{
	[Fact]
	public void theMainPanelShowsTheIslandsStockCapsBuildersAndShield()
	{
		Home.offline();
		NPanelMain main = NPanelMain._self;
		Assert.Equal("1000", main.LabelGold.text);
		Assert.Equal("Max:1000", main.LabelGoldMax.text);
		Assert.Equal("2000", main.LabelCrystal.text);
		Assert.Equal("2/2", main.lbBuilder.text);
		Assert.Equal(Utl.getLocString("None"), main.LabelShield.text);

		// The server's player info sets the flag; the panel takes it up on its next frame.
		GlVar.userInfor.crystal = 1500;
		GlVar.userInfor.protectTime = Utl.nowMS() + 3600 * 1000;
		NPanelMain.isRefreshPanel = true;
		Scene.run(0.1f);

		Assert.Equal("1500", main.LabelCrystal.text);
		Assert.NotEqual(Utl.getLocString("None"), main.LabelShield.text);
	}

	[Fact]
	public void aTappedBuildingShowsItsNameAndActionsAndATapBesideItLetsGo()
	{
		Home.offline();
		NBuildingProc proc = NPanelMain._self.buildingProc;

		Home.tap(SIsland.self.headquarters);
		Assert.Same(SIsland.self.headquarters, GlVar.selectedBuilding);
		Assert.Equal("Headquarters (level 1)", proc.LabelSelectedBuilding.text);
		Assert.Equal("Upgrade|Info|", Home.actions());

		// An obstacle: its name, and its removal with the price.
		Home.tap(Home.unit(DBGIDS.ObstructTree));
		Assert.Equal("Coconut Palm", proc.LabelSelectedBuilding.text);
		Assert.Equal("[99ff00]500[-]Gold\nRemove|", Home.actions());

		Home.tap(new Vector3(1, 0, 1));
		Assert.Null(GlVar.selectedBuilding);
		Assert.False(proc.gameObject.activeInHierarchy);
	}

	[Fact]
	public void aCannonBoughtInTheShopIsPaidForAndBuiltUp()
	{
		Home.offline();
		SBuilding cannon = Home.build("ButtonDefense", DBGIDS.Cannon);
		Assert.Equal(750, GlVar.islandInfor.gold);
		Assert.Equal(0, cannon.data.lev);
		Assert.Equal(BState.Upgrading, cannon.data.state);
		Assert.Equal("1/2", NPanelMain._self.lbBuilder.text);
		Scene.run(61);
		Assert.Equal(1, cannon.data.lev);
	}

	[Fact]
	public void aGuestFinishesAJustPlacedCannonWithGemsAndTheServerAgrees()
	{
		GameServer server = GameServer.start(0);
		try
		{
			Home.online(server);
			SBuilding cannon = Home.build("ButtonDefense", DBGIDS.Cannon);
			long crystal = GlVar.userInfor.crystal;
			Home.action("Immediate");
			Assert.Equal(0, Home.reply(CallSeaWarServiceI.const_FinishBuild));
			Assert.Equal(1, cannon.data.lev);
			Assert.Equal(crystal - 1, GlVar.userInfor.crystal);
		}
		finally
		{
			Home.stop(server);
		}
	}

	[Fact]
	public void aBuildingDraggedToFreeGroundStaysThereAndTheIslandIsSaved()
	{
		Home.offline();
		SBuilding hq = SIsland.self.headquarters;
		Home.tap(hq);
		int to = hq.data.gIndex + 5 * SIsland.self.gridRoot.numCols;

		Home.drag(hq, to);
		Home.tap(new Vector3(1, 0, 1));

		Assert.Equal(to, hq.data.gIndex);
		Assert.Same(hq.data, SIsland.self.data.layoutOfDock[to]);
		Assert.Equal(DBGIDS.Headquarters, ((DBIslandGridCell)DBUtl.getIsland().layoutOfDock[to]).gid);
	}

	[Fact]
	public void anUpgradeIsPaidForAndTheBuildingGoesUpALevelWhenItsTimeIsOver()
	{
		Home.offline();
		SBuilding hq = SIsland.self.headquarters;
		int exp = GlVar.userInfor.lev;
		Home.tap(hq);
		Home.action("Upgrade");
		Scene.run(0.2f);
		Assert.IsType<NPanelBuildingInfor>(NPanelManager.topPanel);
		Assert.True(Scene.click("PanelBuildingInfor/ButtonUpgrade"));
		Scene.run(0.2f);

		Assert.Equal(0, GlVar.islandInfor.gold);
		Assert.Equal(BState.Upgrading, hq.data.state);
		Assert.Equal("1/2", NPanelMain._self.lbBuilder.text);
		Scene.run(5 * 60 + 2);
		Assert.Equal(2, hq.data.lev);
		// Experience: the square root of the build seconds (5 minutes).
		Assert.Equal(exp + 17, GlVar.userInfor.lev);
		Assert.Equal("Max:1500", NPanelMain._self.LabelGoldMax.text);
		Assert.Equal("2/2", NPanelMain._self.lbBuilder.text);
	}

	[Fact]
	public void aLevelTheHeadquartersDoesNotAllowYetOffersNoUpgrade()
	{
		// A cannon at level 2: level 3 needs the headquarters at level 2.
		Home.offline(island => island.layoutOfDock[1773] = Home.cell(1, DBGIDS.Cannon, 2, 1773));
		Home.tap(Home.unit(DBGIDS.Cannon));
		Assert.Equal("Info|", Home.actions());
	}

	[Fact]
	public void anUpgradeShortOfGoldIsPaidWithGemsForTheRest()
	{
		Home.offline(island => island.gold = 400);
		SBuilding hq = SIsland.self.headquarters;
		Home.tap(hq);
		Home.action("Upgrade");
		Scene.run(0.2f);
		Assert.True(Scene.click("PanelBuildingInfor/ButtonUpgrade"));
		Scene.run(0.2f);
		Assert.IsType<NPanelCrystalExchange>(NPanelManager.topPanel);
		Assert.True(Scene.click("PanelCrystalExchange/OK"));
		Scene.run(0.2f);

		Assert.Equal(0, GlVar.islandInfor.gold);
		Assert.Equal(2000 - DBUtl.resToGems(600), GlVar.userInfor.crystal);
		Assert.Equal(BState.Upgrading, hq.data.state);
	}

	[Fact]
	public void finishingNowWithTooFewGemsOpensTheGemShop()
	{
		Home.offline();
		Home.build("ButtonDefense", DBGIDS.Cannon);
		GlVar.userInfor.crystal = 0;
		Home.action("Immediate");
		Scene.run(0.2f);
		Assert.IsType<NPanelShop2>(NPanelManager.topPanel);
		Assert.Equal(0, Home.unit(DBGIDS.Cannon).data.lev);
	}

	[Fact]
	public void anEventSetsThePriceOfFinishingANewBuildingNow()
	{
		Home.offline();
		Home.build("ButtonDefense", DBGIDS.Cannon);
		GlVar.FAEventCfg = new Hashtable() { { "isActive", true }, { "buildingBoosting", 7 } };
		NPanelMain._self.refreshBuildingPoc();
		Assert.StartsWith("[99ff00]7[-]", Home.actions());
		Home.action("Immediate");
		Assert.Equal(2000 - 7, GlVar.userInfor.crystal);
		Assert.Equal(1, Home.unit(DBGIDS.Cannon).data.lev);
	}

	[Fact]
	public void wallsGoUpInARowAndTheRowIsUpgradedAtOnce()
	{
		// Walls come with the headquarters at level 2; a gold storage holds the gold to raise them.
		Home.offline(island =>
		{
			((DBIslandGridCell)island.layoutOfDock[1953]).lev = 2;
			island.layoutOfDock[1773] = Home.cell(1, DBGIDS.GoldStorage, 1, 1773);
			island.gold = 3000;
		});
		SBuilding first = Home.build("ButtonDefense", DBGIDS.Wall);
		// The next wall is proposed beside it (here on the beach, so the player moves it).
		SBuilding second = (SBuilding)NAffirm.self.data;
		Assert.NotSame(first, second);
		Home.drag(second, first.data.gIndex + 1);
		Assert.True(Scene.click("Affirm(Clone)/OK"));
		Scene.run(0.2f);
		Assert.True(Scene.click("Affirm(Clone)/Cancel"));
		Scene.run(1.5f);
		Assert.Equal(2600, GlVar.islandInfor.gold);
		Assert.Equal(1, first.data.lev);
		Assert.Equal(1, second.data.lev);

		Home.tap(first);
		Home.action("SelectRowWalls");
		Assert.True(first.toWall().isSelectGroup);
		Assert.Equal(2, SSelectedWalls.self.transform.childCount);
		Home.action("UpSelectedWalls");
		Scene.run(0.2f);
		Assert.True(Scene.click("panelAlert/Ok"));
		Scene.run(1.5f);

		Assert.Equal(600, GlVar.islandInfor.gold);
		Assert.Equal(2, first.data.lev);
		Assert.Equal(2, second.data.lev);
	}

	[Fact]
	public void aTreeIsPaidForAndClearedByABuilderInItsTime()
	{
		Home.offline();
		SBuilding tree = Home.unit(DBGIDS.ObstructTree);
		int place = tree.data.gIndex;
		Home.tap(tree);
		Home.action("Remove");
		Scene.run(0.2f);
		Assert.Equal(500, GlVar.islandInfor.gold);
		Assert.Equal("1/2", NPanelMain._self.lbBuilder.text);

		Scene.run(61);
		Assert.False(SIsland.self.obstructs.Contains(tree));
		Assert.True(((DBIslandGridCell)GlVar.islandInfor.layoutOfDock[place]).isFree);
	}

	[Fact]
	public void aGuestsGrownObstacleIsClearedOnTheServer()
	{
		GameServer server = GameServer.start(0);
		try
		{
			Home.online(server);
			SBuilding obstacle = null;
			foreach (SBuilding o in SIsland.self.obstructs)
			{
				obstacle = obstacle == null || o.data.bid < obstacle.data.bid ? o : obstacle;
			}
			Home.tap(obstacle);
			Home.action("Remove");
			Assert.Equal(0, Home.reply(CallSeaWarServiceI.const_RemoveObst));
		}
		finally
		{
			Home.stop(server);
		}
	}

	[Theory]
	[InlineData(0, 3)]
	[InlineData(30, 5)]
	[InlineData(1000, 10)]
	public void obstaclesGrowBackOneEvery12HoursUpTo10(int hoursAgo, int obstacles)
	{
		// An island left with 3 obstacles that many hours ago.
		Home.offline(island =>
		{
			int kept = 0;
			foreach (DBIslandGridCell c in new ArrayList(island.layoutOfDock.Values))
			{
				if (c.type == SType.TObstruct && ++kept > 3)
				{
					island.layoutOfDock.Remove(c.gIndex);
				}
			}
			island.lastProcObsTime = Utl.nowMS() - hoursAgo * 3600000L;
		});
		Assert.Equal(obstacles, SIsland.self.obstructs.Count);
	}

	[Fact]
	public void aDecorationIsSoldBackForATenthOfItsPrice()
	{
		Home.offline();
		SBuilding flag = Home.build("ButtonDecoration", DBGIDS.Flag1);
		Scene.run(1.5f);
		Assert.Equal(0, GlVar.islandInfor.gold);
		Home.tap(flag);
		Home.action("Sail");
		Scene.run(0.2f);
		Assert.True(Scene.click("panelAlert/Ok"));
		Scene.run(0.2f);

		Assert.Equal(100, GlVar.islandInfor.gold);
		Assert.False(flag.gameObject.activeInHierarchy);
		Assert.Null(GlVar.selectedBuilding);
	}

	[Fact]
	public void aSpentTrapIsRepairedForAHundredthOfItsPrice()
	{
		Home.offline(island => island.layoutOfDock[1773] = Home.cell(1, DBGIDS.Landmine, 1, 1773, BState.Destroied));
		STrap mine = (STrap)Home.unit(DBGIDS.Landmine);
		Home.tap(mine);
		Assert.Contains("[99ff00]4[-]Gold", Home.actions());
		Home.action("Repair");
		Scene.run(0.2f);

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
		Home.offline(island =>
		{
			DBIslandGridCell mine = Home.cell(1, DBGIDS.GoldMine, 1, 1773);
			mine.buildingFeatures = new DBBuildingFeatureRes() { beginTime = Utl.nowMS() - 3600 * 1000 };
			island.layoutOfDock[1773] = mine;
			island.gold = stock;
		});
		SBuildingRes mine = (SBuildingRes)Home.unit(DBGIDS.GoldMine);
		Assert.True(mine.resCollectPoc.gameObject.activeInHierarchy);

		mine.resCollectPoc.gameObject.SendMessage("OnClick");
		Scene.run(0.2f);

		Assert.Equal(collected, GlVar.islandInfor.gold);
		Assert.Equal(collected.ToString(), NPanelMain._self.LabelGold.text);
	}

	[Fact]
	public void eachTimedJobTakesABuilderAndTheShopWaitsForAFreeOne()
	{
		Home.offline();
		Home.build("ButtonDefense", DBGIDS.Cannon);
		Home.build("ButtonBuilding", DBGIDS.GoldMine);
		Assert.Equal("0/2", NPanelMain._self.lbBuilder.text);

		Assert.True(Scene.click("PanelMain/ButtonDefense"));
		Scene.run(0.2f);
		NCellGoods goods = Array.Find(NPanelShop.self().gridBuy.GetComponentsInChildren<NCellGoods>(), g => g.data.GID == DBGIDS.Cannon);
		Assert.Contains(Utl.getLocString("BuilderQueueFull"), goods.LabelRequirement.text);
		Assert.True(Scene.click("gridBuy/" + goods.name));
		Scene.run(0.2f);
		Assert.IsType<NPanelShop>(NPanelManager.topPanel);
		Assert.Single(SIsland.self.defenses);
	}

	[Fact]
	public void withNoNetworkNoEventOrNewFanPageApplies()
	{
		// The main panel has asked the web for the event, fan page and activity; no answer came.
		Home.offline();
		Assert.Empty(GlVar.FAEventCfg);
		Assert.False(NPanelMain._self.activityState.activeSelf);
	}

	[Theory]
	[InlineData("{\"isActive\":true,\"channel\":\"nd91and\",\"buildingBoosting\":3}", 3)]
	[InlineData("{\"isActive\":true,\"channel\":\"nd91and\",\"onlyTestUser\":\"船长的码头,x\",\"buildingBoosting\":3}", 3)]
	[InlineData("{\"isActive\":true,\"channel\":\"appstore\",\"buildingBoosting\":3}", 0)]
	[InlineData("{\"isActive\":true,\"channel\":\"nd91and\",\"onlyTestUser\":\"x\",\"buildingBoosting\":3}", 0)]
	public void anEventAppliesOnItsChannelAndToItsTestIslandsOnly(string cfg, int boosting)
	{
		Home.offline();
		string file = Path.Combine(StandIn.persistentDataPath, "eventCL.cfg");
		File.WriteAllText(file, cfg);
		MethodInfo get = typeof(NPanelMain).GetMethod("getEventCfg", BindingFlags.Instance | BindingFlags.NonPublic);
		NPanelMain._self.StartCoroutine((IEnumerator)get.Invoke(NPanelMain._self, new object[] { "file://" + file }));
		Scene.run(0.1f);
		Assert.Equal(boosting, MapEx.getInt(GlVar.FAEventCfg, "buildingBoosting"));
	}
}
