using System;
using System.Collections;
using System.Linq;
using ServiceClientBuilder;
using UnityEngine;
using Xunit;

/// <summary>
/// The data beneath the jobs: the login's records turned into the client's (NetDataTrans), and
/// where the island lets a building stand.
/// </summary>
[Collection("Game")]
public class DataTests : IDisposable
{
	public DataTests()
	{
		Play.fresh(false);
	}

	public void Dispose()
	{
		Play.clean();
	}

	// The login's player record as the client keeps it: a step short of the guide's end starts the
	// guide again, login days count 1 to 7, the three kinds of hero patch are always there, and
	// daily tasks that are not a JSON object are none.
	[Theory]
	[InlineData(0, 7, "{\"41\":true}", 1, 7, true)]
	[InlineData(99, 8, "[41]", 1, 1, false)]
	[InlineData(100, 14, "", 100, 7, false)]
	public void theLoginsPlayerRecord(int step, int days, string tasks, int keptStep, int keptDays, bool taskDone)
	{
		NPlayer player = new NPlayer { guid_step = step, dayLogin = days, dayTasks = tasks, pieceHPNum = 4, pieceSpeedNum = 9 };

		DBUser user = NetDataTrans.transUser(player, null);

		Assert.Equal((keptStep, keptDays), (user.guid_step, user.continuousLoginDays));
		Assert.Equal(new[] { 4, 0, 9 }, new[] { 1, 2, 3 }.Select(g => ((DBHeroPatch)user.heroPatchs[g]).num));
		Assert.Equal(taskDone, MapEx.getBool(user.taskDaily, "41"));
		Assert.Empty(user.npcsStars);
	}

	// The login's buildings laid on the grid: every cell of the grid is there; a job under way
	// shows as an upgrade whatever state was sent; the tech centre holds its research, a mine its
	// output; where two records claim a cell the first stays, unless the later is the
	// headquarters.
	[Fact]
	public void theLoginsBuildingsOnTheGrid()
	{
		NPlayer player = new NPlayer { uid = 5, pname = "Ann", stored_gold = 700 };
		NBuilds builds = new NBuilds { builds = new ArrayList {
			new NBuild { client_id = 1, gid = DBGIDS.GoldMine, lvl = 2, pos_index = 100, state = BState.Idle, cooldown = 123, cur_pro_res = 50, pro_res_beg_time = 9 },
			new NBuild { client_id = 2, gid = DBGIDS.TechnologicalCenter, lvl = 1, pos_index = 200, state = BState.Idle, cur_up_tech_gid = DBGIDS.Barbarian, end_tech_up_time = 77 },
			new NBuild { client_id = 3, gid = DBGIDS.OilWell, lvl = 1, pos_index = 200, state = BState.Idle },
			new NBuild { client_id = 4, gid = DBGIDS.ObstructTree, lvl = 1, pos_index = 300, state = BState.Idle },
			new NBuild { client_id = 5, gid = DBGIDS.Headquarters, lvl = 1, pos_index = 300, state = BState.Idle },
		} };
		NTeches teches = new NTeches { techs = new ArrayList { new NTech { gid = DBGIDS.Barbarian, lvl = 3 } } };

		DBIsland island = NetDataTrans.transIsland(player, builds, teches, null, null, null, null);

		Assert.Equal(("Ann", 700L), (island.name, island.gold));
		Assert.Equal(62 * 62, island.layoutOfDock.Count);
		Assert.True(((DBIslandGridCell)island.layoutOfDock[0]).isFree);
		DBIslandGridCell mine = (DBIslandGridCell)island.layoutOfDock[100];
		Assert.Equal((1, BState.Upgrading, 50), (mine.bid, mine.state, ((DBBuildingFeatureRes)mine.buildingFeatures).resProc));
		DBIslandGridCell tech = (DBIslandGridCell)island.layoutOfDock[200];
		DBBuildingFeatureTech research = (DBBuildingFeatureTech)tech.buildingFeatures;
		Assert.Equal((2, DBGIDS.Barbarian, 77L, 3), (tech.bid, research.currUpTechGid, research.finishUpgradeTime, (int)research.techMapShip[DBGIDS.Barbarian]));
		Assert.Equal(5, ((DBIslandGridCell)island.layoutOfDock[300]).bid);
	}

	// The heroes sent are kept as the server has them (the spirit's damage with its sign turned,
	// a hero at rest living, any other status dead), and every hero not sent is there, locked.
	[Fact]
	public void theLoginsHeroes()
	{
		DBIsland island = new DBIsland();
		NHeros heros = new NHeros { lists = new ArrayList {
			new NHero { hgid = 1023, damage = 30, status = 0 },
			new NHero { hgid = DBGIDS.LandDragon, damage = 30, status = 1 },
		} };

		NetDataTrans.refreshHero(island, heros);

		DBHero spirit = (DBHero)island.heros[1023], dragon = (DBHero)island.heros[DBGIDS.LandDragon];
		Assert.Equal((-30, 1), (spirit.Damage, spirit.state));
		Assert.Equal((30, 2), (dragon.Damage, dragon.state));
		Assert.All(DBGIDS.heros.Where(g => g != 1023 && g != DBGIDS.LandDragon && DBCFWarUnit.getbyGIDAndLev(g, 1) != null),
			g => Assert.Equal(0, ((DBHero)island.heros[g]).state));
	}

	// Where a building may stand on the island (the terrain map "1"): ground buildings on the
	// ground, sea traps in the shallow sea, a defence on either, nothing in the deep sea or on a
	// taken cell; a wrong terrain tells the player which is right.
	[Theory]
	[InlineData(DBGIDS.GoldMine, 35.5f, 35.5f, null)]
	[InlineData(DBGIDS.Cannon, 29.5f, 16.5f, null)]
	[InlineData(DBGIDS.GoldMine, 29.5f, 16.5f, "ThisBuildingPlaceOnlyOnGround")]
	[InlineData(DBGIDS.Mine, 35.5f, 35.5f, "ThisBuildingPlaceOnlyOnShallowSea")]
	[InlineData(DBGIDS.Cannon, 5.5f, 5.5f, "ThisBuildingPlaceOnlyOnGroundAndShallowSea")]
	[InlineData(DBGIDS.GoldMine, 31.5f, 31.5f, "")]
	public void whereABuildingMayStand(int gid, float x, float z, string refusal)
	{
		Play.offline();
		bool free = SIsland.self.isSizeInFreeCell(new Vector3(x, 0, z), DBCFBuilding.getbyGIDAndLev(gid, 1), true);
		Assert.Equal(refusal == null, free);
		Assert.Equal(string.IsNullOrEmpty(refusal) ? string.Empty : Play.loc(refusal) + "\n", Play.toasts());
	}
}
