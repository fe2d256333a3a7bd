using System;
using System.Collections;
using System.IO;
using System.Text;
using Server;
using ServiceClientBuilder;
using UnityEngine;
using Xunit;

/// <summary>
/// The start as the host runs it for the economy and social tests: offline, a taste-mode player past
/// the guide on the main panel; online, a server started here on a free port and an account logged
/// in through the login screen (a relogin takes NPanelLoading's own way back), on the main panel.
/// </summary>
static class Captain
{
	static GameServer server;

	public static void offline()
	{
		StandIn.persistentDataPath = Path.Combine(Path.GetTempPath(), "t4-" + Guid.NewGuid().ToString("N"));
		Scene.build(false);
		DBUser returning = DBUser.instance(1, 1);
		returning.guid_step = 100;
		DBUtl.saveUser(returning);
		Assert.True(Scene.start());
	}

	public static void online(string account)
	{
		StandIn.persistentDataPath = Path.Combine(Path.GetTempPath(), "t4-" + Guid.NewGuid().ToString("N"));
		server = GameServer.start(0);
		Scene.build(true, "127.0.0.1", server.port);
		Scene.start();
		login(account);
	}

	/// <summary>
	/// The account's login: the guest button of the login screen the first time (the device id is
	/// the account), later the relogin from the main panel.
	/// </summary>
	public static void login(string account)
	{
		if (NPanelManager.topPanel is NPanelLogin4FA)
		{
			DBPrefs.setStr("uuid", account);
			Assert.True(Scene.click("PanelLogin4FA/ButtonLogin"));
		}
		else
		{
			GlVar.platformUid = account;
			Main.self.reLoading();
		}
		Scene.run(0.5f);
		Assert.True(until(() => NPanelManager.topPanel is NPanelMain && NPanelMain._self.isActive, 20));
		Assert.Equal(account, GlVar.platformUid);
	}

	public static void stop()
	{
		Net.close();
		if (server != null)
		{
			server.stop();
			server = null;
		}
		if (Directory.Exists(StandIn.persistentDataPath))
		{
			Directory.Delete(StandIn.persistentDataPath, true);
		}
	}

	/// <summary>
	/// Runs frames until done (the server's reply is in, the panel is up), at most that long.
	/// </summary>
	public static bool until(Func<bool> done, float seconds = 5f)
	{
		for (float t = 0; t < seconds && !done(); t += 0.1f)
		{
			Scene.run(0.1f);
		}
		return done();
	}

	/// <summary>
	/// Taps the alert's OK (or Cancel) as the player does.
	/// </summary>
	public static void answer(bool ok)
	{
		Assert.True(Scene.click(ok ? "panelAlert/Ok" : "panelAlert/Cancel"));
		Scene.run(0.2f);
	}

	/// <summary>
	/// The alert's message while it is up, else null.
	/// </summary>
	public static string alert()
	{
		return NPanelAlert.self.gameObject.activeInHierarchy ? NPanelAlert.self.LabelMsg.text : null;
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

	/// <summary>
	/// A tap on the object at that path (Scene.click), and the frames the screen takes to follow.
	/// </summary>
	public static void click(string path)
	{
		Assert.True(Scene.click(path));
		Scene.run(0.2f);
	}

	/// <summary>
	/// A tap on a button of a cell or panel (its child named after the handler), as NGUI sends it.
	/// </summary>
	public static void tap(Component owner, string button)
	{
		owner.transform.Find(button).gameObject.SendMessage("OnClick");
		Scene.run(0.2f);
	}

	public static string loc(string key)
	{
		return Utl.getLocString(key);
	}
}

/// <summary>
/// The shop, payments, the crystal exchange, the treasure box, the daily login reward, achievements
/// and daily tasks, the activities and the merchant-ship raid, as the player reaches them from the
/// main panel. Gem packs cost money: taste mode keeps them behind its alert and online no payment is
/// ever taken, so they never give crystal.
/// </summary>
[Collection("Game")]
public class EconomyTests : IDisposable
{
	// A good sold for crystal that a test put on the shop's list.
	DBShopRes added;

