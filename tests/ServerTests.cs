using System;
using System.Collections;
using Xunit;

/// <summary>
/// The online jobs against the server stand-in, started in-process on a free loopback port: the
/// requests go through the game's Net, the replies come back through Net.update (Main's pump) and
/// SeaWarServiceImp to the top panel, here the login screen as the host builds it.
/// </summary>
[Collection("Game")]
public class ServerTests : IDisposable
{
	public ServerTests()
	{
		Play.fresh(true, Play.serve());
		NPanelManager.showTopPanel(NPanelLoading.self());
	}

	public void Dispose()
	{
		Play.clean();
	}

	static void login(string account)
	{
		Assert.True(Net.connect());
		Net.loginUPlayer(account);
		Assert.Equal(0, Play.reply(CallSeaWarServiceI.const_LoginUPlayer));
	}

	static DBIslandGridCell building(int gid)
	{
		foreach (DictionaryEntry e in GlVar.islandInfor.layoutOfDock)
		{
			DBIslandGridCell cell = (DBIslandGridCell)e.Value;
			if (cell.gid == gid)
			{
				return cell;
			}
		}
		return null;
	}

	[Fact]
	public void aGuestLogsInBuildsCollectsAndFindsSomeoneToAttack()
	{
		login("rival");
		int rival = GlVar.userInfor.uid;
		long rivalGold = GlVar.islandInfor.gold;
		login(Utl.uuid());

		Assert.NotEqual(rival, GlVar.userInfor.uid);
		Assert.Equal(100, GlVar.userInfor.guid_step);
		DBIslandGridCell headquarters = GlVar.islandInfor.Headquarters;
		Assert.Equal(1, headquarters.lev);
		DBIslandGridCell mine = building(DBGIDS.GoldMine);
		Assert.NotNull(mine);
		Assert.True(GlVar.userInfor.maxBuidId >= mine.bid);

		GlVar.userInfor.maxBuidId++;
		Net.createBuilding(GlVar.userInfor.maxBuidId, DBGIDS.Cannon, headquarters.gIndex + 10, "g", 250, 0, 60000);
		Assert.Equal(0, Play.reply(CallSeaWarServiceI.const_CreateBuilding));

		Net.collectRes(mine.bid, "g", 100);
		Assert.Equal(0, Play.reply(CallSeaWarServiceI.const_HarvestRes));

		Net.findBeAttactPlayer("g", DBCFHeadquartersLevs.getbyGIDAndLev(1, 1).AttackCost, 0);
		Assert.Equal(0, Play.reply(CallSeaWarServiceI.const_FindBeAttactPlayer));
		Assert.Equal(rival, GlVar.targetUser.uid);
		Assert.NotNull(GlVar.targetIslandInfor.Headquarters);
		Assert.Equal(rivalGold, GlVar.targetIslandInfor.gold);
	}

	[Fact]
	public void theSameAccountGetsItsIslandBackAsItsRequestsLeftIt()
	{
		login("captain");
		int uid = GlVar.userInfor.uid;
		long gold = GlVar.islandInfor.gold;
		DBIslandGridCell headquarters = GlVar.islandInfor.Headquarters;
		DBIslandGridCell mine = building(DBGIDS.GoldMine);
		int bid = ++GlVar.userInfor.maxBuidId;
		Net.createBuilding(bid, DBGIDS.Cannon, headquarters.gIndex + 10, "g", 250, 0, 60000);
		Assert.Equal(0, Play.reply(CallSeaWarServiceI.const_CreateBuilding));
		Net.collectRes(mine.bid, "g", 100);
		Assert.Equal(0, Play.reply(CallSeaWarServiceI.const_HarvestRes));

		login("captain");

		Assert.Equal(uid, GlVar.userInfor.uid);
		Assert.Equal(bid, GlVar.userInfor.maxBuidId);
		Assert.Equal(gold - 250 + 100, GlVar.islandInfor.gold);
		DBIslandGridCell cannon = building(DBGIDS.Cannon);
		Assert.Equal(bid, cannon.bid);
		// Built up from level 0 for the minute it takes.
		Assert.Equal(0, cannon.lev);
		Assert.Equal(3, cannon.state);
		Assert.True(cannon.endCooldownMS > Utl.nowMS());
	}

	[Fact]
	public void aPlayerAloneFindsItsOwnIsland()
	{
		login("hermit");

		Net.findBeAttactPlayer("g", 10, 0);

		Assert.Equal(0, Play.reply(CallSeaWarServiceI.const_FindBeAttactPlayer));
		Assert.Equal(GlVar.userInfor.uid, GlVar.targetUser.uid);
		Assert.NotNull(GlVar.targetIslandInfor.Headquarters);
	}

	[Fact]
	public void refusalsComeBackAsCodesTheClientKnows()
	{
		login("spender");

		// More gold than the island has, and an id the island already uses.
		Net.createBuilding(GlVar.userInfor.maxBuidId + 1, DBGIDS.Cannon, 0, "g", (int)GlVar.islandInfor.gold + 1, 0, 60000);
		Assert.Equal(-1, Play.reply(CallSeaWarServiceI.const_CreateBuilding));
		Net.createBuilding(GlVar.userInfor.maxBuidId, DBGIDS.Cannon, 0, "g", 1, 0, 60000);
		Assert.Equal(-1, Play.reply(CallSeaWarServiceI.const_CreateBuilding));

		// A session the server doesn't know: the client is to log in again.
		CallSeaWarServiceI.__uid = 0;
		Net.collectRes(building(DBGIDS.GoldMine).bid, "g", 1);
		Assert.Equal(-8000, Play.reply(CallSeaWarServiceI.const_HarvestRes));
	}
}
