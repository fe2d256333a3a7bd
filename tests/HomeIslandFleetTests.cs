using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Server;
using ServiceClientBuilder;
using UnityEngine;
using Xunit;

/// <summary>
/// The home island's fleet: ships trained in an arsenal, ship research, spells, heroes and their
/// strengthening, the storage overview.
/// </summary>
[Collection("Game")]
public class HomeIslandFleetTests : IDisposable
{
	public void Dispose()
	{
		Play.clean();
	}

	/// <summary>
	/// The ship cell of that kind on the arsenal's page, as the Produce action opened it.
	/// </summary>
	static NCellArsenal shipCell(int gid)
	{
		Play.tap(Play.unit(DBGIDS.Arsenal));
		Play.action("Produce");
		return Array.Find(NPanelArsenalTotal.currPage.gridShip.GetComponentsInChildren<NCellArsenal>(), c => c.data.gid == gid);
	}

	static int ships(int gid)
	{
		int num = 0;
		foreach (DBIslandUnit u in GlVar.islandInfor.ships)
		{
			num += u.gid == gid ? u.num : 0;
		}
		return num;
	}

	[Fact]
	public void shipsOrderedInTheArsenalArePaidForAndJoinTheFleetWhenTrained()
	{
		Play.offline(island => Play.cell(island, 1, DBGIDS.Arsenal, 1773));
		SBuildingArsenal arsenal = (SBuildingArsenal)Play.unit(DBGIDS.Arsenal);

		// A kind the arsenal's level does not make yet is refused.
		NCellArsenal locked = shipCell(DBGIDS.Archer);
		locked.gameObject.SendMessage("OnClick");
		Assert.Empty(arsenal.featureData.creatingShips);

		NCellArsenal marine = Array.Find(NPanelArsenalTotal.currPage.gridShip.GetComponentsInChildren<NCellArsenal>(), c => c.data.gid == DBGIDS.Barbarian);
		marine.gameObject.SendMessage("OnClick");
		marine.gameObject.SendMessage("OnClick");
		Play.run(0.2f);
		Assert.Equal(1000 - 2 * 25, GlVar.islandInfor.oil);
		Assert.Equal(0, ships(DBGIDS.Barbarian));

		// 20 seconds each.
		Play.run(2 * 20 + 2);
		Assert.Equal(2, ships(DBGIDS.Barbarian));
		Assert.Equal("2/20", NPanelArsenalTotal.currPage.LabelCurSpace.text);
	}

	/// <summary>
	/// A ship cell held down orders ship after ship, faster and faster, until let go; the release
	/// orders no more.
	/// </summary>
	[Fact]
	public void aLongPressInTheArsenalOrdersShipAfterShip()
	{
		Play.offline(island => Play.cell(island, 1, DBGIDS.Arsenal, 1773));
		GameObject marine = shipCell(DBGIDS.Barbarian).gameObject;

		Assert.True(Scene.press(marine));
		Play.run(1.5f);
		Assert.True(Scene.release(marine));
		Play.run(0.5f);
		Assert.Equal(1000 - 5 * 25, GlVar.islandInfor.oil);
	}

	[Fact]
	public void aGuestsShipsAreFinishedWithGemsAndTheServerAgrees()
	{
		Play.online();
		long crystal = GlVar.userInfor.crystal;
		int before = ships(DBGIDS.Barbarian);
		shipCell(DBGIDS.Barbarian).gameObject.SendMessage("OnClick");
		Assert.Equal(0, Play.reply(CallSeaWarServiceI.const_ProduceArmy));
		Play.run(0.2f);
		Assert.True(Scene.click("panelArsenal/ButtonProc"));
		Assert.Equal(0, Play.reply(CallSeaWarServiceI.const_FastFinishProduceArmy));
		Play.run(0.2f);

		Assert.Equal(before + 1, ships(DBGIDS.Barbarian));
		Assert.True(GlVar.userInfor.crystal < crystal);
	}

	/// <summary>
	/// Finishing the queue with gems pays for the time still to run, as the button shows: five
	/// ships of 240 s, 200 s into the first, leave 1000 s (1 gem), not the whole 1200 s (2 gems).
	/// </summary>
	[Fact]
	public void shipsFinishedWithGemsCostOnlyTheTimeLeft()
	{
		Play.offline(island =>
		{
			DBIslandUnit training = DBIslandUnit.instance(DBGIDS.Balloon);
			training.num = 5;
			training.bid = 1;
			DBBuildingFeatureArsenal queue = new DBBuildingFeatureArsenal() { creatingShips = new ArrayList { training } };
			queue.startCooldownTime = Utl.nowMS() - 200 * 1000;
			Play.cell(island, 1, DBGIDS.Arsenal, 1773, 6).buildingFeatures = queue;
		});
		long crystal = GlVar.userInfor.crystal;
		shipCell(DBGIDS.Balloon);
		Play.run(1.5f);
		Assert.Equal("1", NPanelArsenalTotal.currPage.lbButtonProc.text);

		Assert.True(Scene.click("panelArsenal/ButtonProc"));
		Assert.Equal(crystal - 1, GlVar.userInfor.crystal);
		Assert.Equal(5, ships(DBGIDS.Balloon));
	}