	public void Dispose()
	{
		DBCFShopResData.datas.Remove(added);
		Captain.stop();
	}

	/// <summary>
	/// A good the shop sells for crystal (resources, a builder, a treasure box): the table of the
	/// channel's goods (DBCFShopResData) holds only gem packs, so the test puts one row of its form
	/// on the list, after the six packs of the demo channel.
	/// </summary>
	int sell(string buyResType, int amount, int gems)
	{
		DBCFShopResData.init();
		added = new DBShopRes();
		added.ID = 1000;
		added.NameKey = "Gold";
		added.BuyResType = buyResType;
		added.BuyResValue = amount;
		added.CostResType = "c";
		added.CostResValue = gems;
		added.Market = Cfg.self.chlType;
		DBCFShopResData.datas.Add(added);
		return DBUtl.getResGoods().Count - 1;
	}

	static int pieces()
	{
		int n = 0;
		foreach (DBHeroPatch p in GlVar.userInfor.heroPatchs.Values)
		{
			n += p.num;
		}
		return n;
	}

	// The shop's cell of the good bought, as NGUI delivers the tap.
	static void tapGood(string grid, int index)
	{
		Assert.True(Scene.click(grid + "/" + index.ToString("00000")));
		Scene.run(0.2f);
	}

	/// <summary>
	/// A shield from the shop's second tab: once the server takes its crystal, the shield runs from
	/// now for its hours, in the client and on the server.
	/// </summary>
	[Fact]
	public void aShieldIsBoughtWithCrystalAndKeptByTheServer()
	{
		Captain.online("guard");
		long crystal = GlVar.userInfor.crystal;
		DBShield day = (DBShield)DBCFShield.getAll()[0];

		Assert.True(Scene.click("PanelMain/BuyShield"));
		Scene.run(0.5f);
		Assert.IsType<NPanelShop2>(NPanelManager.topPanel);
		tapGood("grid2", 0);
		Assert.Equal(Captain.loc("BuyShieldAlert"), Captain.alert());
		Captain.answer(true);

		Assert.True(Captain.until(() => GlVar.userInfor.crystal == crystal - day.CostResValue));
		long shield = GlVar.userInfor.protectTime - Utl.nowMS();
		Assert.InRange(shield, day.WorkTime * 3600000L - 60000, day.WorkTime * 3600000L);
		Captain.login("guard");
		Assert.Equal(crystal - day.CostResValue, GlVar.userInfor.crystal);
		Assert.InRange(GlVar.userInfor.protectTime - Utl.nowMS(), shield - 60000, shield);
	}

	/// <summary>
	/// A gem pack costs money. In taste mode the pack shows the alert that leads to the network
	/// mode; online the order is made and handed to the platform's billing, which takes no payment
	/// here, so no crystal comes, in the client or on the server.
	/// </summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void aGemPackIsNeverFree(bool online)
	{
		if (online)
		{
			Captain.online("payer");
		}
		else
		{
			Captain.offline();
		}
		long crystal = GlVar.userInfor.crystal;
		Assert.True(Scene.click("PanelMain/ButtonShop"));
		Scene.run(0.5f);

		// The second good: the Pile of Gems, 500 crystal for money.
		tapGood("gridRes", 1);
		if (online)
		{
			Assert.Equal(Captain.loc("91PayDesc"), Captain.alert());
			Captain.answer(true);
			// The order came back and went to the billing, which gives the screen back.
			Assert.True(Captain.until(() => !NHotWheel.self.gameObject.activeInHierarchy));
			Scene.run(1);
			Captain.login("payer");
		}
		else
		{
			Assert.Equal(Captain.loc("NotWorkForTasteMode"), Captain.alert());
			Captain.answer(false);
		}

		Assert.Equal(crystal, GlVar.userInfor.crystal);
	}

