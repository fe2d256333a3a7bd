/*
 * Saves a user and an island through DBUtl under a fresh data path, reads them back and compares
 * their maps recursively with same(), down to the boxed type of each value. Further tests check
 * which island saveIsland actually writes in each game mode, that nothing is saved while an NPC
 * island is edited, and that taste mode's first island loads through GlVar.init. The constructor
 * gives each test an empty save folder and a starter island.
 */
using System;
using System.Collections;
using UnityEngine;
using Xunit;

/// <summary>
/// DBUtl's local data: the player's user and island saved under a fresh persistentDataPath and read
/// back with every type intact, only the player's own island saved, and taste mode's first island
/// loaded from StreamingAssets through GlVar.init.
/// </summary>
[Collection("Game")]
public class LocalDataTests : IDisposable
{
	public LocalDataTests()
	{
		// Every test starts with nothing saved, which is why getUser and getIsland first return
		// null.
		Play.fresh(false);
		GlVar.islandInfor = Play.starter();
	}

	public void Dispose()
	{
		Play.clean();
	}

	[Fact]
	public void aUserSavedIsReadBackWithEveryType()
	{
		Assert.Null(DBUtl.getUser());
		DBUser u = DBUser.instance(7, 8);
		u._version = 3;
		u.uname = "船长 Ann";
		u.lev = 460;
		// Five billion is past the int range, so the round trip must keep it a long.
		u.crystal = 5000000000L;
		u.swz = 1234;
		u.maxBuidId = 41;
		u.npcsStars[3] = 2;
		u.npcsGoldRes[3] = 250L;
		u.npcsOilRes[3] = 125;
		u.protectTime = DateTime.Now.Ticks / 10000;
		u.needLoginReward = true;
		DBHeroPatch patch = new DBHeroPatch();
		patch.gid = DBGIDS.LandDragon;
		patch.num = 12;
		u.heroPatchs[patch.gid] = patch;
		u.taskDaily["41"] = true;
		DBUtl.saveUser(u);
		same(u.ToMap(), DBUtl.getUser().ToMap(), "user");
	}

	[Fact]
	public void anIslandSavedIsReadBackWithEveryType()
	{
		Assert.Null(DBUtl.getIsland());
		DBIsland island = GlVar.islandInfor;
		island._version = 9;
		island.name = "船长的码头";
		island.icon = 2;
		island.lev = 120;
		island.gold = 3000000000L;
		island.oil = 777;
		island.lastProcObsTime = DateTime.Now.Ticks / 10000;
		island.skills[DBGIDS.AirRaidMagic] = Utl.int2Bio(2);
		DBIslandUnit ships = DBIslandUnit.instance(DBGIDS.Barbarian);
		ships.num = 15;
		ships.bid = 4;
		island.ships.Add(ships);
		DBBuildingFeatureTech tech = new DBBuildingFeatureTech();
		tech.techMapShip[DBGIDS.Barbarian] = 3;
		tech.currUpTechGid = DBGIDS.Archer;
		tech.finishUpgradeTime = island.lastProcObsTime + 60000;
		Play.cell(island, 2, DBGIDS.TechnologicalCenter, 100).buildingFeatures = tech;
		DBBuildingFeatureRes mine = new DBBuildingFeatureRes();
		mine.resProc = 321;
		mine.beginTime = island.lastProcObsTime;
		Play.cell(island, 3, DBGIDS.GoldMine, 150, 2, BState.Upgrading).buildingFeatures = mine;
		Play.cell(island, 4, DBGIDS.Arsenal, 200);
		// The island is first rebuilt through parse(ToMap()), so the saved map and the read-back
		// map have the shape parse produces.
		island = DBIsland.parse(island.ToMap());
		((DBHero)island.heros[DBGIDS.LandDragon]).state = DBHero.Living;
		GlVar.islandInfor = island;
		DBUtl.saveIsland(island);
		same(island.ToMap(), DBUtl.getIsland().ToMap(), "island");
	}

