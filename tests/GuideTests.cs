using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The new-player guide and its mini-guides, the advisor's and the workers' tips, the level-up
/// celebration, the settings, the NPC island editor, the explore mini-game, the building-done
/// notices and the build's channel, as the player reaches them offline.
/// </summary>
[Collection("Game")]
public class GuideTests : IDisposable
{
	readonly string assets = StandIn.dataPath;

	public void Dispose()
	{
		if (StandIn.dataPath != assets)
		{
			Directory.Delete(StandIn.dataPath, true);
			StandIn.dataPath = assets;
		}
		Play.clean();
	}

	/// <summary>
	/// Moves a dialogue on once its line is in, as a tap before that is ignored.
	/// </summary>
	static void talk()
	{
		NPanelRoleTalking talking = NPanelRoleTalking.self();
		Assert.True(Play.until(() => talking.contentLeft.activeInHierarchy || talking.contentRight.activeInHierarchy));
		Play.tap("PanelRoleTalking", 2f);
	}

	// The guide's first lesson: the dialogue, the shop, a cannon at the guide's spot, finished at
	// once, and the pirates it shoots down; taste mode counts the guide done at the first instant
	// build. The starter island never grows an obstacle where the guide builds.
	[Fact]
	public void theGuideBuildsACannonThatBeatsThePirates()
	{
		Play.fresh(false);
		Assert.True(Scene.start());
		talk();
		talk();
		for (int i = 0; i < 5; i++)
		{
			// The shop, its defence tab, the cannon, OK, and "finish now".
			Play.tap("PanelGuidMask/leakRoot/leakRoot/Leakage", 2f);
		}
		SBuilding cannon = (SBuilding)Assert.Single(SIsland.self.defenses);
		Assert.Equal((DBGIDS.Cannon, 1, BState.Idle), (cannon.gid, cannon.data.lev, cannon.data.state));
		Assert.Equal(new Vector3(35.5f, 0, 35.5f), cannon.transform.position);
		Assert.True(GlVar.userInfor.guid_step > NPanelGuidMask.lastNewGuidSteps);

		talk();
		Play.run(20);

		Assert.Equal(GameMode.normal, GlVar.gameMode);
		Assert.Empty(FBattle.self.offense.runShips);
		Assert.IsType<NPanelRoleTalking>(NPanelManager.topPanel);
		Assert.Contains(Play.loc(DBCFTalking.getbyID(4).ContentKey), Scene.show());
	}

	// Taste mode keeps what the guide did when the game is left: the next start has the crystals the
	// instant build took and the experience it gave, past the guide.
	[Fact]
	public void tasteModeKeepsTheGuideOnQuit()
	{
		string saved = Play.fresh(false);
		Assert.True(Scene.start());
		talk();
		talk();
		for (int i = 0; i < 5; i++)
		{
			Play.tap("PanelGuidMask/leakRoot/leakRoot/Leakage", 2f);
		}
		(long, int) kept = (GlVar.userInfor.crystal, GlVar.userInfor.lev);
		Assert.True(kept.Item1 < 2000 && kept.Item2 > 0);
		StandIn.quit();

		Play.fresh(false, saved: saved);
		Assert.True(Scene.start());
		Assert.Equal(kept, (GlVar.userInfor.crystal, GlVar.userInfor.lev));
		Assert.IsType<NPanelMain>(NPanelManager.topPanel);
	}

	// The advisor's "collect" mini-guide points at a mine with output to collect, and a tap through
	// its hole collects it.
	[Fact]
	public void theCollectGuideLeadsToAMineReadyToCollect()
	{
		Play.offline(island =>
		{
			island.gold = 100;
			Play.mine(island, 2389);
		});
		SBuilding mine = SIsland.self.getBuildingByBID(1);
		Assert.Equal(BState.Collect, mine.data.state);

		NPanelGuidMask.self.init4CollectRes(false, true);
		NPanelManager.showPanel(NPanelGuidMask.self);
		Play.run(0.5f);
		Assert.Same(mine.transform, NPanelGuidMask.self.leakRoot.target);
		Play.tap("PanelGuidMask/leakRoot/leakRoot/Leakage", 2f);

		Assert.Equal(BState.Idle, mine.data.state);
		Assert.Equal(100 + 200, GlVar.islandInfor.gold);
	}