	/// <summary>
	/// Crystal buys gold (the server's balance comes back) or a builder (taken before the request,
	/// the builder added on the reply); the server keeps both.
	/// </summary>
	[Theory]
	[InlineData("g", 500, 10)]
	[InlineData("b", 1, 250)]
	public void crystalBuysResourcesAndBuildersOnTheServer(string type, int amount, int gems)
	{
		Captain.online("trader");
		int cell = sell(type, amount, gems);
		long crystal = GlVar.userInfor.crystal;
		long gold = GlVar.islandInfor.gold;
		int builders = GlVar.userInfor.maxOrderNum;

		Assert.True(Scene.click("PanelMain/ButtonShop"));
		Scene.run(0.5f);
		tapGood("gridRes", cell);
		Assert.Equal(Captain.loc("BuyResConfirm"), Captain.alert());
		Captain.answer(true);
		Assert.True(Captain.until(() => Captain.alert() == Captain.loc("BuySuccess")));

		long goldNow = type == "g" ? gold + amount : gold;
		int buildersNow = type == "b" ? builders + amount : builders;
		Assert.Equal(crystal - gems, GlVar.userInfor.crystal);
		Assert.Equal(goldNow, SIsland.self.data.gold);
		Assert.Equal(buildersNow, GlVar.userInfor.maxOrderNum);
		Captain.login("trader");
		Assert.Equal(crystal - gems, GlVar.userInfor.crystal);
		Assert.Equal(goldNow, GlVar.islandInfor.gold);
		Assert.Equal(buildersNow, GlVar.userInfor.maxOrderNum);
	}

	/// <summary>
	/// A treasure box bought for crystal: the server draws the hero patches, the box screen opens,
	/// the chest the player picks gives them, and they are the player's on the server too.
	/// </summary>
	[Fact]
	public void aTreasureBoxGivesTheHeroPatchesTheServerDrew()
	{
		Captain.online("looter");
		int cell = sell("x", 3, 100);
		long crystal = GlVar.userInfor.crystal;
		int had = pieces();

		Assert.True(Scene.click("PanelMain/ButtonShop"));
		Scene.run(0.5f);
		tapGood("gridRes", cell);
		Captain.answer(true);
		Assert.True(Captain.until(() => NPanelTreasureBox.self().isActive));
		Assert.Equal(crystal - 100, GlVar.userInfor.crystal);
		Assert.True(Scene.click("PanelTreasureBox/Box"));
		Scene.run(1.5f);

		Assert.Equal(had + 3, pieces());
		Assert.True(Scene.click("PanelTreasureBox/Close"));
		Scene.run(0.5f);
		Assert.IsNotType<NPanelTreasureBox>(NPanelManager.topPanel);
		Captain.login("looter");
		Assert.Equal(had + 3, pieces());
		Assert.Equal(crystal - 100, GlVar.userInfor.crystal);
	}

	/// <summary>
	/// The card payment screen (its prefab sits in the scene; nothing in the scripts opens it):
	/// the card goes to the payment provider, which can't be reached here, so the screen shows the
	/// error, no crystal comes and the next try gets a new order id.
	/// </summary>
	[Fact]
	public void aCardTheProviderDoesNotConfirmGivesNoCrystal()
	{
		Captain.offline();
		long crystal = GlVar.userInfor.crystal;
		GameObject go = StandIn.placeholder("PanelFAPayment", typeof(NPanelFAPayment));
		go.transform.parent = NPanelManager.self.uiPanelRoot;
		NPanelFAPayment.self.popPayType.selection = "VIETTEL";
		NPanelManager.showTopPanel(NPanelFAPayment.self);
		Scene.run(0.2f);
		long order = NPanelFAPayment.self.orderid;
		string status = NPanelFAPayment.self.LabelAlter.text;

		NPanelFAPayment.self.InputCardNumber.text = "1234567890";
		NPanelFAPayment.self.InputCardPassword.text = "9876";
		Assert.True(Scene.click("PanelFAPayment/Pay"));
		Scene.run(0.5f);

		Assert.NotEqual(status, NPanelFAPayment.self.LabelAlter.text);
		Assert.False(NHotWheel.self.gameObject.activeInHierarchy);
		Assert.NotEqual(order, NPanelFAPayment.self.orderid);
		Assert.Equal(crystal, GlVar.userInfor.crystal);
	}

