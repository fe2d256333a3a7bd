using System;
using System.Collections;
using System.IO;
using BIO2;
using ServiceClientBuilder;
using UnityEngine;

/// <summary>
/// The game's rules over the player's data and the config tables, and the local store: the
/// player's user and island under Application.persistentDataPath, the NPC islands and the
/// prologue's fight record under StreamingAssets. Everything is stored as the BIO2 form of the
/// records' maps, which keeps every CLR type (int and long, int keys, byte[], double).
/// </summary>
public static class DBUtl
{
	#region local data

	static string userPath { get { return Application.persistentDataPath + "/user.dat"; } }
	static string islandPath { get { return Application.persistentDataPath + "/island.dat"; } }

	public static void saveUser(DBUser u)
	{
		writeMap(userPath, u.ToMap());
	}

	/// <summary>
	/// null when nothing is saved yet.
	/// </summary>
	public static DBUser getUser()
	{
		Hashtable map = readMap(userPath);
		return map == null ? null : DBUser.parse(map);
	}

	/// <summary>
	/// Saves the player's own island only. Callers also pass SIsland.self.data, which away from home
	/// is the island shown (an enemy's, or a copy of one's own in an offline fight); then the
	/// player's GlVar.islandInfor is saved instead. Nothing is saved while an NPC island is edited.
	/// </summary>
	public static void saveIsland(DBIsland island)
	{
		if (GlVar.isEditNPC)
		{
			return;
		}
		bool isOwn = island != null && island.uid == GlVar.islandInfor.uid && isHome();
		writeMap(islandPath, (isOwn ? island : GlVar.islandInfor).ToMap());
	}

	/// <summary>
	/// The NPC editor's save: the island to a level file, in the form getNPCIsland reads.
	/// </summary>
	public static void saveIsland(string path, DBIsland island)
	{
		writeMap(path, island.ToMap());
	}

	/// <summary>
	/// null when nothing is saved yet. DBIsland.parse needs the scene's grid (SIsland.self).
	/// </summary>
	public static DBIsland getIsland()
	{
		Hashtable map = readMap(islandPath);
		return map == null ? null : DBIsland.parse(map);
	}

	/// <summary>
	/// Reads an NPC island from StreamingAssets through WWW (inside the apk on Android) and always
	/// calls onDone: with the island, or with null when the file is missing.
	/// </summary>
	public static IEnumerator getNPCIsland(string path, DelegateWithParam onDone)
	{
		WWW www = new WWW(fileUrl(path));
		yield return www;
		Hashtable map = readMap(www);
		onDone(map == null ? null : DBIsland.parse(map));
	}

	public static void saveFightData(string path, DBBattle b)
	{
		writeMap(path, b.toMap());
	}

	/// <summary>
	/// Reads a recorded fight (DBBattle) from StreamingAssets like getNPCIsland; null when missing.
	/// </summary>
	public static IEnumerator getFightData(string path, DelegateWithParam onDone)
	{
		WWW www = new WWW(fileUrl(path));
		yield return www;
		Hashtable map = readMap(www);
		onDone(map == null ? null : DBBattle.parse(map));
	}

	static string fileUrl(string path)
	{
		return path.Contains("://") ? path : "file://" + path;
	}

	static void writeMap(string path, Hashtable map)
	{
		MemoryStream s = new MemoryStream();
		B2OutputStream.writeObject(s, map);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllBytes(path, s.ToArray());
	}

	static Hashtable readMap(string path)
	{
		return File.Exists(path) ? (Hashtable)B2InputStream.readObject(new MemoryStream(File.ReadAllBytes(path))) : null;
	}

	static Hashtable readMap(WWW www)
	{
		return string.IsNullOrEmpty(www.error) ? (Hashtable)B2InputStream.readObject(new MemoryStream(www.bytes)) : null;
	}

	/// <summary>
	/// The player is at home: the island shown, if any, is the player's own.
	/// </summary>
	public static bool isHome()
	{
		return GlVar.gameMode == GameMode.normal
			&& (SIsland.self == null || SIsland.self.data == null || SIsland.self.data.uid == GlVar.islandInfor.uid);
	}