	// The advisor says one of the lines whose condition holds (one always does); a worker at a
	// building one of the builders' lines or a tip. A tap closes the tip.
	[Fact]
	public void theAdvisorAndAWorkerGiveTips()
	{
		Play.offline();
		Play.buy("ButtonDefense", DBGIDS.Cannon);

		((SWoman)SIsland.self.womans[0]).gameObject.SendMessage("OnClick");
		Play.run(2);
		NPanelTipsGuid tips = Assert.IsType<NPanelTipsGuid>(NPanelManager.topPanel);
		Assert.Contains(tips.LabelContentLeft.text, Enumerable.Range(1, 14).Select(i => Play.loc("WomanTalk" + i)));
		Assert.IsType<SWoman>(tips.sp_roleLeft);
		Play.tap("PanelTipsGuid", 2f);
		Assert.IsType<NPanelMain>(NPanelManager.topPanel);

		((SWorker)SIsland.self.workers[0]).gameObject.SendMessage("OnClick");
		Play.run(2);
		Assert.Same(tips, NPanelManager.topPanel);
		IEnumerable<string> builders = Enumerable.Range(1, 12).Select(i => Play.loc("WorkerTalk" + i));
		IEnumerable<string> hints = DBCFTipsData.datas.Cast<DBTips>().Select(t => Play.loc(t.GID));
		Assert.Contains(tips.LabelContentLeft.text, builders.Concat(hints));
		Assert.IsType<SWorker>(tips.sp_roleLeft);
	}

	// A building finished raises the player's experience; the first time it makes a new level the
	// celebration shows, once, and closes by itself; a purchase after it is finished.
	[Fact]
	public void aNewLevelIsCelebratedOnce()
	{
		Play.offline();
		GlVar.userInfor.lev = 45;
		Assert.Equal(1, DBPrefs.getPlayerOldLev());
		SBuilding cannon = Play.buy("ButtonDefense", DBGIDS.Cannon);
		Assert.Equal(0, cannon.data.lev);

		Play.run(61);

		Assert.Equal(1, cannon.data.lev);
		Assert.IsType<NPanelPlayerLevUp>(NPanelManager.topPanel);
		Assert.Equal(2, DBPrefs.getPlayerOldLev());
		Assert.True(Play.until(Play.onTop<NPanelMain>, 5f));
		NPanelMain._self.refreshRes();
		Assert.Equal(0, Play.buy("ButtonDefense", DBGIDS.Cannon).data.lev);
		Assert.Equal(2, SIsland.self.defenses.Count);
	}

	// The settings: music and sound off, ticked, are kept and shown again; music off silences the
	// sea; the night overlay; the backplate's tap closes the panel, and is gone under the main panel.
	[Fact]
	public void theSettingsSwitchSoundAndKeepIt()
	{
		Play.offline();
		Play.tap("PanelMain/ButtonSetting", 0.5f);
		NPanelSetting setting = Assert.IsType<NPanelSetting>(NPanelManager.topPanel);
		Assert.True(setting.CheckboxMusic.isChecked);
		Assert.True(setting.CheckboxSound.isChecked);

		Assert.False(Cfg.self.Sprite_night.activeSelf);
		Play.tap("PanelSetting/CheckboxMusic");
		Play.tap("PanelSetting/CheckboxSound");
		Play.tap("PanelSetting/CheckboxNight");

		Assert.Equal(0, PlayerPrefs.GetInt("musicSwitch", 1));
		Assert.False(Cfg.self.s_sea_audio.isPlaying);
		Assert.True(Cfg.self.Sprite_night.activeSelf);
		Play.tap("PanelBackplate", 0.5f);
		Assert.True(Play.onTop<NPanelMain>());
		Assert.False(Scene.click("PanelBackplate"));
		Play.tap("PanelMain/ButtonSetting", 0.5f);
		Assert.False(setting.CheckboxMusic.isChecked);
		Assert.False(setting.CheckboxSound.isChecked);
	}

	// The NPC island editor, a tool of the Unity editor (its rows are hidden in a player), at its
	// handlers: with editing on, a level loads in place of the player's island, is given gold and
	// saved as a level file after the confirmation, and loads back as saved.
	[Fact]
	public void theNpcEditorLoadsEditsAndSavesALevel()
	{
		string copy = Directory.CreateTempSubdirectory("assets-").FullName;
		foreach (string file in Directory.GetFiles(assets, "*", SearchOption.AllDirectories))
		{
			string to = Path.Combine(copy, Path.GetRelativePath(assets, file));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(file, to);
		}
		StandIn.dataPath = copy;
		Play.offline();
		Play.tap("PanelMain/ButtonSetting", 0.5f);
		NPanelSetting setting = NPanelSetting.self();
		Assert.False(setting.npcSettings.activeSelf);

		setting.gameObject.SendMessage("OnActivateEditNPC", true);
		setting.InputNpcNo.text = "1";
		setting.gameObject.SendMessage("OnClickButtonLoadNpc");
		Play.run(3);
		Assert.True(GlVar.isEditNPC);
		Assert.Equal("Npc1", SIsland.self.data.name);
		Assert.Equal(new[] { 2, 2 }, SIsland.self.defenses.Cast<SBuilding>().Select(b => b.data.lev));
		// The editor's actions, named in the language chosen: a level down and a delete.
		setting.gameObject.SendMessage("OnClickChinese");
		SBuilding defense = (SBuilding)SIsland.self.defenses[0];
		Play.tap(defense);
		Play.action("降级");
		Assert.Equal(1, defense.data.lev);
		Play.action("删除");
		setting.gameObject.SendMessage("OnClickEnglish");
		Assert.Equal(new[] { 2 }, SIsland.self.defenses.Cast<SBuilding>().Select(b => b.data.lev));

		setting.InputNpcNo.text = "99";
		setting.inputGold.text = "12345";
		setting.gameObject.SendMessage("OnClickButtonSaveNpc");
		Play.run(0.2f);
		Assert.False(File.Exists(copy + "/StreamingAssets/npc/99.npc"));
		Play.tap("panelAlert/Ok", 0.2f);
		setting.gameObject.SendMessage("OnClickButtonLoadNpc");
		Play.run(3);
		Assert.Equal(("Npc1", 12345L), (SIsland.self.data.name, SIsland.self.data.gold));
	}