	/// <summary>
	/// Short of gold or oil, crystal makes up the shortfall at DBUtl.resToGems' price: here for a
	/// cannon placed from the defence shop, offline. Without that much crystal the shop opens on
	/// its gem packs and nothing is built.
	/// </summary>
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void crystalMakesUpAShortfall(bool enoughCrystal)
	{
		Captain.offline();
		GlVar.islandInfor.gold = GlVar.islandInfor.oil = 0;
		SIsland.self.data.gold = SIsland.self.data.oil = 0;
		Assert.True(Scene.click("PanelMain/ButtonDefense"));
		Scene.run(0.2f);
		Assert.True(Scene.click("gridBuy/00001"));
		Scene.run(0.2f);
		SBuilding cannon = (SBuilding)GlVar.selectedBuilding;
		int cannons = MapEx.getInt(SIsland.self.buildingsCount, cannon.gid);
		int gems = DBUtl.resToGems(cannon.attr.BuildCost);
		if (!enoughCrystal)
		{
			GlVar.userInfor.crystal = gems - 1;
		}
		long crystal = GlVar.userInfor.crystal;

		Assert.True(Scene.click("Affirm(Clone)/OK"));
		Scene.run(0.2f);
		Assert.IsType<NPanelCrystalExchange>(NPanelManager.topPanel);
		Assert.Equal(gems.ToString(), NPanelCrystalExchange.self().lbCrystal.text);
		Assert.True(Scene.click("PanelCrystalExchange/OK"));
		Scene.run(0.2f);

		int bought = enoughCrystal ? 1 : 0;
		Assert.Equal(cannons + bought, MapEx.getInt(SIsland.self.buildingsCount, cannon.gid));
		Assert.Equal(crystal - bought * gems, GlVar.userInfor.crystal);
		if (!enoughCrystal)
		{
			Assert.IsType<NPanelShop2>(NPanelManager.topPanel);
			Assert.Contains(Captain.loc("CrystalNotEnough"), Captain.toasts());
		}
	}

	/// <summary>
	/// A new day's first login brings the seven-day reward: taken from the screen over the main
	/// panel, its gold and gems are the player's at once and on the server, and the screen doesn't
	/// come again that day.
	/// </summary>
	[Fact]
	public void theDaysLoginRewardIsTakenOnce()
	{
		Captain.online("daily");
		Assert.True(Captain.until(() => NPanelLoginAward.self().isActive));
		DBActivity day = DBCFActivity.getByLoginDay(GlVar.userInfor.continuousLoginDays);
		long crystal = GlVar.userInfor.crystal;
		long gold = GlVar.islandInfor.gold;

		Assert.True(Scene.click("PanelLoginAward/ButtonProc"));
		Scene.run(0.5f);

		Assert.False(NPanelLoginAward.self().isActive);
		Assert.Equal(crystal + day.GemAward, GlVar.userInfor.crystal);
		Assert.Equal(gold + day.GoldAward, GlVar.islandInfor.gold);
		Captain.login("daily");
		Scene.run(1.5f);
		Assert.False(NPanelLoginAward.self().isActive);
		Assert.Equal(crystal + day.GemAward, GlVar.userInfor.crystal);
		Assert.Equal(gold + day.GoldAward, GlVar.islandInfor.gold);
	}

	/// <summary>
	/// The days in a row run a seven-day cycle: the screen shows the day of the cycle, and that
	/// day's reward is the one given.
	/// </summary>
	[Theory]
	[InlineData(7, 7)]
	[InlineData(8, 1)]
	public void theLoginRewardFollowsASevenDayCycle(int daysInARow, int day)
	{
		Captain.offline();
		long gold = GlVar.islandInfor.gold = SIsland.self.data.gold = 0;
		NPanelLoginAward.self().init(daysInARow);
		NPanelLoginAward.self().showPanel();
		Scene.run(0.2f);

		Assert.Equal(Captain.loc("TheDay").Replace("@Num@", day.ToString()), NPanelLoginAward.self().lbTheDay.text);
		Assert.True(Scene.click("PanelLoginAward/ButtonProc"));
		Assert.Equal(gold + DBCFActivity.getByLoginDay(day).GoldAward, GlVar.islandInfor.gold);
	}

