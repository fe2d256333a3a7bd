using System;
using System.Collections;
using ServiceClientBuilder;
using UnityEngine;
using Xunit;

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
		Play.clean();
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
		Play.tap(grid + "/" + index.ToString("00000"));
	}

	/// <summary>
	/// A shield from the shop's second tab: once the server takes its crystal, the shield runs from
	/// now for its hours, in the client and on the server.
	/// </summary>
	[Fact]
	public void aShieldIsBoughtWithCrystalAndKeptByTheServer()
	{
		Play.online();
		long crystal = GlVar.userInfor.crystal;
		DBShield day = (DBShield)DBCFShield.getAll()[0];

		Play.tap("PanelMain/BuyShield", 0.5f);
		Assert.IsType<NPanelShop2>(NPanelManager.topPanel);
		tapGood("grid2", 0);
		Assert.Equal(Play.loc("BuyShieldAlert"), Play.alert());
		Play.answer(true);

		Assert.True(Play.until(() => GlVar.userInfor.crystal == crystal - day.CostResValue));
		long shield = GlVar.userInfor.protectTime - Utl.nowMS();
		Assert.InRange(shield, day.WorkTime * 3600000L - 60000, day.WorkTime * 3600000L);
		Play.login();
		Assert.Equal(crystal - day.CostResValue, GlVar.userInfor.crystal);
		Assert.InRange(GlVar.userInfor.protectTime - Utl.nowMS(), shield - 60000, shield);
	}

	/// <summary>
	/// A gem pack costs money: online the order is made and handed to the platform's billing,
	/// which takes no payment here, so no crystal comes, in the client or on the server (taste
	/// mode's alert is tasteModeKeepsShieldsBoxesAndPacksBehindItsAlert).
	/// </summary>
	[Fact]
	public void aGemPackIsNeverFree()
	{
		Play.online();
		long crystal = GlVar.userInfor.crystal;
		Play.tap("PanelMain/ButtonShop", 0.5f);

		// The second good: the Pile of Gems, 500 crystal for money.
		tapGood("gridRes", 1);
		Assert.Equal(Play.loc("91PayDesc"), Play.alert());
		Play.answer(true);
		// The order came back and went to the billing, which gives the screen back.
		Assert.True(Play.until(() => !NHotWheel.self.gameObject.activeInHierarchy));
		Play.run(1);
		Play.login();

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
		Play.online();
		int cell = sell(type, amount, gems);
		long crystal = GlVar.userInfor.crystal;
		long gold = GlVar.islandInfor.gold;
		int builders = GlVar.userInfor.maxOrderNum;

		Play.tap("PanelMain/ButtonShop", 0.5f);
		tapGood("gridRes", cell);
		Assert.Equal(Play.loc("BuyResConfirm"), Play.alert());
		Play.answer(true);
		Assert.True(Play.until(() => Play.alert() == Play.loc("BuySuccess")));

		long goldNow = type == "g" ? gold + amount : gold;
		int buildersNow = type == "b" ? builders + amount : builders;
		Assert.Equal(crystal - gems, GlVar.userInfor.crystal);
		Assert.Equal(goldNow, SIsland.self.data.gold);
		Assert.Equal(buildersNow, GlVar.userInfor.maxOrderNum);
		Play.login();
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
		Play.online();
		int cell = sell("x", 3, 100);
		long crystal = GlVar.userInfor.crystal;
		int had = pieces();

		Play.tap("PanelMain/ButtonShop", 0.5f);
		tapGood("gridRes", cell);
		Play.answer(true);
		Assert.True(Play.until(() => NPanelTreasureBox.self().isActive));
		Assert.Equal(crystal - 100, GlVar.userInfor.crystal);
		Play.tap("PanelTreasureBox/Box", 1.5f);

		Assert.Equal(had + 3, pieces());
		Play.tap("PanelTreasureBox/buttonClose", 0.5f);
		Assert.IsNotType<NPanelTreasureBox>(NPanelManager.topPanel);
		Play.login();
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
		Play.offline();
		long crystal = GlVar.userInfor.crystal;
		GameObject go = StandIn.placeholder("PanelFAPayment", typeof(NPanelFAPayment));
		go.transform.parent = NPanelManager.self.uiPanelRoot;
		NPanelFAPayment.self.popPayType.selection = "VIETTEL";
		NPanelManager.showTopPanel(NPanelFAPayment.self);
		Play.run(0.2f);
		long order = NPanelFAPayment.self.orderid;
		string status = NPanelFAPayment.self.LabelAlter.text;

		NPanelFAPayment.self.InputCardNumber.text = "1234567890";
		NPanelFAPayment.self.InputCardPassword.text = "9876";
		Play.tap("PanelFAPayment/Pay", 0.5f);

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
		Play.offline();
		GlVar.islandInfor.gold = GlVar.islandInfor.oil = 0;
		SIsland.self.data.gold = SIsland.self.data.oil = 0;
		Play.tap("PanelMain/ButtonDefense");
		Play.tap("gridBuy/00001");
		SBuilding cannon = (SBuilding)GlVar.selectedBuilding;
		int cannons = MapEx.getInt(SIsland.self.buildingsCount, cannon.gid);
		int gems = DBUtl.resToGems(cannon.attr.BuildCost);
		if (!enoughCrystal)
		{
			GlVar.userInfor.crystal = gems - 1;
		}
		long crystal = GlVar.userInfor.crystal;

		Play.tap("Affirm(Clone)/OK");
		Assert.IsType<NPanelCrystalExchange>(NPanelManager.topPanel);
		Assert.Equal(gems.ToString(), NPanelCrystalExchange.self().lbCrystal.text);
		Play.tap("PanelCrystalExchange/OK");

		int bought = enoughCrystal ? 1 : 0;
		Assert.Equal(cannons + bought, MapEx.getInt(SIsland.self.buildingsCount, cannon.gid));
		Assert.Equal(crystal - bought * gems, GlVar.userInfor.crystal);
		if (!enoughCrystal)
		{
			Assert.IsType<NPanelShop2>(NPanelManager.topPanel);
			Assert.Contains(Play.loc("CrystalNotEnough"), Play.toasts());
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
		Play.fresh(true, Play.serve());
		Assert.False(Play.start());
		Play.tap("PanelLogin4FA/ButtonLogin");
		Assert.True(Play.until(() => NPanelLoginAward.self().isActive));
		DBActivity day = DBCFActivity.getByLoginDay(GlVar.userInfor.continuousLoginDays);
		long crystal = GlVar.userInfor.crystal;
		long gold = GlVar.islandInfor.gold;

		Play.tap("PanelLoginAward/ButtonProc", 0.5f);

		Assert.False(NPanelLoginAward.self().isActive);
		Assert.Equal(crystal + day.GemAward, GlVar.userInfor.crystal);
		Assert.Equal(gold + day.GoldAward, GlVar.islandInfor.gold);
		Play.login();
		Play.run(1.5f);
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
		Play.offline();
		long gold = GlVar.islandInfor.gold = SIsland.self.data.gold = 0;
		NPanelLoginAward.self().init(daysInARow);
		NPanelLoginAward.self().showPanel();
		Play.run(0.2f);

		Assert.Equal(Play.loc("TheDay").Replace("@Num@", day.ToString()), NPanelLoginAward.self().lbTheDay.text);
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
			Play.tap("Trade/TradeShip", 0.1f);
			if (DBPrefsTask.getRobShipTimes() > robbed)
			{
				return true;
			}
			if (Play.toasts().Contains(Play.loc("WarehouseIsFull")))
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
		Play.offline();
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
		Play.offline();
		GlVar.islandInfor.gold = SIsland.self.data.gold = 0;
		PlayerPrefs.SetString("LastRobTime", Utl.nowMS().ToString());

		Assert.True(Scene.click("Trade/TradeShip"));

		Assert.Contains(Play.loc("RobEmpty"), Play.toasts());
		Assert.Equal(0, GlVar.islandInfor.gold);
	}

	/// <summary>
	/// Five merchant ships raided make the day's task claimable: its reward comes from the server,
	/// the task shows as done and can't be claimed again.
	/// </summary>
	[Fact]
	public void aDailyTaskDoneIsRewardedOnce()
	{
		Play.online();
		for (int i = 0; i < 5; i++)
		{
			Assert.True(raid());
		}
		long crystal = GlVar.userInfor.crystal;
		DBAchevement task = DBCFAchevement.getbyID(41);

		Play.tap("PanelMain/ButtonAchievement", 0.5f);
		NCellAchievement cell = Array.Find(NPanelAchievement.self().grid.GetComponentsInChildren<NCellAchievement>(), c => c.attr.id == task.id);
		Assert.True(cell.data.canAcceptPrize);
		Play.tap(cell, "ButtonAccept");
		Assert.True(Play.until(() => MapEx.getBool(GlVar.userInfor.taskDaily, "41")));
		Net.service.getPInfo();
		Assert.True(Play.until(() => GlVar.userInfor.crystal == crystal + task.Diamond));

		cell = Array.Find(NPanelAchievement.self().grid.GetComponentsInChildren<NCellAchievement>(), c => c.attr.id == task.id);
		Assert.False(cell.data.canAcceptPrize);
		Assert.Equal(Play.loc("Finished"), cell.LabelAlert.text);
		Assert.False(Scene.click(cell.name + "/ButtonAccept"));
		Play.login();
		Assert.True(MapEx.getBool(GlVar.userInfor.taskDaily, "41"));
	}

	/// <summary>
	/// An achievement whose goal is met (the gold storage at level 2) gives its experience and gems,
	/// and the achievement goes on to its next stage, on the server too.
	/// </summary>
	[Fact]
	public void anAchievementReachedIsRewardedAndGoesOnToItsNextStage()
	{
		Play.online();
		foreach (DictionaryEntry e in GlVar.islandInfor.layoutOfDock)
		{
			DBIslandGridCell c = (DBIslandGridCell)e.Value;
			if (c.gid == DBGIDS.GoldStorage)
			{
				Net.upgradeBuilding(c.bid, "g", 0, 0, 0);
			}
		}
		Play.run(0.5f);
		Play.login();
		long crystal = GlVar.userInfor.crystal;
		int exp = GlVar.userInfor.lev;
		DBAchevement first = DBCFAchevement.getbyID(1);

		Play.tap("PanelMain/ButtonAchievement", 0.5f);
		Play.tap("PanelAchievement/tabRoot/tabRoot/2");
		NCellAchievement cell = Array.Find(NPanelAchievement.self().grid.GetComponentsInChildren<NCellAchievement>(), c => c.attr.id == first.id);
		Assert.True(cell.data.canAcceptPrize);
		Play.tap(cell, "ButtonAccept");
		Assert.True(Play.until(() => GlVar.userInfor.crystal == crystal + first.Diamond));

		Assert.Equal(exp + first.Exp, GlVar.userInfor.lev);
		Assert.Contains(NPanelAchievement.self().grid.GetComponentsInChildren<NCellAchievement>(), c => c.attr.id == 2 && !c.data.canAcceptPrize);
		Play.login();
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
		Play.offline();
		Play.tap("PanelMain/ButtonActivity", 0.5f);

		Assert.IsType<NPanelActivity>(NPanelManager.topPanel);
		Assert.Equal(Play.loc("FirstRechargeAward"), NPanelActivity.self().lbTitle.text);
		Assert.Equal(Play.loc("Recharge"), NPanelActivity.self().lbButton.text);
		Play.tap("PanelActivity/ButtonProc", 0.5f);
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
			Play.online();
		}
		else
		{
			Play.offline();
		}
		Play.tap("PanelMain/ButtonActivity", 0.5f);
		// The ranking match's award, activity 3.
		Array.Find(NPanelActivity.self().grid.GetComponentsInChildren<NCellActivity>(), c => c.data.GID == 3).SendMessage("OnClick");
		Assert.Equal(Play.loc("RankingMatchAward"), NPanelActivity.self().lbTitle.text);
		Play.tap("PanelActivity/ButtonProc", 0.5f);

		if (online)
		{
			Assert.IsType<NPanelRanking>(NPanelManager.topPanel);
			Assert.True(Play.until(() => GlVar.ranks.Count > 0));
		}
		else
		{
			Assert.IsType<NPanelActivity>(NPanelManager.topPanel);
			Assert.Equal(Play.loc("NotWorkForTasteMode"), Play.alert());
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
		Play.online();
		long shield = GlVar.userInfor.protectTime = Utl.nowMS() + hoursLeft * 3600000L;
		GlVar.userInfor.crystal = crystal;
		Play.tap("PanelMain/BuyShield");
		tapGood("grid2", 0);
		Play.answer(true);
		Play.run(0.5f);

		Assert.Contains(Play.loc(toast), Play.toasts());
		Assert.Equal(toast == "CrystalNotEnough", NPanelShop2.self().PanelContent1.activeSelf);
		Assert.Equal(shield, GlVar.userInfor.protectTime);
		Assert.Equal(crystal, GlVar.userInfor.crystal);
	}

	/// <summary>
	/// Taste mode keeps shields, treasure boxes and gem packs behind its alert: nothing is bought.
	/// </summary>
	[Theory]
	[InlineData("shield")]
	[InlineData("box")]
	[InlineData("pack")]
	public void tasteModeKeepsShieldsBoxesAndPacksBehindItsAlert(string good)
	{
		Play.offline();
		long crystal = GlVar.userInfor.crystal;
		long shield = GlVar.userInfor.protectTime;
		if (good == "shield")
		{
			Play.tap("PanelMain/BuyShield");
			tapGood("grid2", 0);
		}
		else if (good == "box")
		{
			int cell = sell("x", 3, 100);
			Play.tap("PanelMain/ButtonShop");
			tapGood("gridRes", cell);
			Play.answer(true);
		}
		else
		{
			// The second good: the Pile of Gems, 500 crystal for money.
			Play.tap("PanelMain/ButtonShop");
			tapGood("gridRes", 1);
		}

		Assert.Equal(Play.loc("NotWorkForTasteMode"), Play.alert());
		Play.answer(false);
		Assert.IsType<NPanelShop2>(NPanelManager.topPanel);
		Assert.Equal(crystal, GlVar.userInfor.crystal);
		Assert.Equal(shield, GlVar.userInfor.protectTime);
	}

	/// <summary>
	/// The box a three-star battle brings (one kind of patch): left alone for its twenty seconds
	/// it opens a chest by itself and gives the patches, once: a tap on a chest after it gives none.
	/// </summary>
	[Fact]
	public void aTreasureBoxLeftAloneOpensAChestAfterTwentySeconds()
	{
		Play.offline();
		int had = pieces();
		NPanelTreasureBox.self().init(DBGIDS.pieces[0], 2);
		NPanelManager.showTopPanelImm(NPanelTreasureBox.self(), true, true);

		Play.run(19);
		Assert.Equal(had, pieces());
		Assert.False(NPanelTreasureBox.self().buttonClose.activeSelf);
		Play.run(2.5f);

		Assert.Equal(had + 2, pieces());
		Assert.True(NPanelTreasureBox.self().buttonClose.activeSelf);
		Play.tap("PanelTreasureBox/Box", 1.5f);
		Assert.Equal(had + 2, pieces());
	}

	/// <summary>
	/// Closing the box shows the tip about patches the first three times only.
	/// </summary>
	[Theory]
	[InlineData(2, true)]
	[InlineData(3, false)]
	public void closingTheBoxTellsOfThePatchesThreeTimes(int closedBefore, bool tip)
	{
		Play.offline();
		DBPrefs.setPlayerOpenBoxTimes(closedBefore);
		NPanelTreasureBox.self().init(DBGIDS.pieces[0], 2);
		NPanelManager.showTopPanelImm(NPanelTreasureBox.self(), true, true);
		Play.run(0.2f);
		Play.tap("PanelTreasureBox/Box");
		Play.run(1.5f);

		Play.tap("PanelTreasureBox/buttonClose");

		Assert.Equal(tip, NPanelTipsGuid.self().isActive);
		Assert.Equal(tip ? closedBefore + 1 : closedBefore, DBPrefs.getPlayerOpenBoxTimes());
	}
}