	/// <summary>
	/// A headquarters at level 4 (spells, research), a tech centre and an oil storage with 6000 oil.
	/// </summary>
	static void researchIsland(DBIsland island)
	{
		((DBIslandGridCell)island.layoutOfDock[1953]).lev = 4;
		Play.cell(island, 1, DBGIDS.TechnologicalCenter, 1773);
		Play.cell(island, 2, DBGIDS.OilStorage, 2322, 3);
		island.oil = 6000;
	}

	static void research(int gid)
	{
		NPanelTechCenter centre = NPanelTechCenter.self();
		Array.Find(centre.grid.GetComponentsInChildren<NCellUnit>(), c => ((SubUnitSimple)c.data).gid == gid).gameObject.SendMessage("OnClick");
		Play.run(0.2f);
		Play.tap("PanelUnitInfor/ButtonProc");
	}

	[Fact]
	public void aShipIsResearchedOneAtATimeAndFinishedWithGems()
	{
		Play.offline(researchIsland);
		Play.tap(Play.unit(DBGIDS.TechnologicalCenter));
		Play.action("Study");

		// Marines to level 2: 5000 oil and 6 hours.
		research(DBGIDS.Barbarian);
		DBBuildingFeatureTech tech = GlVar.islandInfor.TechCenterFeature;
		Assert.Equal(1000, GlVar.islandInfor.oil);
		Assert.Equal(DBGIDS.Barbarian, tech.currUpTechGid);
		Assert.Equal("Researching Marine level 2", NPanelTechCenter.self().label1.text);

		// The centre is busy: another ship waits.
		research(1016);
		Assert.Equal(DBGIDS.Barbarian, tech.currUpTechGid);
		Play.tap("panelAlert/Ok");

		Play.tap("PanelTechCenter/ButtonImmed");
		Assert.Equal(2, (int)tech.techMapShip[DBGIDS.Barbarian]);
		Assert.Equal(0, tech.currUpTechGid);
		Assert.Equal(2000 - DBUtl.timeToGems(6 * 3600), GlVar.userInfor.crystal);
	}

	[Fact]
	public void aSpellIsBoughtUpToWhatTheHeadquartersAllows()
	{
		Play.offline(researchIsland);
		Play.tap("PanelMain/Skill");
		NCellSkill airRaid = Array.Find(NPanelSkill.self().grid.GetComponentsInChildren<NCellSkill>(), c => c.data.GID == DBGIDS.AirRaidMagic);
		NCellSkill cure = Array.Find(NPanelSkill.self().grid.GetComponentsInChildren<NCellSkill>(), c => c.data.GID == DBGIDS.CureMagic);

		// 7500 oil: the island has 6000, gems make up the rest; taste mode adds the spell at once.
		airRaid.gameObject.SendMessage("OnClick");
		Play.run(0.2f);
		Assert.True(Scene.click("PanelCrystalExchange/OK"));
		Assert.Equal(1, Utl.bio2Int(MapEx.getBytes(GlVar.islandInfor.skills, DBGIDS.AirRaidMagic)));
		Assert.Equal(2000 - DBUtl.resToGems(1500), GlVar.userInfor.crystal);

		// The headquarters at level 4 allows one air raid and no cure.
		airRaid.gameObject.SendMessage("OnClick");
		cure.gameObject.SendMessage("OnClick");
		Play.run(0.2f);
		Assert.IsType<NPanelSkill>(NPanelManager.topPanel);
		Assert.Equal(1, Utl.bio2Int(MapEx.getBytes(GlVar.islandInfor.skills, DBGIDS.AirRaidMagic)));
		Assert.Equal(0, Utl.bio2Int(MapEx.getBytes(GlVar.islandInfor.skills, DBGIDS.CureMagic)));
	}

	/// <summary>
	/// The hero door's pets, and a tap on the hero's cell confirmed.
	/// </summary>
	static void summon(int gid)
	{
		Play.tap(Play.unit(DBGIDS.CallHeroDoor));
		Play.action("Pet");
		Array.Find(NPanelHero.self().grid.GetComponentsInChildren<NCellHero>(), c => c.data.gid == gid).gameObject.SendMessage("OnClick");
		Play.run(0.2f);
		Assert.True(Scene.click("panelAlert/Ok"));
	}