	// Taps a merchant ship until a raid brings gold (a raid wins one time in two), as time passes
	// between the taps; false when the storages were too full for any.
	static bool raid()
	{
		int robbed = DBPrefsTask.getRobShipTimes();
		for (int i = 0; i < 40; i++)
		{
			PlayerPrefs.SetString("LastRobTime", "0");
			Assert.True(Scene.click("Trade/TradeShip"));
			Scene.run(0.1f);
			if (DBPrefsTask.getRobShipTimes() > robbed)
			{
				return true;
			}
			if (Captain.toasts().Contains(Captain.loc("WarehouseIsFull")))
			{
				return false;
			}
		}
		throw new Exception("no raid won in 40");
	}

	/// <summary>
	/// A raid on a merchant ship brings a hundred gold a level of the player, as far as the storages
	/// hold it, and counts for the daily task.
	/// </summary>
	[Theory]
	[InlineData(0, 100)]
	[InlineData(950, 50)]
	[InlineData(1000, 0)]
	public void aMerchantRaidBringsGoldUpToTheStoragesCap(long gold, long got)
	{
		Captain.offline();
		int cap, oilCap;
		DBUtl.maxStoreRes(SIsland.self.data, out cap, out oilCap);
		Assert.Equal(1000, cap);
		GlVar.islandInfor.gold = SIsland.self.data.gold = gold;
		int robbed = DBPrefsTask.getRobShipTimes();

		Assert.Equal(got > 0, raid());

		Assert.Equal(gold + got, GlVar.islandInfor.gold);
		Assert.Equal(robbed + (got > 0 ? 1 : 0), DBPrefsTask.getRobShipTimes());
	}

	/// <summary>
	/// Within the cooldown after a raid (two seconds at the first headquarters levels) a ship
	/// gives nothing.
	/// </summary>
	[Fact]
	public void aMerchantShipRaidedJustNowGivesNothing()
	{
		Captain.offline();
		GlVar.islandInfor.gold = SIsland.self.data.gold = 0;
		PlayerPrefs.SetString("LastRobTime", Utl.nowMS().ToString());

		Assert.True(Scene.click("Trade/TradeShip"));

		Assert.Contains(Captain.loc("RobEmpty"), Captain.toasts());
		Assert.Equal(0, GlVar.islandInfor.gold);
	}

	/// <summary>
	/// Five merchant ships raided make the day's task claimable: its reward comes from the server,
	/// the task shows as done and can't be claimed again.
	/// </summary>
	[Fact]
	public void aDailyTaskDoneIsRewardedOnce()
	{
		Captain.online("raider");
		for (int i = 0; i < 5; i++)
		{
			Assert.True(raid());
		}
		long crystal = GlVar.userInfor.crystal;
		DBAchevement task = DBCFAchevement.getbyID(41);

		Assert.True(Scene.click("PanelMain/ButtonAchievement"));
		Scene.run(0.5f);
		NCellAchievement cell = Array.Find(NPanelAchievement.self().grid.GetComponentsInChildren<NCellAchievement>(), c => c.attr.id == task.id);
		Assert.True(cell.data.canAcceptPrize);
		Captain.tap(cell, "Accept");
		Assert.True(Captain.until(() => MapEx.getBool(GlVar.userInfor.taskDaily, "41")));
		Net.service.getPInfo();
		Assert.True(Captain.until(() => GlVar.userInfor.crystal == crystal + task.Diamond));

		cell = Array.Find(NPanelAchievement.self().grid.GetComponentsInChildren<NCellAchievement>(), c => c.attr.id == task.id);
		Assert.False(cell.data.canAcceptPrize);
		Assert.Equal(Captain.loc("Finished"), cell.LabelAlert.text);
		Captain.login("raider");
		Assert.True(MapEx.getBool(GlVar.userInfor.taskDaily, "41"));
	}