	/// <summary>
	/// Same types and values all the way down (boxed int and long, int and string keys, byte[]);
	/// the BIO2 reader gives its maps and lists as NewMap and NewList.
	/// </summary>
	static void same(object expected, object actual, string path)
	{
		if (expected == null)
		{
			Assert.True(actual == null, path + " should be null");
			return;
		}
		// Any Hashtable or ArrayList subtype matches. Every other value needs the exact same type,
		// so a boxed 250L read back as 250 fails.
		bool sameType = expected is Hashtable ? actual is Hashtable : (expected is ArrayList ? actual is ArrayList : expected.GetType() == actual?.GetType());
		Assert.True(sameType, path + ": " + expected.GetType() + " became " + actual);
		if (expected is Hashtable)
		{
			Hashtable e = (Hashtable)expected, a = (Hashtable)actual;
			Assert.True(e.Count == a.Count, path + " has " + a.Count + " keys, not " + e.Count);
			foreach (DictionaryEntry de in e)
			{
				Assert.True(a.ContainsKey(de.Key), path + " lost key " + de.Key + " (" + de.Key.GetType() + ")");
				same(de.Value, a[de.Key], path + "." + de.Key);
			}
		}
		else if (expected is ArrayList)
		{
			ArrayList e = (ArrayList)expected, a = (ArrayList)actual;
			Assert.True(e.Count == a.Count, path + " has " + a.Count + " items, not " + e.Count);
			for (int i = 0; i < e.Count; i++)
			{
				same(e[i], a[i], path + "[" + i + "]");
			}
		}
		else
		{
			// Arrays compare by reference under Equals, so byte[] values are compared byte by
			// byte.
			Assert.True(expected is byte[] ? ((byte[])expected).AsSpan().SequenceEqual((byte[])actual) : expected.Equals(actual), path + ": " + expected + " became " + actual);
		}
	}

	[Theory]
	[InlineData(GameMode.normal, 1, 777)]
	[InlineData(GameMode.fight, 2, 1000)]
	[InlineData(GameMode.fight, 1, 1000)]
	public void onlyThePlayersOwnIslandIsSaved(GameMode mode, int shownUid, long savedGold)
	{
		GlVar.islandInfor.gold = 1000;
		DBIsland shown = DBIsland.parse(GlVar.islandInfor.ToMap());
		shown.uid = shownUid;
		shown.gold = 777;
		GlVar.gameMode = mode;
		SIsland.self.data = shown;
		// In normal mode the shown island is saved: uid 1 and 777 gold. In fight mode the player's
		// own island is saved whatever uid is shown: uid 1 and 1000 gold.
		DBUtl.saveIsland(SIsland.self.data);
		DBIsland saved = DBUtl.getIsland();
		Assert.Equal(1, saved.uid);
		Assert.Equal(savedGold, saved.gold);
	}

	[Fact]
	public void nothingIsSavedWhileAnNpcIslandIsEdited()
	{
		// With the NPC edit flag set, saveIsland writes nothing.
		GlVar.isEditNPC = true;
		DBUtl.saveIsland(GlVar.islandInfor);
		Assert.Null(DBUtl.getIsland());
	}

	[Fact]
	public void tasteModesFirstIslandLoadsFromStreamingAssets()
	{
		StandIn.placeholder("Main", typeof(Main));
		GlVar.isTasteMode = true;
		GlVar.userInfor = null;
		GlVar.islandInfor = null;
		DBIsland got = null;
		// The island arrives through the callback after a load. The half-second wait lets it
		// finish; then the user is made with guid_step 1 and 2000 gems.
		GlVar.init(island => got = (DBIsland)island);
		StandIn.wait(0.5f);
		Assert.NotNull(got);
		Assert.NotNull(got.Headquarters);
		Assert.Equal(1, GlVar.userInfor.guid_step);
		Assert.Equal(2000, GlVar.userInfor.crystal);
	}
}
