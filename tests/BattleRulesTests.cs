using System;
using System.Linq;
using ServiceClientBuilder;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle's rules through FBattle and FPublic, in the campaign's fight on the first pirate
/// island (a headquarters at level 1, two level-2 cannons, a gold and an oil storage at level 1:
/// seven levels) with the units the host builds from their prefabs; the campaign's and the
/// matchmaking's refusals; the path a ship sails; the ship pool.
/// </summary>
[Collection("Game")]
public class BattleRulesTests : IDisposable
{
	public void Dispose()
	{
		Play.clean();
	}

	/// <summary>
	/// East of the island, 11 from the gold storage and 15.8 from the nearer cannon.
	/// </summary>
	static readonly Vector3 east = new Vector3(46.5f, 0, 31.5f);

	/// <summary>
	/// The fight on NPC 1 with five ships at hand.
	/// </summary>
	static void fight()
	{
		Play.offline();
		Play.addShips(5);
		Assert.True(Play.attackNpc(1));
	}

	/// <summary>
	/// The defence's live buildings of that gid, as the shells of the ships destroy them.
	/// </summary>
	static void destroy(params int[] gids)
	{
		foreach (int gid in gids)
		{
			foreach (SUnit unit in FBattle.self.defense.buildings.ToArray())
			{
				if (unit.gid == gid)
				{
					unit.onHurt(unit.currHP);
					break;
				}
			}
		}
	}

	/// <summary>
	/// A star for the headquarters and one for each half of the levels destroyed, rounded down:
	/// two damage stars only at all seven.
	/// </summary>
	[Theory]
	[InlineData(new[] { DBGIDS.Headquarters }, 1, "14%")]
	[InlineData(new[] { DBGIDS.Cannon, DBGIDS.Cannon, DBGIDS.GoldStorage, DBGIDS.OilStorage }, 1, "85%")]
	[InlineData(new[] { DBGIDS.Headquarters, DBGIDS.Cannon, DBGIDS.Cannon }, 2, "71%")]
	[InlineData(new[] { DBGIDS.Headquarters, DBGIDS.Cannon, DBGIDS.Cannon, DBGIDS.GoldStorage, DBGIDS.OilStorage }, 3, "100%")]
	public void starsComeFromTheHeadquartersAndTheShareOfLevelsDestroyed(int[] gids, int stars, string shown)
	{
		fight();
		Assert.Equal(7, FBattle.self.buildingsLevCount);

		destroy(gids);

		Assert.Equal(stars, FBattle.self.result.stars);
		Assert.Equal(shown, Play.label("PanelFightBattle", "LabelPersent"));
	}

	/// <summary>
	/// The campaign's bookkeeping at the fight's end, a star won: the stars kept for an NPC only
	/// rise, and the next NPC opens only on a win over the one the player is up to (a lost fight
	/// is BattleTests').
	/// </summary>
	[Theory]
	[InlineData(1, 0, 1, 2)]
	[InlineData(2, 3, 3, 2)]
	public void theCampaignKeepsTheBestStarsAndOpensTheNextIslandOnAWin(int currNpc, int starsBefore, int starsAfter, int currAfter)
	{
		fight();
		GlVar.userInfor.currNpc = currNpc;
		GlVar.userInfor.npcsStars[1] = starsBefore;
		Play.tapAt(Play.sea);

		destroy(DBGIDS.Headquarters);
		Assert.True(Scene.click("PanelFightBattle/Exit"));

		Assert.IsType<NPanelFightResult>(NPanelManager.topPanel);
		Assert.Equal(starsAfter, GlVar.userInfor.npcsStars.getInt(1));
		Assert.Equal(currAfter, GlVar.userInfor.currNpc);
	}