	/// <summary>
	/// An achievement whose goal is met (the gold storage at level 2) gives its experience and gems,
	/// and the achievement goes on to its next stage, on the server too.
	/// </summary>
	[Fact]
	public void anAchievementReachedIsRewardedAndGoesOnToItsNextStage()
	{
		Captain.online("builder");
		foreach (DictionaryEntry e in GlVar.islandInfor.layoutOfDock)
		{
			DBIslandGridCell c = (DBIslandGridCell)e.Value;
			if (c.gid == DBGIDS.GoldStorage)
			{
				Net.upgradeBuilding(c.bid, "g", 0, 0, 0);
			}
		}
		Scene.run(0.5f);
		Captain.login("builder");
		long crystal = GlVar.userInfor.crystal;
		int exp = GlVar.userInfor.lev;
		DBAchevement first = DBCFAchevement.getbyID(1);

		Assert.True(Scene.click("PanelMain/ButtonAchievement"));
		Scene.run(0.5f);
		Assert.True(Scene.click("PanelAchievement/tabRoot/tabRoot/2"));
		Scene.run(0.2f);
		NCellAchievement cell = Array.Find(NPanelAchievement.self().grid.GetComponentsInChildren<NCellAchievement>(), c => c.attr.id == first.id);
		Assert.True(cell.data.canAcceptPrize);
		Captain.tap(cell, "Accept");
		Assert.True(Captain.until(() => GlVar.userInfor.crystal == crystal + first.Diamond));

		Assert.Equal(exp + first.Exp, GlVar.userInfor.lev);
		Assert.Contains(NPanelAchievement.self().grid.GetComponentsInChildren<NCellAchievement>(), c => c.attr.id == 2 && !c.data.canAcceptPrize);
		Captain.login("builder");
		Assert.Equal(crystal + first.Diamond, GlVar.userInfor.crystal);
		Assert.Contains(GlVar.achievements.ToArray(), a => ((NAchievement)a).localId == 2);
	}

	/// <summary>
	/// The events screen opens on the first activity, the first recharge, whose button leads to
	/// the shop's gem packs.
	/// </summary>
	[Fact]
	public void theFirstRechargeActivityLeadsToTheGemPacks()
	{
		Captain.offline();
		Assert.True(Scene.click("PanelMain/ButtonActivity"));
		Scene.run(0.5f);

		Assert.IsType<NPanelActivity>(NPanelManager.topPanel);
		Assert.Equal(Captain.loc("FirstRechargeAward"), NPanelActivity.self().lbTitle.text);
		Assert.Equal(Captain.loc("Recharge"), NPanelActivity.self().lbButton.text);
		Assert.True(Scene.click("PanelActivity/ButtonProc"));
		Scene.run(0.5f);
		Assert.IsType<NPanelShop2>(NPanelManager.topPanel);
		Assert.NotEmpty(NPanelShop2.self().gridRes.GetComponentsInChildren<NCellResGoods>());
	}

	/// <summary>
	/// A ranking activity opens the ranking it rewards; taste mode keeps it behind its alert.
	/// </summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void aRankingActivityOpensItsRanking(bool online)
	{
		if (online)
		{
			Captain.online("ranked");
		}
		else
		{
			Captain.offline();
		}
		Assert.True(Scene.click("PanelMain/ButtonActivity"));
		Scene.run(0.5f);
		// The ranking match's award, activity 3.
		Array.Find(NPanelActivity.self().grid.GetComponentsInChildren<NCellActivity>(), c => c.data.GID == 3).SendMessage("OnClick");
		Assert.Equal(Captain.loc("RankingMatchAward"), NPanelActivity.self().lbTitle.text);
		Assert.True(Scene.click("PanelActivity/ButtonProc"));
		Scene.run(0.5f);

		if (online)
		{
			Assert.IsType<NPanelRanking>(NPanelManager.topPanel);
			Assert.True(Captain.until(() => GlVar.ranks.Count > 0));
		}
		else
		{
			Assert.IsType<NPanelActivity>(NPanelManager.topPanel);
			Assert.Equal(Captain.loc("NotWorkForTasteMode"), Captain.alert());
		}
	}