	// The treasure hunt behind the island's portal, which the island always hides (shown here): the
	// portal switches to the
	// hunt, Play lays the level's hills and three curves of coins around the ship and starts the
	// clock; when it runs out the coins left go back to their pool; Exit goes home.
	[Fact]
	public void theTreasureHuntLaysItsCoinsAndEndsWithTheClock()
	{
		Play.offline();
		SExpCfg hunt = SExpCfg.self;
		SExplorePlayer ship = SExplorePlayer.self;
		Cfg.self.s_portals.gameObject.SetActive(true);
		Play.tap("Portals/Portal", 0.5f);
		Assert.Equal(GameMode.explore, GlVar.gameMode);
		Assert.False(SIsland.self.gameObject.activeSelf);
		Assert.IsType<UIPExploreStart>(NPanelManager.topPanel);

		Play.tap("PanelExploreStart/ButtonPlay", 0.5f);
		UIPExploreMain panel = Assert.IsType<UIPExploreMain>(NPanelManager.topPanel);
		Transform[] coins = hunt.goldsRoot.transform.Cast<Transform>().ToArray();
		Assert.Equal(GLExpvar.maxGoldTimes * GLExpvar.maxGoldNum, coins.Length);
		Assert.All(coins, c => Assert.Equal(0, c.position.y));
		// A new player hunts at level 1: four minutes.
		Assert.Equal(1, ship.data.lev);
		Assert.Equal(DBCFLevCfg.getbyLev(1).ObsNum, hunt.hillsRoot.transform.childCount);
		Assert.Equal("240s", panel.labelTime.text);

		// The coin that brings the gold up to the next level goes back to its pool like the others.
		SCellGold coin = coins[0].GetComponent<SCellGold>();
		ship.data.gold = ship.mAttr.NeedGold - GLExpvar.goldRate;
		ship.transform.position = coin.transform.position;
		Play.run(2);
		Assert.Equal(2, ship.data.lev);
		Assert.False(coin.gameObject.activeSelf);

		Play.run(250);
		Assert.DoesNotContain(coins, c => c.gameObject.activeSelf);
		// The hills the ship left behind were laid round it again: none waits in the pool.
		Assert.NotSame(hunt.hillsRoot.transform, GLExpvar.cellHillPool.borrowObject().transform.parent);
		Play.tap("PanelExploreMain/Exit", 3);
		Assert.Equal(GameMode.normal, GlVar.gameMode);
		Assert.True(SIsland.self.gameObject.activeSelf);
		Assert.IsType<NPanelMain>(NPanelManager.topPanel);
	}

	// An upgrade schedules the device's notice of its end; finishing it with gems cancels the
	// notice. A host without a notification service writes both to the log.
	[Fact]
	public void anUpgradeSchedulesItsDoneNoticeAndFinishingNowCancelsIt()
	{
		Play.offline();
		SBuilding hq = SIsland.self.headquarters;
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try
		{
			Play.tap(hq);
			Play.action("Upgrade", 0.5f);
			Play.tap("PanelBuildingInfor/buttonUpgrade", 0.5f);
			Assert.Contains("PushMsgLocal: " + Play.loc(hq.nameKey) + " " + hq.data.bid + " done in ", log.ToString());
			Assert.DoesNotContain("PushMsgLocal: cancelled", log.ToString());

			Play.tap(hq);
			Play.action("Immediate", 0.5f);
			Assert.Equal(2, hq.data.lev);
			Assert.Contains("PushMsgLocal: cancelled " + hq.data.bid, log.ToString());
		}
		finally
		{
			Console.SetOut(console);
		}
	}

	// The build's channel picks the gem packs the shop sells: the channel's own, less the closed.
	[Fact]
	public void theShopSellsTheChannelsGemPacks()
	{
		Play.offline();
		Cfg.self.chlType = ChlType.ND91AND;
		Play.tap("PanelMain/BuyCrystal", 0.5f);
		NPanelShop2 shop = Assert.IsType<NPanelShop2>(NPanelManager.topPanel);
		DBShopRes[] sold = shop.gridRes.GetComponentsInChildren<NCellResGoods>().Select(c => c.data).ToArray();
		Assert.Equal(DBCFShopResData.datas.Cast<DBShopRes>().Where(g => g.Market == ChlType.ND91AND && !g.Closed), sold);
		Assert.NotEmpty(sold);
	}
}