	/// <summary>
	/// The patches the server names for a three-star win (its answer to the first ship) come in
	/// the treasure box once the stars are shown; two stars win none.
	/// </summary>
	[Theory]
	[InlineData(new[] { DBGIDS.Headquarters, DBGIDS.Cannon, DBGIDS.Cannon, DBGIDS.GoldStorage, DBGIDS.OilStorage }, true)]
	[InlineData(new[] { DBGIDS.Headquarters, DBGIDS.Cannon, DBGIDS.Cannon }, false)]
	public void aThreeStarWinOpensTheTreasureBoxWithThePatchesWon(int[] gids, bool opened)
	{
		fight();
		Play.tapAt(Play.sea);
		Net.service.onPveFightSpoils(new NEnergy() { egid = 2, num = 1 }, new ReturnStatus() { succ = 0 });

		destroy(gids);
		Assert.True(Scene.click("PanelFightBattle/Exit"));
		Assert.True(Play.until(() => NPanelFightResult.self().buttonExit.activeInHierarchy, 5));

		Assert.Equal(opened, NPanelTreasureBox.self().isActive);
	}

	/// <summary>
	/// Leaving before a ship is down is no fight: straight home, no result, no stars.
	/// </summary>
	[Fact]
	public void leavingBeforeAShipIsDownGoesStraightHome()
	{
		fight();

		Assert.True(Scene.click("PanelFightBattle/Exit"));
		Assert.True(Play.until(Play.onTop<NPanelMain>, 10));

		Assert.False(NPanelFightResult.self().isActive);
		Assert.Equal(GameMode.normal, GlVar.gameMode);
		Assert.Equal(5, DBUtl.totalShip());
	}

	/// <summary>
	/// Loot taken is capped by what the target has (NPC 1: 500 gold) and by the room left in the
	/// player's storages; once they are full nothing more is taken, though the loot offered still
	/// counts, and the target's label goes down by all of it.
	/// </summary>
	[Theory]
	[InlineData(1000, new[] { 300 }, 300)]
	[InlineData(1000, new[] { 300, 300 }, 500)]
	[InlineData(200, new[] { 300 }, 200)]
	[InlineData(0, new[] { 300 }, 0)]
	public void lootIsClampedByTheTargetsGoldAndTheStorageRoomLeft(int room, int[] robs, long looted)
	{
		Play.offline();
		Play.addShips(5);
		DBUtl.maxStoreRes(GlVar.islandInfor, out int maxGold, out int maxOil);
		GlVar.islandInfor.gold = maxGold - room;
		Assert.True(Play.attackNpc(1));

		foreach (int rob in robs)
		{
			FBattle.self.robRes("g", rob);
		}

		Assert.Equal(looted, FBattle.self.result.gold);
		Assert.Equal(robs.Sum(), FBattle.self.result.totalRobGold);
		Assert.Equal(Math.Max(0, 500 - robs.Sum()).ToString(), Play.label("PanelFightBattle", "lbtargetUserGold"));
	}

	/// <summary>
	/// A ship goes for the nearest building, unless it prefers a kind (DBGIDS.Giant: defences),
	/// which it goes for even when it is farther.
	/// </summary>
	[Theory]
	[InlineData(DBGIDS.Archer, DBGIDS.GoldStorage)]
	[InlineData(DBGIDS.Giant, DBGIDS.Cannon)]
	public void aShipTargetsTheNearestBuildingOrTheNearestOfTheKindItPrefers(int gid, int targetGid)
	{
		fight();

		SShip ship = FPublic.deployCharacter(gid, 1, 0, east, true);
		FBattle.self.offense.runShips.Add(ship);

		SUnit nearest = FPublic.getNearestUnit(ship, SGrid4Terrain.TerrainType.none);
		Assert.Equal(targetGid, nearest.gid);
		Assert.Same(nearest, ((SUnit)FPublic.getUnitsInScan(ship, 100)[0]));
		Assert.Same(nearest, ship.m_NearestUnit);
	}