	/// <summary>
	/// Shields stack to 96 hours at most, and cost crystal the player must have: past the cap
	/// the screen says so, short of crystal it turns to the gem packs; no request either way.
	/// </summary>
	[Theory]
	[InlineData(80, 2000, "ProtectAlert")]
	[InlineData(0, 79, "CrystalNotEnough")]
	public void aShieldPastTheCapOrTheCrystalIsNotBought(int hoursLeft, long crystal, string toast)
	{
		Captain.online("guard");
		long shield = GlVar.userInfor.protectTime = Utl.nowMS() + hoursLeft * 3600000L;
		GlVar.userInfor.crystal = crystal;
		Captain.click("PanelMain/BuyShield");
		tapGood("grid2", 0);
		Captain.answer(true);
		Scene.run(0.5f);

		Assert.Contains(Captain.loc(toast), Captain.toasts());
		Assert.Equal(toast == "CrystalNotEnough", NPanelShop2.self().PanelContent1.activeSelf);
		Assert.Equal(shield, GlVar.userInfor.protectTime);
		Assert.Equal(crystal, GlVar.userInfor.crystal);
	}

	/// <summary>
	/// Taste mode keeps shields and treasure boxes behind its alert: nothing is bought.
	/// </summary>
	[Theory]
	[InlineData("shield")]
	[InlineData("box")]
	public void tasteModeKeepsShieldsAndBoxesBehindItsAlert(string good)
	{
		Captain.offline();
		long crystal = GlVar.userInfor.crystal;
		long shield = GlVar.userInfor.protectTime;
		if (good == "shield")
		{
			Captain.click("PanelMain/BuyShield");
			tapGood("grid2", 0);
		}
		else
		{
			int cell = sell("x", 3, 100);
			Captain.click("PanelMain/ButtonShop");
			tapGood("gridRes", cell);
			Captain.answer(true);
		}

		Assert.Equal(Captain.loc("NotWorkForTasteMode"), Captain.alert());
		Captain.answer(false);
		Assert.IsType<NPanelShop2>(NPanelManager.topPanel);
		Assert.Equal(crystal, GlVar.userInfor.crystal);
		Assert.Equal(shield, GlVar.userInfor.protectTime);
	}

	/// <summary>
	/// The box a three-star battle brings (one kind of patch): left alone for its twenty seconds
	/// it opens a chest by itself and gives the patches.
	/// </summary>
	[Fact]
	public void aTreasureBoxLeftAloneOpensAChestAfterTwentySeconds()
	{
		Captain.offline();
		int had = pieces();
		NPanelTreasureBox.self().init(DBGIDS.pieces[0], 2);
		NPanelManager.showTopPanelImm(NPanelTreasureBox.self(), true, true);

		Scene.run(19);
		Assert.Equal(had, pieces());
		Assert.False(NPanelTreasureBox.self().buttonClose.activeSelf);
		Scene.run(2.5f);

		Assert.Equal(had + 2, pieces());
		Assert.True(NPanelTreasureBox.self().buttonClose.activeSelf);
	}

	/// <summary>
	/// Closing the box shows the tip about patches the first three times only.
	/// </summary>
	[Theory]
	[InlineData(2, true)]
	[InlineData(3, false)]
	public void closingTheBoxTellsOfThePatchesThreeTimes(int closedBefore, bool tip)
	{
		Captain.offline();
		DBPrefs.setPlayerOpenBoxTimes(closedBefore);
		NPanelTreasureBox.self().init(DBGIDS.pieces[0], 2);
		NPanelManager.showTopPanelImm(NPanelTreasureBox.self(), true, true);
		Scene.run(0.2f);
		Captain.click("PanelTreasureBox/Box");
		Scene.run(1.5f);

		Captain.click("PanelTreasureBox/Close");

		Assert.Equal(tip, NPanelTipsGuid.self().isActive);
		Assert.Equal(tip ? closedBefore + 1 : closedBefore, DBPrefs.getPlayerOpenBoxTimes());
	}
}