	/// <summary>
	/// The player's island as it stands: the scene's working copy at home, else GlVar.islandInfor.
	/// </summary>
	static DBIsland homeIsland()
	{
		return (isHome() && SIsland.self != null && SIsland.self.data != null) ? SIsland.self.data : GlVar.islandInfor;
	}

	public static void refreshIslandInfor(DBIslandGridCell cell)
	{
		refreshIslandInfor(cell.gIndex, cell);
	}

	/// <summary>
	/// Writes a changed cell of the home island into GlVar.islandInfor at gIndex. A building that was
	/// moved leaves a free cell where it stood.
	/// </summary>
	public static void refreshIslandInfor(int gIndex, DBIslandGridCell cell)
	{
		if (!isHome())
		{
			return;
		}
		Hashtable dock = GlVar.islandInfor.layoutOfDock;
		if (cell.gid > 0)
		{
			foreach (object key in new ArrayList(dock.Keys))
			{
				DBIslandGridCell old = dock[key] as DBIslandGridCell;
				if ((int)key != gIndex && old != null && old != cell && old.gid == cell.gid && old.bid == cell.bid)
				{
					dock[key] = new DBIslandGridCell();
				}
			}
		}
		dock[gIndex] = cell;
	}

	/// <summary>
	/// Adds newly made ships to the home island's fleet, in GlVar.islandInfor and in the scene's copy
	/// the arsenals count their space from.
	/// </summary>
	public static void refreshIslandInfor(DBIslandUnit unit)
	{
		if (!isHome())
		{
			return;
		}
		addShips(GlVar.islandInfor, unit);
		DBIsland shown = homeIsland();
		if (shown != GlVar.islandInfor)
		{
			addShips(shown, unit);
		}
	}

	static void addShips(DBIsland island, DBIslandUnit unit)
	{
		foreach (DBIslandUnit u in island.ships)
		{
			if (u.gid == unit.gid && u.bid == unit.bid)
			{
				u.num += unit.num;
				return;
			}
		}
		island.ships.Add(DBIslandUnit.parse(unit.ToMap()));
	}

	#endregion

	#region resources and gems

	public static bool isGold(string resType)
	{
		return resType == ResType.Gold;
	}

	public static bool isOil(string resType)
	{
		return resType == ResType.Oil;
	}