	/// <summary>
	/// Ships go down only on the sea (or off the map), never on land.
	/// </summary>
	[Theory]
	[InlineData(31f, 31f, false)]
	[InlineData(14.5f, 27.5f, true)]
	[InlineData(-5f, 31f, true)]
	public void shipsArePutDownOnlyOnTheSea(float x, float z, bool deployed)
	{
		fight();

		Play.tapAt(new Vector3(x, 0, z));

		Assert.Equal(deployed ? 1 : 0, FBattle.self.offense.runShips.Count);
		Assert.Equal(deployed ? 4 : 5, DBUtl.totalShip());
	}

	[Fact]
	public void aSpellIsCastOnLandWhereNoShipMayGo()
	{
		Play.offline();
		Play.addShips(1);
		GlVar.islandInfor.skills[DBGIDS.AirRaidMagic] = Utl.int2Bio(1);
		Assert.True(Play.attackNpc(1));
		NPanelFightBattle.self().grid.transform.Find("00001").SendMessage("OnClick");

		Play.tapAt(new Vector3(31, 0, 31));

		Assert.Single(FBattle.self.offense.usedSpells);
		Assert.Equal(0, NPanelFightBattle.self().selectedCellWarShip.data.num);
	}

	[Fact]
	public void theCampaignWantsAShipFirstAndShowsHowToTrainOne()
	{
		Play.offline();

		Play.tap("PanelMain/ButtonPVE");

		Assert.IsType<NPanelMain>(NPanelManager.topPanel);
		Assert.True(NPanelGuidMask.self.isActive);
	}

	[Fact]
	public void tasteModeKeepsToTheFirstTwentyPirateIslandsAndOffersTheNetwork()
	{
		Play.offline();
		Play.addShips(5);
		// A player who has got as far as island 21.
		GlVar.userInfor.currNpc = 21;

		Assert.False(Play.attackNpc(21));

		Assert.IsType<NPanelNpcPirate>(NPanelManager.topPanel);
		Assert.True(NPanelAlert.self.isActive);
		Assert.Equal(GameMode.normal, GlVar.gameMode);
	}

	[Fact]
	public void tasteModeHasNoMatchmaking()
	{
		Play.offline();
		Play.addShips(5);

		Play.tap("PanelMain/ButtonPVP", 3);

		Assert.IsType<NPanelMain>(NPanelManager.topPanel);
		Assert.True(NPanelAlert.self.isActive);
		Assert.Equal(GameMode.normal, GlVar.gameMode);
	}

	/// <summary>
	/// SAIPath over the A* paths: a ship put down far out sails to where its gun reaches the nearest
	/// cannon, stops there and fires.
	/// </summary>
	[Fact]
	public void aShipSailsItsPathUntilItsTargetIsInRangeAndFires()
	{
		fight();
		Vector3 west = new Vector3(2.5f, 0, 31.5f);
		Play.tapAt(west);
		SShip ship = (SShip)FBattle.self.offense.runShips[0];

		Assert.True(Play.until(() => ship.aiPath.TargetReached, 20));

		SBuilding cannon = (SBuilding)ship.target;
		Assert.Equal(DBGIDS.Cannon, cannon.gid);
		Assert.True(ship.transform.position.x > west.x + 10);
		Assert.True(ship.inAttackRange(cannon));
		Play.run(2);
		Assert.True(cannon.currHP < cannon.attr.Hitpoints);
	}

	/// <summary>
	/// A ship that sinks goes back to its pool, and the next one put down is that ship again,
	/// afloat.
	/// </summary>
	[Fact]
	public void aSunkShipReturnsToThePoolAndIsPutDownAgain()
	{
		fight();
		Play.tapAt(Play.sea);
		SShip ship = (SShip)FBattle.self.offense.runShips[0];

		ship.onHurt(ship.currHP);
		// It sinks with its sounds, then leaves the battle.
		Play.run(1);
		Assert.False(FBattle.self.offense.runShips.Contains(ship));

		Play.tapAt(Play.sea);
		Assert.Same(ship, FBattle.self.offense.runShips[0]);
		Assert.False(ship.isDead);
		Assert.Equal(ship.Hitpoints(), ship.currHP);
	}
}