	[Fact]
	public void aGuestSummonsAHeroForGemsAndItComesOutOnTheIsland()
	{
		Play.online();
		long crystal = GlVar.userInfor.crystal;
		summon(DBGIDS.LandDragon);
		Assert.Equal(0, Play.reply(CallSeaWarServiceI.const_BuyHero));
		Play.run(0.2f);

		Assert.Equal(1, ((DBHero)GlVar.islandInfor.heros[DBGIDS.LandDragon]).state);
		Assert.Equal(crystal - 380, GlVar.userInfor.crystal);
		Assert.IsType<SHeroDragon>(SIsland.self.ships[SIsland.self.ships.Count - 1]);
	}

	// Online, a fallen hero whose downtime is over at the next login comes back once: the altar
	// shows it ready, and no second revive is refused.
	[Fact]
	public void aFallenHerosTimeOverItIsReadyAtTheNextLogin()
	{
		Play.online();
		summon(DBGIDS.LandDragon);
		Assert.Equal(0, Play.reply(CallSeaWarServiceI.const_BuyHero));
		Net.deadHero(DBGIDS.LandDragon);
		Assert.Equal(0, Play.reply(CallSeaWarServiceI.const_DeadHero));
		// The server's clock can't be moved on: its record of the fall goes back by the downtime.
		object service = typeof(GameServer).GetField("service", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Play.server);
		Player player = ((List<Player>)service.GetType().GetField("players", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service))[0];
		((NHero)player.heros[DBGIDS.LandDragon]).deadTime -= 1800 * 1000L;

		Play.login();
		Play.run(1);
		Assert.Equal(DBHero.Living, ((DBHero)GlVar.islandInfor.heros[DBGIDS.LandDragon]).state);
		Play.tap(Play.unit(DBGIDS.CallHeroDoor));
		Play.action("Pet");
		Play.run(0.5f);

		NCellHero cell = Array.Find(NPanelHero.self().grid.GetComponentsInChildren<NCellHero>(), c => c.data.gid == DBGIDS.LandDragon);
		Assert.Equal((Utl.getLocString("HeroEnergyOK"), ""), (cell.LabelPublic.text, Play.toasts()));
	}

	[Fact]
	public void nineLifePatchesStrengthenAGuestsHeroPayingTheGoldShortWithGems()
	{
		Play.online();
		summon(DBGIDS.LandDragon);
		Assert.Equal(0, Play.reply(CallSeaWarServiceI.const_BuyHero));
		// A box of 90 patches from the gem shop (a third or so of each kind), which the player's
		// record shows from the next login.
		Net.buyTreasureBox(100, 90);
		Assert.Equal(0, Play.reply(CallSeaWarServiceI.const_OpenTreasureBox));
		Play.login();
		DBHeroPatch life = (DBHeroPatch)GlVar.userInfor.heroPatchs[1];
		int patches = life.num;
		DBHero dragon = (DBHero)GlVar.islandInfor.heros[DBGIDS.LandDragon];
		int hitpoints = dragon.Hitpoints;

		Play.tap(Play.unit(DBGIDS.CallHeroDoor));
		Play.action("Strengthen");
		// 10000 gold and oil for the first; the island has less, the rest is in gems.
		Play.tap("heroPatch1/ButtonStrengthen");
		Assert.True(Scene.click("panelAlert/Ok"));
		Assert.Equal(0, Play.reply(CallSeaWarServiceI.const_AddHeroEnergy));
		Play.run(0.2f);

		Assert.Equal(patches - 9, life.num);
		Assert.Equal(hitpoints + 100, dragon.Hitpoints);
	}

	[Fact]
	public void theStorageOverviewListsTheShipsInStock()
	{
		Play.offline(island =>
		{
			Play.cell(island, 2, DBGIDS.Arsenal, 1773);
			island.ships.Add(new DBIslandUnit() { type = SType.TShip, gid = DBGIDS.Barbarian, lev = 1, num = 7, bid = 2 });
		});
		Play.tap(Play.unit(DBGIDS.Arsenal));
		Play.action("Ships");
		Assert.True(Play.onTop<NPanelStorage>());
		NCellUnit cell = NPanelStorage.self().gridShips.GetComponentsInChildren<NCellUnit>()[0];
		Assert.Equal(DBGIDS.Barbarian, ((SubUnitSimple)cell.data).gid);
		Assert.Equal("7", ((SubUnitSimple)cell.data).text1);
	}
}