	/// <summary>
	/// What the player has of resType less cost; a negative result is the shortfall. Always the
	/// player's own stock, also while another island is shown.
	/// </summary>
	public static int diffRes(string resType, int cost)
	{
		long have = isGold(resType) ? GlVar.islandInfor.gold : (isOil(resType) ? GlVar.islandInfor.oil : GlVar.userInfor.crystal);
		return (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, have - cost));
	}

	public static bool isResEnough(string resType, int cost)
	{
		return diffRes(resType, cost) >= 0;
	}

	/// <summary>
	/// The gem price of the time left. Time is priced as the shields table prices a stretch of
	/// protection: linear from nothing up to each shield's hours and gems, and past the longest at
	/// its rate; any time left costs at least one gem.
	/// </summary>
	public static int timeToGems(int seconds)
	{
		if (seconds <= 0)
		{
			return 0;
		}
		double fromS = 0, fromGems = 0;
		foreach (DBShield shield in DBCFShield.getAll())
		{
			double toS = shield.WorkTime * 3600.0;
			if (seconds <= toS)
			{
				return Math.Max(1, (int)Math.Ceiling(fromGems + (shield.CostResValue - fromGems) * (seconds - fromS) / (toS - fromS)));
			}
			fromS = toS;
			fromGems = shield.CostResValue;
		}
		return Math.Max(1, (int)Math.Ceiling(seconds * fromGems / fromS));
	}

	/// <summary>
	/// The price curve of gold or oil in gems, falling per unit as the amount grows: 1 gem for up to
	/// 100, 5 for 1,000, 25 for 10,000, 125 for 100,000, 600 for a million, 3,000 for ten million,
	/// linear in between and past the end at the last step's rate.
	/// </summary>
	public static int resToGems(int amount)
	{
		if (amount <= 0)
		{
			return 0;
		}
		long[] res = { 100, 1000, 10000, 100000, 1000000, 10000000 };
		long[] gems = { 1, 5, 25, 125, 600, 3000 };
		int i = 1;
		while (i < res.Length - 1 && amount > res[i])
		{
			i++;
		}
		if (amount <= res[0])
		{
			return (int)gems[0];
		}
		return (int)Math.Ceiling(gems[i - 1] + (double)(gems[i] - gems[i - 1]) * (amount - res[i - 1]) / (res[i] - res[i - 1]));
	}

	/// <summary>
	/// The island's storage caps: the MaxStoredGold and MaxStoredOil of each built building at its
	/// level (the headquarters and the storages hold resources).
	/// </summary>
	public static void maxStoreRes(DBIsland island, out int maxGold, out int maxOil)
	{
		maxGold = 0;
		maxOil = 0;
		foreach (DictionaryEntry de in island.layoutOfDock)
		{
			DBIslandGridCell cell = de.Value as DBIslandGridCell;
			if (cell == null || cell.gid <= 0 || cell.gIndex != (int)de.Key)
			{
				continue;
			}
			DBBuilding b = DBCFBuilding.getbyGIDAndLev(cell.gid, cell.lev);
			if (b != null)
			{
				maxGold += b.MaxStoredGold;
				maxOil += b.MaxStoredOil;
			}
		}
	}

	/// <summary>
	/// Spreads the shown island's gold and oil over its headquarters and storages, which show it and
	/// drop it as loot when hit.
	/// </summary>
	public static void DistributRes()
	{
		// In a fight or its replay the storages hold the loot that DistributResBattle spread.
		if (GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback)
		{
			return;
		}
		distribute(SIsland.self.data.gold, SIsland.self.data.oil);
	}

	/// <summary>
	/// Spreads the amounts an attacker can loot over the defender's headquarters and storages, so
	/// that destroying them all pays out the whole of it.
	/// </summary>
	public static void DistributResBattle(long gold, long oil)
	{
		distribute(gold, oil);
	}

	/// <summary>
	/// Each holder gets a share in proportion to its cap, never above it; the last one with room
	/// takes what rounding left.
	/// </summary>
	static void distribute(long gold, long oil)
	{
		SBuildingHeadquarters hq = SIsland.self.headquarters;
		ArrayList stores = new ArrayList();
		long goldCaps = hq == null ? 0 : hq.attr.MaxStoredGold;
		long oilCaps = hq == null ? 0 : hq.attr.MaxStoredOil;
		foreach (object o in SIsland.self.buildings)
		{
			SBuildingResStore store = o as SBuildingResStore;
			if (store != null && store.attr != null)
			{
				stores.Add(store);
				goldCaps += isGold(store.attr.ProducesRscType) ? store.attr.MaxStoredGold : 0;
				oilCaps += isOil(store.attr.ProducesRscType) ? store.attr.MaxStoredOil : 0;
			}
		}
		if (hq != null)
		{
			hq.storeGold = share(ref gold, ref goldCaps, hq.attr.MaxStoredGold);
			hq.storeOil = share(ref oil, ref oilCaps, hq.attr.MaxStoredOil);
		}
		foreach (SBuildingResStore store in stores)
		{
			if (isGold(store.attr.ProducesRscType))
			{
				store.storedRes = share(ref gold, ref goldCaps, store.attr.MaxStoredGold);
			}
			else if (isOil(store.attr.ProducesRscType))
			{
				store.storedRes = share(ref oil, ref oilCaps, store.attr.MaxStoredOil);
			}
		}
	}

	static int share(ref long left, ref long capsLeft, int cap)
	{
		long part = capsLeft > 0 ? Math.Min(cap, left * cap / capsLeft) : 0;
		left -= part;
		capsLeft -= cap;
		return (int)part;
	}

	/// <summary>
	/// The loot still on NPC island npcId: its raid table amounts less what earlier fights took.
	/// </summary>
	public static void getNpcRobRes(out int gold, out int oil, int npcId)
	{
		DBRaidRes raid = DBCFRaidRes.getbyID(npcId);
		gold = raid == null ? 0 : Math.Max(0, raid.GOLD - MapEx.getInt(GlVar.userInfor.npcsGoldRes, npcId));
		oil = raid == null ? 0 : Math.Max(0, raid.OIL - MapEx.getInt(GlVar.userInfor.npcsOilRes, npcId));
	}

	#endregion

	#region builders, buildings and spells

	/// <summary>
	/// Builders not at work: the player's builders less the buildings upgrading (BState.Upgrading)
	/// whose level takes build time, as SIsland sends workers to them. The selected building counts
	/// too: its cells are out of the layout while it may be moved (SUnitScene.doOnFocus).
	/// </summary>
	public static int getFreeBuilders()
	{
		int busy = 0;
		Hashtable dock = homeIsland().layoutOfDock;
		foreach (DictionaryEntry de in dock)
		{
			DBIslandGridCell cell = de.Value as DBIslandGridCell;
			if (cell != null && cell.gid > 0 && cell.gIndex == (int)de.Key && atWork(cell))
			{
				busy++;
			}
		}
		SUnitScene held = GlVar.selectedBuilding;
		if (held != null && isHome() && !dock.ContainsValue(held.data) && atWork(held.data))
		{
			busy++;
		}
		return Math.Max(0, GlVar.userInfor.maxOrderNum - busy);
	}

	static bool atWork(DBIslandGridCell cell)
	{
		DBBuilding b = DBCFBuilding.getbyGIDAndLev(cell.gid, Math.Max(1, cell.lev));
		return cell.state == BState.Upgrading && b != null && b.BuildTimeM > 0;
	}

	/// <summary>
	/// Whether the shop has something of this DBShop.Type (0: of any type) that can be built now,
	/// by the shop cell's rule: the headquarters allows more of it than stand, and a builder is free
	/// when it takes build time.
	/// </summary>
	public static bool isCanCreateBuilding(int shopType)
	{
		DBHeadquartersLevs hq = playerHQ();
		if (hq == null)
		{
			return false;
		}
		bool builderFree = getFreeBuilders() > 0;
		DBCFShopData.init();
		foreach (DBShop goods in DBCFShopData.datas)
		{
			DBBuilding b = DBCFBuilding.getbyGIDAndLev(goods.GID, 1);
			if (b == null || (shopType != 0 && goods.Type != shopType))
			{
				continue;
			}
			int cap = headquartersCap(hq, goods.GID);
			if (cap > 0 && SIsland.self.getBuildingNumByGID(goods.GID) < cap && (b.BuildTimeM <= 0 || builderFree))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// How many walls the player's headquarters level allows.
	/// </summary>
	public static int getHeadLevOpenWalls()
	{
		DBHeadquartersLevs hq = playerHQ();
		return hq == null ? 0 : hq.Wall;
	}

	/// <summary>
	/// Whether some spell is held below what the player's headquarters level allows.
	/// </summary>
	public static bool isCanBuySkill()
	{
		DBHeadquartersLevs hq = playerHQ();
		if (hq == null)
		{
			return false;
		}
		foreach (int gid in DBGIDS.skills)
		{
			if (Utl.bio2Int(MapEx.getBytes(GlVar.islandInfor.skills, gid)) < headquartersCap(hq, gid))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A spell's level follows the headquarters level: the highest level whose HeadLevel it reaches,
	/// and at least 1.
	/// </summary>
	public static int getSkillLev(int gid, int hqLev)
	{
		int lev = 1;
		foreach (DBMagic m in DBCFMagic.getbyGID(gid))
		{
			if (m.HeadLevel <= hqLev && m.Lev > lev)
			{
				lev = m.Lev;
			}
		}
		return lev;
	}

	/// <summary>
	/// A unit's research level in a tech centre: the player's own for offense, the shown island's for
	/// its defenders; 1 when not researched, never above the unit's top level.
	/// </summary>
	public static int shipTechLev(int gid, bool isOffense = true)
	{
		DBIsland island = isOffense ? GlVar.islandInfor : SIsland.self.data;
		int lev = MapEx.getInt(island.TechCenterFeature.techMapShip, gid);
		return Math.Max(1, Math.Min(lev, DBCFWarUnit.getMaxLev(gid)));
	}

	static DBHeadquartersLevs playerHQ()
	{
		DBIslandGridCell hq = GlVar.islandInfor.Headquarters;
		return hq == null ? null : DBCFHeadquartersLevs.getbyID(hq.lev);
	}

	/// <summary>
	/// How many of gid the headquarters level allows: its column in the headquarters table.
	/// </summary>
	static int headquartersCap(DBHeadquartersLevs hq, int gid)
	{
		switch (gid)
		{
			case DBGIDS.TechnologicalCenter: return hq.TechnologicalCentre;
			case DBGIDS.Arsenal: return hq.Arsenal;
			case DBGIDS.OilWell: return hq.OilWell;
			case DBGIDS.GoldMine: return hq.GoldMine;
			case DBGIDS.Alliance: return hq.Alliance;
			case DBGIDS.Wall: return hq.Wall;
			case DBGIDS.GoldStorage: return hq.GoldStorage;
			case DBGIDS.OilStorage: return hq.OilStorage;
			case DBGIDS.CallHeroDoor: return hq.CallHeroDoor;
			case DBGIDS.Cannon: return hq.Turret;
			case DBGIDS.ArrowTower: return hq.SpitfireTower;
			case DBGIDS.HeavyGun: return hq.HeavyGun;
			case DBGIDS.Rocket: return hq.Mortar;
			case DBGIDS.Mortar: return hq.Cannon;
			case DBGIDS.Thunderbolt: return hq.Thunderbolt;
			case DBGIDS.DestroyerRocket: return hq.DestroyerRocket;
			case DBGIDS.Landmine: return hq.Landmine;
			case DBGIDS.AirBomb: return hq.AirBomb;
			case DBGIDS.Mine: return hq.Mine;
			case DBGIDS.FrozenMine: return hq.FrozenMine;
			case DBGIDS.IceStorm: return hq.IceStorm;
			case DBGIDS.Monster: return hq.Monster;
			case DBGIDS.Swirl: return hq.Swirl;
			case DBGIDS.Flag1: return hq.Flag1;
			case DBGIDS.Flag2: return hq.Flag2;
			case DBGIDS.Flag3: return hq.Flag3;
			case DBGIDS.Flag4: return hq.Flag4;
			case DBGIDS.Flag5: return hq.Flag5;
			case DBGIDS.Sculpture: return hq.Sculpture;
			case DBGIDS.AirRaidMagic: return hq.AirRaidMagic;
			case DBGIDS.CureMagic: return hq.CureMagic;
			case DBGIDS.WildMagic: return hq.WildMagic;
		}
		return 0;
	}

	#endregion

	#region cups, experience, alliance

	/// <summary>
	/// The new cup total after a fight, Elo-like: the side's expected score from the cup gap, moved
	/// towards the outcome by up to 60 cups (a 3-star win between equals gives +30). For the attacker
	/// result is the stars (of 3); for the defender 1 when it held, 0 when it lost.
	/// </summary>
	public static int getCups(int attackerCups, int defenderCups, int result, bool isAttacker)
	{
		int own = isAttacker ? attackerCups : defenderCups;
		int other = isAttacker ? defenderCups : attackerCups;
		double score = isAttacker ? result / 3.0 : result;
		double expected = 1.0 / (1.0 + Math.Pow(10.0, (other - own) / 400.0));
		return Math.Max(0, own + (int)Math.Round(60 * (score - expected)));
	}

	/// <summary>
	/// The player level that a total of experience gives (from 1, no higher than maxLev unless that
	/// is 0), with the experience gained into it in expIntoLev.
	/// </summary>
	public static int getJYtoLev(int totalExp, out int expIntoLev, int maxLev = 0)
	{
		int lev = 1;
		expIntoLev = Math.Max(0, totalExp);
		while ((maxLev <= 0 || lev < maxLev) && expIntoLev >= getJYbyLev(lev + 1))
		{
			expIntoLev -= getJYbyLev(lev + 1);
			lev++;
		}
		return lev;
	}

	/// <summary>
	/// The experience to rise from lev - 1 to lev: 50 more for each level.
	/// </summary>
	public static int getJYbyLev(int lev)
	{
		return Math.Max(0, lev - 1) * 50;
	}

	/// <summary>
	/// An alliance's renown: the sum of its members' renown.
	/// </summary>
	public static int getAllianceRenown(ArrayList memberRenowns)
	{
		int sum = 0;
		foreach (object renown in memberRenowns)
		{
			sum += (int)renown;
		}
		return sum;
	}

	#endregion

	#region lists, icons and names

	public static ArrayList getCfgGoodsByType(int type)
	{
		return DBCFShop.getlistByType(type);
	}

	/// <summary>
	/// The level-1 rows of the units a tech centre researches.
	/// </summary>
	public static ArrayList getCfgTech()
	{
		ArrayList ret = new ArrayList();
		foreach (int gid in DBGIDS.Ships)
		{
			ret.Add(DBCFWarUnit.getbyGIDAndLev(gid, 1));
		}
		return ret;
	}

	/// <summary>
	/// One empty stack of each ship an arsenal can make, at the player's research level; locked ones
	/// too, which the callers mark against DBWarUnit.ArsenalLev.
	/// </summary>
	public static ArrayList getCfgShips(SBuilding arsenal)
	{
		ArrayList ret = new ArrayList();
		foreach (int gid in DBGIDS.Ships)
		{
			DBIslandUnit u = new DBIslandUnit();
			u.type = EntityType.island;
			u.gid = gid;
			u.lev = shipTechLev(gid);
			u.bid = arsenal.data.bid;
			ret.Add(u);
		}
		return ret;
	}

	public static string getShipIcon(DBWarUnit u)
	{
		return "ShipIcon_" + u.Icon;
	}

	public static string getShipIcon(int gid)
	{
		return getShipIcon(DBCFWarUnit.getbyGIDAndLev(gid, 1));
	}

	public static string getBuildingIcon(DBBuilding b)
	{
		return "buildingIcon_" + b.Icon;
	}

	public static string getSkillIcon(int gid)
	{
		return "icon_icon_" + DBCFMagic.getbyGIDAndLev(gid, 1).Icon;
	}

	public static string getShipName(int gid)
	{
		return Utl.getLocString(DBCFWarUnit.getbyGIDAndLev(gid, 1).NameKey);
	}

	/// <summary>
	/// Heroes are unit rows (Type 1002) like the ships.
	/// </summary>
	public static string getHeroName(int gid)
	{
		return getShipName(gid);
	}

	public static string getSkillName(int gid)
	{
		return Utl.getLocString(DBCFMagic.getbyGIDAndLev(gid, 1).NameKey);
	}

	/// <summary>
	/// The gem packs sold on this build's channel (Cfg.chlType), less the closed ones.
	/// </summary>
	public static ArrayList getResGoods()
	{
		DBCFShopResData.init();
		ArrayList ret = new ArrayList();
		foreach (DBShopRes goods in DBCFShopResData.datas)
		{
			if (goods.Market == Cfg.self.chlType && !goods.Closed)
			{
				ret.Add(goods);
			}
		}
		return ret;
	}

	/// <summary>
	/// The ships the player holds.
	/// </summary>
	public static int totalShip()
	{
		int n = 0;
		foreach (DBIslandUnit u in GlVar.islandInfor.ships)
		{
			n += u.num;
		}
		return n;
	}

	#endregion

	#region mail, chat, tasks, achievements

	public static bool haveUnreadMail()
	{
		foreach (NMail mail in GlVar.mails)
		{
			if (!mail.isRead)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Files a chat line under its channel: 1 public, 2 private, 3 alliance (any other as public).
	/// </summary>
	public static void addChat(DBChatMsg msg)
	{
		(msg.type == 2 ? GlVar.chatPrivate : (msg.type == 3 ? GlVar.chatUnion : GlVar.chatPublic)).Add(msg);
	}

	/// <summary>
	/// Files the server's chat lines (NChat), copied, since the caller clears its list after.
	/// </summary>
	public static void addChat(ArrayList chats)
	{
		foreach (NChat c in chats)
		{
			DBChatMsg msg = new DBChatMsg();
			msg.uid1 = c.uuid.ToString();
			msg.uname1 = c.fromPName;
			msg.uname2 = c.toPName;
			msg.msg = c.content;
			msg.type = c.type;
			addChat(msg);
		}
	}

	/// <summary>
	/// Today's tasks for the player's headquarters level with their progress: ships built (13),
	/// merchant ships robbed (14), players plundered (15) and pets strengthened (16) as DBPrefsTask
	/// counts them today, and every other task finished today (17). A task is claimed once a day
	/// (userInfor.taskDaily).
	/// </summary>
	public static ArrayList getTasks()
	{
		ArrayList ret = new ArrayList();
		int others = 0, othersDone = 0;
		foreach (DBAchevement row in DBCFAchevement.getAllTasks())
		{
			DBAcheveData d = new DBAcheveData();
			d.content = new NAchievement();
			d.content.gid = row.GID;
			d.content.localId = row.id;
			d.isFinished = MapEx.getBool(GlVar.userInfor.taskDaily, row.id.ToString());
			switch (row.GID)
			{
				case 13: d.currValue = DBPrefsTask.getShipNum(row.ShipGid); break;
				case 14: d.currValue = DBPrefsTask.getRobShipTimes(); break;
				case 15: d.currValue = DBPrefsTask.getRobPlayerTimes(); break;
				case 16: d.currValue = DBPrefsTask.getStrengthenPetTimes(); break;
			}
			if (row.GID != 17)
			{
				d.canAcceptPrize = !d.isFinished && d.currValue >= row.TaskFinshValues;
				others++;
				othersDone += d.isFinished ? 1 : 0;
			}
			ret.Add(d);
		}
		foreach (DBAcheveData d in ret)
		{
			if (d.content.gid == 17)
			{
				d.currValue = othersDone;
				d.canAcceptPrize = !d.isFinished && others > 0 && othersDone >= others;
			}
		}
		return ret;
	}

	/// <summary>
	/// The player's achievements at their current stages (GlVar.achievements, from the server). The
	/// progress of a building goal is that building's highest level on the island, of the others the
	/// server's count; a stage can be claimed once its goal is met and it has not been drawn.
	/// </summary>
	public static ArrayList getAchievements()
	{
		ArrayList ret = new ArrayList();
		foreach (NAchievement a in GlVar.achievements)
		{
			DBAchevement row = DBCFAchevement.getbyID(a.localId);
			if (row == null)
			{
				continue;
			}
			DBAcheveData d = new DBAcheveData();
			d.content = a;
			d.isFinished = a.isDraw;
			d.currValue = row.BuildingGID > 0 ? topLevel(row.BuildingGID) : a.val;
			int goal = achievementGoal(row);
			d.canAcceptPrize = !a.isDraw && goal > 0 && d.currValue >= goal;
			ret.Add(d);
		}
		return ret;
	}

	public static bool hadCanAcceptPrizeTask()
	{
		return hasPrize(getTasks());
	}

	public static bool hadRewardAchievement()
	{
		return hasPrize(getAchievements());
	}

	static bool hasPrize(ArrayList list)
	{
		foreach (DBAcheveData d in list)
		{
			if (d.canAcceptPrize)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// An achievement row's goal: the one goal field it sets.
	/// </summary>
	static int achievementGoal(DBAchevement row)
	{
		if (row.BuildingGID > 0)
		{
			return row.BuildingLevel;
		}
		int[] goals = { row.Star, row.Gold, row.Wood, row.Oil, row.Cup, row.AttackWinNum, row.DefenseWinNum, row.DBuildingNum };
		foreach (int goal in goals)
		{
			if (goal > 0)
			{
				return goal;
			}
		}
		return 0;
	}

	static int topLevel(int gid)
	{
		int lev = 0;
		foreach (object o in homeIsland().layoutOfDock.Values)
		{
			DBIslandGridCell cell = o as DBIslandGridCell;
			if (cell != null && cell.gid == gid && cell.lev > lev)
			{
				lev = cell.lev;
			}
		}
		return lev;
	}

	#endregion
}
