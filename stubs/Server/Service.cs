// Stands in for the game's server: what each request does to the players kept in memory, and
// the messages its reply carries (in the order of the reply handler in CallSeaWarServiceI).
using System;
using System.Collections;
using System.Collections.Generic;
using ServiceClientBuilder;

namespace Server
{
	/// <summary>
	/// One public method a request, with the request's name and arguments; a Player first where the
	/// request needs a session. Each gives its reply's messages (never null), or throws a Refusal.
	/// Amounts come as the client reckoned them (cost, crystal, rewards): the server checks that the
	/// player has them and keeps its own books.
	/// </summary>
	public class Service
	{
		// The island's grid is the scene's: 62 x 62 cells (the terrain map Assets/Resources/1.txt).
		// A new island has its headquarters in the middle and its buildings on a ring round it.
		const int gridSide = 62;
		const int gridCentre = gridSide / 2 * gridSide + gridSide / 2;
		static readonly int[] ring = { -5, 5, -5 * gridSide, 5 * gridSide, -5 * gridSide - 5, -5 * gridSide + 5, 5 * gridSide - 5, 5 * gridSide + 5 };
		const int pageSize = 20;
		const long day = 24L * 3600 * 1000;

		static readonly object[] none = new object[0];

		readonly List<Player> players = new List<Player>();
		readonly Hashtable sessions = new Hashtable();
		readonly List<Clan> clans = new List<Clan>();
		readonly List<NChat> chats = new List<NChat>();
		// The alliance each alliance chat was said in, by ncid.
		readonly Hashtable chatClans = new Hashtable();
		readonly Random random = new Random();
		int clanSeq;
		int orderSeq;

		/// <summary>
		/// Set, new accounts start past the guide with a built island, to try the later jobs at once.
		/// </summary>
		public bool veterans;

		public Service()
		{
			// The tables are filled here, once, before a client in the same process reads them too.
			DBCFBuildingData.init();
			DBCFHeadquartersLevsData.init();
			DBCFWarUnitData.init();
			DBCFAchevementData.init();
			DBFCRaidResData.init();
		}

		/// <summary>
		/// The client's clock: milliseconds since 0001-01-01, as Utl.nowMS counts them.
		/// </summary>
		static long now()
		{
			return DateTime.Now.Ticks / 10000;
		}

		/// <summary>
		/// The player of a session key; an unknown key is refused with -8000, after which the
		/// client logs in again.
		/// </summary>
		public Player session(int key)
		{
			return sessions[key] as Player ?? throw new Refusal(-8000, "unknown session");
		}

		Player player(int pid)
		{
			return players.Find(x => x.info.pid == pid) ?? throw new Refusal(-1, "no player " + pid);
		}

		#region login and the session's polls

		/// <summary>
		/// The player of the account, made with a new island the first time; a new session key,
		/// which ends the account's earlier session.
		/// </summary>
		public object[] loginUPlayer(NUser user)
		{
			if (string.IsNullOrEmpty(user.uid))
				throw new Refusal(-1, "no account");
			Player p = players.Find(x => x.account == user.uid) ?? newPlayer(user.uid);
			sessions.Remove(p.session);
			do {
				p.session = random.Next(1, int.MaxValue);
			} while (sessions.ContainsKey(p.session));
			sessions[p.session] = p;
			long t = now();
			// The first login of a day is one more day in a row (or the first again) and brings
			// the day's reward and a new set of daily tasks.
			if (t / day != p.lastLogin / day) {
				p.info.dayLogin = t / day == p.lastLogin / day + 1 ? p.info.dayLogin + 1 : 1;
				p.info.isReward = true;
				p.info.dayTasks = string.Empty;
			}
			p.lastLogin = t;
			p.info.sys_time = t;
			p.target = null;
			List<object> reply = new List<object>() { new NSession() { sessionKey = p.session } };
			reply.AddRange(home(p));
			return reply.ToArray();
		}

		/// <summary>
		/// A new player: the game's own starter profile (DBUser.instance), the headquarters at level
		/// 1, full. A new account starts the guide (the step below 100), which builds the rest, with
		/// nothing grown yet; a veteran is past it, with one of each building the level-1 row allows
		/// (the shop sells the defences, traps and decorations).
		/// </summary>
		Player newPlayer(string account)
		{
			Player p = new Player(account);
			NPlayer i = p.info;
			i.pid = i.uid = players.Count + 1;
			DBUser starter = DBUser.instance(i.pid, 1);
			i.pname = starter.uname + i.pid;
			i.icon = starter.icon;
			i.lvl = starter.lev;
			i.crystal = starter.crystal;
			i.cur_npc_local_id = starter.currNpc;
			i.maxOrderNum = starter.maxOrderNum;
			i.guid_step = veterans ? 100 : starter.guid_step;
			long t = now();
			i.lastAddObst = veterans ? 0 : t;
			start(p.add(++i.maxBuidId, DBGIDS.Headquarters, gridCentre, t), 0);
			DBHeadquartersLevs hq = DBCFHeadquartersLevs.getbyGIDAndLev(1, 1);
			int[,] allowed = {
				{ DBGIDS.Arsenal, hq.Arsenal }, { DBGIDS.OilWell, hq.OilWell }, { DBGIDS.GoldMine, hq.GoldMine },
				{ DBGIDS.GoldStorage, hq.GoldStorage }, { DBGIDS.OilStorage, hq.OilStorage },
				{ DBGIDS.CallHeroDoor, hq.CallHeroDoor }, { DBGIDS.TechnologicalCenter, hq.TechnologicalCentre },
				{ DBGIDS.Alliance, hq.Alliance }
			};
			int slot = 0;
			for (int k = 0; k < allowed.GetLength(0); k++) {
				if (veterans && allowed[k, 1] > 0)
					start(p.add(++i.maxBuidId, allowed[k, 0], gridCentre + ring[slot++], t), 0);
			}
			DBBuilding headquarters = DBCFBuilding.getbyGIDAndLev(DBGIDS.Headquarters, 1);
			i.stored_gold = headquarters.MaxStoredGold;
			i.stored_oil = headquarters.MaxStoredOil;
			foreach (DBAchevement a in DBCFAchevement.getCurrList())
				p.achievements.Add(new NAchievement() { gid = a.GID, localId = a.id });
			players.Add(p);
			return p;
		}

		/// <summary>
		/// The player and its island, as the login and going home give them.
		/// </summary>
		static object[] home(Player p)
		{
			return new object[] {
				p.info, new NNPCBeFighteds() { lists = new ArrayList(p.npcs) }, p.buildsMsg(), p.techesMsg(), p.armysMsg(),
				new NProductes() { army_productings = new ArrayList(p.producing) }, p.spellsMsg(), p.herosMsg()
			};
		}

		public object[] goHome(Player p)
		{
			return home(p);
		}

		/// <summary>
		/// The number of sessions; or, once, the code of the alliance someone else took the player
		/// out of (-29 dissolved, -32 put out), on which the client drops it.
		/// </summary>
		public object[] heart(Player p)
		{
			if (p.clanLoss != 0) {
				int code = p.clanLoss;
				p.clanLoss = 0;
				throw new Refusal(code, "out of the alliance");
			}
			return new object[] { new NInt() { val = sessions.Count } };
		}

		public object[] getPInfo(Player p)
		{
			NPlayer i = p.info;
			return new object[] { new NPInfo() { pcid = i.pid, crystal = i.crystal, storedGold = i.stored_gold, storedOil = i.stored_oil,
				protectTime = i.protectTime, maxOrderNum = i.maxOrderNum, firstPayStatus = i.firstPayStatus } };
		}

		/// <summary>
		/// The chats the player hasn't had yet that it may read: public ones, those to it and its
		/// alliance's; not its own, which the client files itself once they are sent.
		/// </summary>
		public object[] getNChats(Player p)
		{
			NChats m = new NChats() { lists = new ArrayList() };
			foreach (NChat c in chats) {
				if (c.ncid > p.lastChat && c.uuid != p.info.pid && (c.type == 1
						|| (c.type == 2 && c.toPName == p.info.pname)
						|| (c.type == 3 && (string)chatClans[c.ncid] == p.info.clancid)))
					m.lists.Add(c);
			}
			p.lastChat = chats.Count;
			return new object[] { m };
		}

		// Mails and reports newer than the newest one the client holds, newest first.
		public object[] getNMails(Player p, int lastMid)
		{
			NMails m = new NMails() { lists = new ArrayList(p.mails.FindAll(x => x.mid > lastMid)) };
			m.lists.Reverse();
			return new object[] { m };
		}

		public object[] getAttMails(Player p, int lastMid)
		{
			NAttMails m = new NAttMails() { attMails = new ArrayList(p.attMails.FindAll(x => x.mid > lastMid)) };
			m.attMails.Reverse();
			return new object[] { m };
		}

		/// <summary>
		/// The stage of each achievement the player is at, with the count its goal measures (a
		/// building level goal the client measures itself).
		/// </summary>
		public object[] getAchievements(Player p)
		{
			int stars = 0;
			foreach (NNPCBeFighted n in p.npcs)
				stars += n.star;
			foreach (NAchievement a in p.achievements) {
				DBAchevement row = DBCFAchevement.getbyID(a.localId);
				if (row == null)
					continue;
				a.val = row.Star > 0 ? stars : row.Cup > 0 ? p.info.renown : row.Gold > 0 ? MapEx.getInt(p.progress, "Gold")
					: row.Oil > 0 ? MapEx.getInt(p.progress, "Oil") : row.Wood > 0 ? MapEx.getInt(p.progress, "Wood")
					: row.AttackWinNum > 0 ? MapEx.getInt(p.progress, "AttackWinNum")
					: row.DefenseWinNum > 0 ? MapEx.getInt(p.progress, "DefenseWinNum") : MapEx.getInt(p.progress, "DBuildingNum");
			}
			return new object[] { new NAchievements() { lists = new ArrayList(p.achievements) } };
		}

		public object[] refreshHeros(Player p)
		{
			return new object[] { p.herosMsg() };
		}

		#endregion

		#region buildings, walls and obstacles

		public object[] createBuilding(Player p, int bid, int gid, int gIndex, string rscType, int cost, int crystal, int buildTimeMs)
		{
			return create(p, ref p.info.maxBuidId, bid, gid, gIndex, rscType, cost, crystal, buildTimeMs);
		}

		public object[] addObstWall(Player p, int bid, int gid, int gIndex, string rscType, int cost, int crystal, int buildTimeMs)
		{
			return create(p, ref p.info.maxObstId, bid, gid, gIndex, rscType, cost, crystal, buildTimeMs);
		}

		// A new building (or wall) paid for, its id past the last one of its kind (maxId).
		static object[] create(Player p, ref int maxId, int bid, int gid, int gIndex, string rscType, int cost, int crystal, int buildTimeMs)
		{
			if (bid <= maxId)
				throw new Refusal(-1, "id " + bid + " in use");
			needBuilder(p, null, buildTimeMs);
			p.pay(rscType, cost, crystal);
			maxId = bid;
			start(p.add(bid, gid, gIndex, now()), buildTimeMs);
			return none;
		}

		/// <summary>
		/// An obstacle that grew on the island.
		/// </summary>
		public object[] addObst(Player p, int bid, int gid, int gIndex)
		{
			if (bid <= p.info.maxObstId)
				throw new Refusal(-1, "obstacle id " + bid + " in use");
			p.info.maxObstId = bid;
			p.info.lastAddObst = now();
			start(p.add(bid, gid, gIndex, p.info.lastAddObst), 0);
			return none;
		}

		// A timed job (a construction at level 0, an upgrade, a removal) takes a free builder and a
		// building with no other job.
		static void needBuilder(Player p, NBuild b, int timeMs)
		{
			long t = now();
			if (timeMs > 0 && p.builds.FindAll(x => x.cooldown > t).Count >= p.info.maxOrderNum)
				throw new Refusal(-1, "no free builder");
			if (timeMs > 0 && b != null && b.cooldown > 0)
				throw new Refusal(-1, "building " + b.client_id + " is busy");
		}

		// The job runs until its time is up; one of no time is done at once (a level 0 building
		// is then at level 1).
		static void start(NBuild b, int timeMs)
		{
			b.cooldown = timeMs > 0 ? now() + timeMs : 0;
			b.state = timeMs > 0 ? BState.Upgrading : BState.Idle;
			if (timeMs <= 0 && b.lvl == 0)
				b.lvl = 1;
		}

		public object[] upBuilding(Player p, int bid, string rscType, int cost, int crystal, int buildTimeMs)
		{
			NBuild b = p.build(bid);
			if (DBCFBuilding.getbyGIDAndLev(b.gid, b.lvl + 1) == null)
				throw new Refusal(-1, "building " + bid + " is at its top level");
			needBuilder(p, b, buildTimeMs);
			p.pay(rscType, cost, crystal);
			if (buildTimeMs <= 0)
				b.lvl++;
			start(b, buildTimeMs);
			return none;
		}

		public object[] upObstWall(Player p, NInts wallBids, string rscType, int cost, int crystal)
		{
			List<NBuild> walls = new List<NBuild>();
			foreach (NInt n in wallBids.intes)
				walls.Add(p.build(n.val, true));
			p.pay(rscType, cost, crystal);
			foreach (NBuild w in walls)
				w.lvl++;
			return none;
		}

		/// <summary>
		/// Ends a construction or upgrade: when its time is up, or sooner for crystal.
		/// </summary>
		public object[] finishBuild(Player p, int bid, int crystal)
		{
			NBuild b = p.build(bid);
			if (b.cooldown == 0)
				throw new Refusal(-1, "nothing under way at " + bid);
			p.pay(string.Empty, 0, crystal);
			b.lvl++;
			b.cooldown = 0;
			b.state = BState.Idle;
			return none;
		}

		public object[] removeBuild(Player p, int bid, string rscType, int cost, int crystal, int timeMs, string refundRscType, int refund)
		{
			return remove(p, p.build(bid), rscType, cost, crystal, timeMs, refundRscType, refund);
		}

		public object[] removeObst(Player p, int bid, string rscType, int cost, int crystal, int timeMs, string refundRscType, int refund)
		{
			return remove(p, p.build(bid, true), rscType, cost, crystal, timeMs, refundRscType, refund);
		}

		// Paid for and refunded now; gone now, or once its time is up (finishRemoveObst).
		object[] remove(Player p, NBuild b, string rscType, int cost, int crystal, int timeMs, string refundRscType, int refund)
		{
			if (b.gid == DBGIDS.Headquarters)
				throw new Refusal(-1, "the headquarters stays");
			needBuilder(p, b, timeMs);
			p.pay(rscType, cost, crystal);
			p.gain(refundRscType, refund);
			if (timeMs > 0)
				start(b, timeMs);
			else
				p.builds.Remove(b);
			return none;
		}

		public object[] finishRemoveObst(Player p, int bid, int crystal)
		{
			return finishRemove(p, p.build(bid, true), crystal);
		}

		object[] finishRemove(Player p, NBuild b, int crystal)
		{
			if (b.cooldown == 0)
				throw new Refusal(-1, "no removal under way at " + b.client_id);
			p.pay(string.Empty, 0, crystal);
			p.builds.Remove(b);
			if (b.type == SType.TObstruct)
				p.count("Wood", 1);
			return none;
		}

		public object[] moveBuild(Player p, int bid, int gIndex)
		{
			p.build(bid).pos_index = gIndex;
			return none;
		}

		public object[] moveObst(Player p, int bid, int gIndex)
		{
			p.build(bid, true).pos_index = gIndex;
			return none;
		}

		public object[] downBuildLvl(Player p, int bid, int lev)
		{
			NBuild b = p.build(bid);
			if (lev < 0 || DBCFBuilding.getbyGIDAndLev(b.gid, Math.Max(lev, 1)) == null)
				throw new Refusal(-1, "no level " + lev);
			b.lvl = lev;
			return none;
		}

		public object[] repairTrap(Player p, int bid, string rscType, int cost, int crystal)
		{
			NBuild b = p.build(bid);
			if (b.state != BState.Destroied)
				throw new Refusal(-1, "trap " + bid + " isn't spent");
			p.pay(rscType, cost, crystal);
			b.state = BState.Idle;
			return none;
		}

		/// <summary>
		/// What a mine or well made since its last collection: into the storages as far as they
		/// hold it; its production starts again.
		/// </summary>
		public object[] harvestRes(Player p, int bid, string rscType, int amount)
		{
			NBuild b = p.build(bid);
			DBBuilding row = DBCFBuilding.getbyGIDAndLev(b.gid, b.lvl);
			if (row == null || row.ResourcePerHour <= 0 || row.ProducesRscType != rscType || amount < 0 || amount > row.ResourceMax)
				throw new Refusal(-1, "building " + bid + " made no " + amount + " " + rscType);
			p.gain(rscType, amount);
			b.cur_pro_res = 0;
			b.pro_res_beg_time = now();
			return none;
		}

		public object[] lootMerchant(Player p, string rscType, int amount)
		{
			if (amount < 0)
				throw new Refusal(-1, "nothing to loot");
			p.gain(rscType, amount);
			return none;
		}

		#endregion

		#region ships, research, spells and experience

		NBuild arsenal(Player p, int bid)
		{
			NBuild b = p.build(bid);
			if (b.gid != DBGIDS.Arsenal)
				throw new Refusal(-1, "building " + bid + " is no arsenal");
			return b;
		}

		static DBWarUnit unit(int gid)
		{
			return DBCFWarUnit.getbyGIDAndLev(gid, 1) ?? throw new Refusal(-1, "no unit " + gid);
		}

		// The arsenal's queue runs from begin, one ship after another.
		static void retime(Player p, NBuild b, long begin)
		{
			long total = 0;
			foreach (NProducte q in p.producing.FindAll(x => x.building_id == b.client_id))
				total += q.num * unit(q.gid).BuildTimeS * 1000L;
			b.begin_army_time = total > 0 ? begin : 0;
			b.end_army_time = total > 0 ? begin + total : 0;
		}

		/// <summary>
		/// num ships queued (or, negative, taken off the queue); resDelta is what that cost
		/// (negative) or gives back.
		/// </summary>
		public object[] produceArmy(Player p, int bid, int gid, int num, string rscType, int resDelta)
		{
			NBuild b = arsenal(p, bid);
			unit(gid);
			NProducte q = p.producing.Find(x => x.building_id == bid && x.gid == gid);
			if (num == 0 || (num < 0 && (q == null || q.num < -num)))
				throw new Refusal(-1, "no " + -num + " ships of " + gid + " queued");
			if (resDelta < 0)
				p.pay(rscType, -resDelta, 0);
			else
				p.gain(rscType, resDelta);
			long begin = p.producing.Exists(x => x.building_id == bid) ? b.begin_army_time : now();
			if (q == null) {
				q = new NProducte() { gid = gid, building_id = bid };
				p.producing.Add(q);
			}
			q.num += num;
			if (q.num <= 0)
				p.producing.Remove(q);
			retime(p, b, begin);
			return none;
		}

		public object[] finishProduceArmy(Player p, int bid, NProductes produced)
		{
			return train(p, bid, produced, false);
		}

		public object[] fastFinishProduceArmy(Player p, int bid, int crystal, NProductes produced)
		{
			p.pay(string.Empty, 0, crystal);
			return train(p, bid, produced, true);
		}

		// Queued ships that are ready join the arsenal's fleet; the queue goes on from where they
		// ended (or from now, when crystal finished them).
		object[] train(Player p, int bid, NProductes produced, bool atOnce)
		{
			NBuild b = arsenal(p, bid);
			long took = 0;
			foreach (NProducte f in produced.army_productings) {
				NProducte q = p.producing.Find(x => x.building_id == bid && x.gid == f.gid);
				if (q == null || f.num <= 0 || f.num > q.num)
					throw new Refusal(-1, "no " + f.num + " ships of " + f.gid + " queued");
				if ((q.num -= f.num) == 0)
					p.producing.Remove(q);
				p.addShips(bid, f.gid, f.num);
				took += f.num * unit(f.gid).BuildTimeS * 1000L;
			}
			retime(p, b, atOnce ? now() : b.begin_army_time + took);
			return none;
		}

		public object[] upTechnolgy(Player p, int techCenterBid, int techGid, string rscType, int cost, int buildTimeMs, int crystal)
		{
			NBuild b = p.build(techCenterBid);
			if (b.gid != DBGIDS.TechnologicalCenter || b.cur_up_tech_gid != 0)
				throw new Refusal(-1, "no free tech centre " + techCenterBid);
			if (DBCFWarUnit.getbyGIDAndLev(techGid, p.techLevel(techGid) + 1) == null)
				throw new Refusal(-1, "unit " + techGid + " is at its top level");
			p.pay(rscType, cost, crystal);
			b.cur_up_tech_gid = techGid;
			b.end_tech_up_time = now() + buildTimeMs;
			return none;
		}

		public object[] finishUpTech(Player p, int bid, int techGid, int crystal)
		{
			NBuild b = p.build(bid);
			if (b.cur_up_tech_gid == 0 || b.cur_up_tech_gid != techGid)
				throw new Refusal(-1, "no research of " + techGid + " at " + bid);
			p.pay(string.Empty, 0, crystal);
			int lev = p.techLevel(techGid) + 1;
			p.techs[techGid] = lev;
			foreach (NArmy a in p.armys.FindAll(x => x.gid == techGid))
				a.lvl = lev;
			b.cur_up_tech_gid = 0;
			b.end_tech_up_time = 0;
			return none;
		}

		public object[] buySpell(Player p, string rscType, int cost, int crystal, int spellGid)
		{
			if (DBCFMagic.getbyGIDAndLev(spellGid, 1) == null)
				throw new Refusal(-1, "no spell " + spellGid);
			p.pay(rscType, cost, crystal);
			p.spells[spellGid] = MapEx.getInt(p.spells, spellGid) + 1;
			return none;
		}

		/// <summary>
		/// Experience (NPlayer.lvl holds the total, as DBUser.lev does).
		/// </summary>
		public object[] addExp(Player p, int exp)
		{
			if (exp < 0)
				throw new Refusal(-1, "no experience " + exp);
			p.info.lvl += exp;
			return none;
		}

		#endregion

		#region battles

		Clan own(Player x)
		{
			return x.info.clancid.Length == 0 ? null : clans.Find(k => k.info.ccid == x.info.clancid);
		}

		// A player's alliance as a message; an empty one for none.
		NClan clanMsg(Player x)
		{
			Clan c = own(x);
			return c == null ? new NClan() : c.info;
		}

		/// <summary>
		/// Someone to attack: the next player after the last one found, in the order they came,
		/// not shielded and not of the caller's alliance; the caller's own island when there is
		/// nobody else. The loot on offer is all the target has stored.
		/// </summary>
		public object[] findBeAttactPlayer(Player p, string rscType, int cost, int crystal)
		{
			p.pay(rscType, cost, crystal);
			long t = now();
			int start = p.target == null ? 0 : players.IndexOf(p.target) + 1;
			Player found = p;
			for (int k = 0; k < players.Count; k++) {
				Player c = players[(start + k) % players.Count];
				if (c != p && c.info.protectTime <= t && (c.info.clancid.Length == 0 || c.info.clancid != p.info.clancid)) {
					found = c;
					break;
				}
			}
			p.target = found;
			p.hitBackMail = null;
			p.fightInfos = null;
			return new object[] { found.info, found.techesMsg(), found.armysMsg(), found.buildsMsg(), found.herosMsg(), clanMsg(found),
				new NInt() { val = (int)found.info.stored_gold }, new NInt() { val = (int)found.info.stored_oil } };
		}

		/// <summary>
		/// Revenge on the attacker of one of the player's reports.
		/// </summary>
		public object[] hitBack(Player p, string mcid)
		{
			NAttMail m = p.attMails.Find(x => x.mcid == mcid) ?? throw new Refusal(-1, "no report " + mcid);
			if (m.isHitBack)
				throw new Refusal(-1, "report " + mcid + " was hit back");
			Player a = player(m.attPid);
			p.target = a;
			p.hitBackMail = m;
			p.fightInfos = null;
			return new object[] { a.info, a.techesMsg(), a.armysMsg(), a.buildsMsg(), a.herosMsg(), clanMsg(a) };
		}

		public object[] viewPlayer(Player p, int pid)
		{
			Player x = player(pid);
			return new object[] { x.info, x.buildsMsg(), x.techesMsg(), x.armysMsg(), x.herosMsg() };
		}

		/// <summary>
		/// The attack of one of the player's reports, on the player's island, to be played again.
		/// </summary>
		public object[] replayAttMail(Player p, string mcid)
		{
			NAttMail m = p.attMails.Find(x => x.mcid == mcid) ?? throw new Refusal(-1, "no report " + mcid);
			Player a = player(m.attPid);
			return new object[] { p.info, p.techesMsg(), p.armysMsg(), p.buildsMsg(), m.attInfo, new NLong() { val = m.endTime - m.createTime },
				p.herosMsg(), a.herosMsg(), clanMsg(a), clanMsg(p) };
		}

		static int headquartersLevel(Player x)
		{
			NBuild hq = x.builds.Find(b => b.gid == DBGIDS.Headquarters);
			return hq == null ? 1 : Math.Max(1, hq.lvl);
		}

		/// <summary>
		/// The first ship is down: the battle starts, with the defending heroes where they stand,
		/// and the patches a three-star win brings (a kind at random, as many as the target's
		/// headquarters level).
		/// </summary>
		public object[] beginAttact(Player p, NHeros heros, bool isHitBack)
		{
			if (p.target == null)
				throw new Refusal(-1, "nobody to attack");
			foreach (NHero h in heros.lists) {
				NHero defender = p.target.heros[h.hgid] as NHero;
				if (defender != null)
					defender.fightPos = h.fightPos;
			}
			if (isHitBack && p.hitBackMail != null)
				p.hitBackMail.isHitBack = true;
			p.fightBegin = now();
			p.fightInfos = new ArrayList();
			p.piece = new NEnergy() { egid = random.Next(1, 4), num = headquartersLevel(p.target) };
			return new object[] { p.piece };
		}

		public object[] attactInfos(Player p, int fid, NAttackInfos infos, NAttackInfos deadOffenses, NAttackInfos deadDefenses)
		{
			if (p.fightInfos == null)
				throw new Refusal(-1, "no battle under way");
			p.fightInfos.AddRange(infos.infos);
			p.spend(infos);
			return none;
		}

		/// <summary>
		/// The battle's end: the loot moves (as far as the target has it and the attacker's
		/// storages hold it), both sides' renown changes, the target's spent traps wait for repair
		/// and it gets the report.
		/// </summary>
		public object[] endAttact(Player p, int fid, int stars, int attRenown, int defRenown, int gold, int oil, int maxStoredGold,
			int maxStoredOil, NAttackInfos infos, NBuildBlast blastBuildings, NAttackInfos deadOffenses, NAttackInfos deadDefenses)
		{
			if (p.fightInfos == null)
				throw new Refusal(-1, "no battle under way");
			Player d = p.target;
			long t = now();
			p.fightInfos.AddRange(infos.infos);
			p.spend(infos);
			int preRenown = p.info.renown;
			long gotGold = p.gain(ResType.Gold, Math.Min(gold, d.info.stored_gold));
			long gotOil = p.gain(ResType.Oil, Math.Min(oil, d.info.stored_oil));
			d.info.stored_gold -= gotGold;
			d.info.stored_oil -= gotOil;
			p.addRenown(attRenown, t);
			d.addRenown(defRenown, t);
			p.info.maxAttMailId = Math.Max(p.info.maxAttMailId, fid);
			if (stars >= 3)
				p.pieces(p.piece.egid) += p.piece.num;
			p.count("Gold", (int)gotGold);
			p.count("Oil", (int)gotOil);
			if (stars > 0)
				p.count("AttackWinNum", 1);
			else
				d.count("DefenseWinNum", 1);
			p.count("DBuildingNum", blastBuildings.bcids.Count);
			foreach (object bcid in blastBuildings.bcids) {
				// A trap's id is a building id, which an obstacle's id may share.
				NBuild b = d.builds.Find(x => x.client_id == Convert.ToInt32(bcid) && x.type == SType.TTrap);
				if (b != null)
					b.state = BState.Destroied;
			}
			int mid = ++d.mailSeq;
			d.attMails.Add(new NAttMail() {
				mid = mid, mcid = d.info.pid + "-" + mid, attPid = p.info.pid, attName = p.info.pname, clancid = p.info.clancid,
				clanName = p.info.cname, clanIcon = p.info.cicon, preRenown = preRenown, attGold = (int)gotGold, attOil = (int)gotOil,
				star = stars, attRenown = defRenown, createTime = p.fightBegin, endTime = t,
				attInfo = new NAttackInfos() { infos = p.fightInfos }, egid = p.piece.egid, num = stars >= 3 ? p.piece.num : 0
			});
			p.fightInfos = null;
			return none;
		}

		/// <summary>
		/// The first ship is down on an NPC: the patches three stars on it bring (a kind at random,
		/// three from a boss, else one).
		/// </summary>
		public object[] pveFightSpoils(Player p, int npcId)
		{
			DBRaidRes npc = DBCFRaidRes.getbyID(npcId) ?? throw new Refusal(-1, "no NPC " + npcId);
			p.pieceNpc = npcId;
			p.piece = new NEnergy() { egid = random.Next(1, 4), num = npc.IsBoss ? 3 : 1 };
			return new object[] { p.piece };
		}

		public object[] pveAttackInfo(Player p, int npcId, NAttackInfos infos)
		{
			if (DBCFRaidRes.getbyID(npcId) == null)
				throw new Refusal(-1, "no NPC " + npcId);
			p.spend(infos);
			return none;
		}

		/// <summary>
		/// An NPC fight's end: the loot, the NPC the player is up to and its table of NPCs (stars
		/// and what each gave), and the patches when the NPC fought now has three stars.
		/// </summary>
		public object[] pveResult(Player p, int curNpc, int gold, int oil, NNPCBeFighteds npcs)
		{
			p.gain(ResType.Gold, gold);
			p.gain(ResType.Oil, oil);
			p.info.cur_npc_local_id = Math.Max(p.info.cur_npc_local_id, curNpc);
			p.npcs.Clear();
			foreach (NNPCBeFighted n in npcs.lists)
				p.npcs.Add(n);
			NNPCBeFighted fought = p.npcs.Find(n => n.ncid == p.pieceNpc);
			if (p.piece != null && fought != null && fought.star >= 3)
				p.pieces(p.piece.egid) += p.piece.num;
			p.piece = null;
			return none;
		}

		#endregion

		#region heroes

		/// <summary>
		/// A hero for crystal: alive, with no bonuses yet; each can grow up to the unit's own.
		/// </summary>
		public object[] buyHero(Player p, int hgid, int cost)
		{
			DBWarUnit u = unit(hgid);
			if (Array.IndexOf(DBGIDS.heros, hgid) < 0 || p.heros.ContainsKey(hgid))
				throw new Refusal(-1, "hero " + hgid + " can't be bought");
			p.pay(string.Empty, 0, cost);
			p.heros[hgid] = new NHero() { hgid = hgid, maxHp = u.Hitpoints, maxDamage = Math.Abs(u.Damage), maxSpeed = u.AttackSpeedMS };
			return none;
		}

		public object[] deadHero(Player p, int hgid)
		{
			NHero h = p.hero(hgid);
			h.status = 1;
			h.deadTime = now();
			return none;
		}

		/// <summary>
		/// A dead hero back: once its unit's BuildTimeS is over, or sooner for crystal.
		/// </summary>
		public object[] liveHero(Player p, int hgid, int crystal)
		{
			NHero h = p.hero(hgid);
			if (h.status == 0 || (crystal <= 0 && now() < h.deadTime + unit(hgid).BuildTimeS * 1000L))
				throw new Refusal(-1, "hero " + hgid + " isn't ready");
			p.pay(string.Empty, 0, crystal);
			h.status = 0;
			return none;
		}

		/// <summary>
		/// Nine patches of a kind raise that bonus of a hero (1 hitpoints, 2 damage, 3 attack
		/// speed) by a tenth of its most; answers the hero, the kind, the patches left and the rise.
		/// </summary>
		public object[] addHeroEnergy(Player p, int hgid, int egid, int gold, int oil, int crystal)
		{
			NHero h = p.hero(hgid);
			ref int patches = ref p.pieces(egid);
			int max = egid == 1 ? h.maxHp : egid == 2 ? h.maxDamage : h.maxSpeed;
			int cur = egid == 1 ? h.hp : egid == 2 ? h.damage : h.speed;
			int add = Math.Min(Math.Max(1, max / 10), max - cur);
			if (patches < 9 || add <= 0)
				throw new Refusal(-1, "hero " + hgid + " can't take patch " + egid);
			if (p.info.stored_oil < oil)
				throw new Refusal(-1, "can't pay " + oil + " o");
			p.pay(ResType.Gold, gold, crystal);
			p.pay(ResType.Oil, oil, 0);
			patches -= 9;
			if (egid == 1)
				h.hp += add;
			else if (egid == 2)
				h.damage += add;
			else
				h.speed += add;
			return new object[] { new NInt() { val = hgid }, new NInt() { val = egid }, new NInt() { val = patches }, new NInt() { val = add } };
		}

		#endregion

		#region the player, the shop and rewards

		public object[] setPlayerName(Player p, string name)
		{
			return rename(p, name);
		}

		public object[] rename(Player p, string name)
		{
			name = name.Trim();
			if (name.Length == 0 || players.Exists(x => x != p && x.info.pname == name))
				throw new Refusal(-1, "name empty or taken");
			p.info.pname = name;
			return none;
		}

		/// <summary>
		/// A captain's name (the starter profile's) with a number, that nobody has.
		/// </summary>
		public object[] randomPlayerName(Player p)
		{
			string name;
			do {
				name = DBUser.instance(0, 0).uname + random.Next(1000, 10000);
			} while (players.Exists(x => x.info.pname == name));
			return new object[] { new NStrVal() { val = name } };
		}

		public object[] guidNewPlayer(Player p, int guidStep)
		{
			p.info.guid_step = guidStep;
			return none;
		}

		public object[] finishGuid(Player p, int guidStep)
		{
			p.info.guid_step = guidStep;
			return new object[] { p.info, p.buildsMsg() };
		}

		public object[] buyRes(Player p, string resType, int amount, int crystalCost)
		{
			if (amount < 0)
				throw new Refusal(-1, "no amount " + amount);
			p.pay(string.Empty, 0, crystalCost);
			p.gain(resType, amount);
			return new object[] { p.info };
		}

		/// <summary>
		/// One more builder.
		/// </summary>
		public object[] buyOrder(Player p, int crystalCost)
		{
			p.pay(string.Empty, 0, crystalCost);
			p.info.maxOrderNum++;
			return none;
		}

		/// <summary>
		/// A shield from now, or added to the one there is.
		/// </summary>
		public object[] buyShield(Player p, int crystalCost, int durationMs)
		{
			if (durationMs <= 0)
				throw new Refusal(-1, "no shield of " + durationMs + " ms");
			p.pay(string.Empty, 0, crystalCost);
			p.info.protectTime = Math.Max(p.info.protectTime, now()) + durationMs;
			return none;
		}

		/// <summary>
		/// A box of buyResValue hero patches of kinds drawn at random.
		/// </summary>
		public object[] openTreasureBox(Player p, int crystalCost, int buyResValue)
		{
			if (buyResValue <= 0)
				throw new Refusal(-1, "an empty box");
			p.pay(string.Empty, 0, crystalCost);
			int[] drawn = new int[4];
			for (int k = 0; k < buyResValue; k++)
				drawn[random.Next(1, 4)]++;
			NEnergys m = new NEnergys() { list = new ArrayList() };
			for (int egid = 1; egid <= 3; egid++) {
				if (drawn[egid] > 0) {
					p.pieces(egid) += drawn[egid];
					m.list.Add(new NEnergy() { egid = egid, num = drawn[egid] });
				}
			}
			return new object[] { m };
		}

		/// <summary>
		/// An order id for the platform's payment. The stand-in takes no payments: the billing
		/// stand-in answers unpaid, so no order is ever paid.
		/// </summary>
		public object[] createOrderPayMoney(Player p, string identifier, string content)
		{
			return new object[] { new NStrVal() { val = p.info.pid + "-" + ++orderSeq } };
		}

		/// <summary>
		/// The gems of a pack come with a payment, which the stand-in never takes.
		/// </summary>
		public object[] buyCrystalForOpenness(Player p, int gems)
		{
			throw new Refusal(-1, "no payment was made");
		}

		public object[] rewardFirstPay(Player p)
		{
			throw new Refusal(-1, "no first payment was made");
		}

		/// <summary>
		/// The day's login reward, once a day.
		/// </summary>
		public object[] rewardDay(Player p, NRewards rewards)
		{
			if (!p.info.isReward)
				throw new Refusal(-1, "today's reward was taken");
			p.info.isReward = false;
			p.grant(rewards);
			return none;
		}

		/// <summary>
		/// An achievement's stage rewarded with its row's experience and gems: the player goes on to
		/// the next stage (0: none, the achievement is done).
		/// </summary>
		public object[] achievementReward(Player p, int localId, int nextLocalId, NRewards rewards)
		{
			NAchievement a = p.achievements.Find(x => x.localId == localId);
			if (a == null || a.isDraw)
				throw new Refusal(-1, "no achievement " + localId + " to reward");
			prize(p, localId);
			if (nextLocalId > 0 && DBCFAchevement.getbyID(nextLocalId) != null) {
				a.localId = nextLocalId;
				a.val = 0;
			} else {
				a.isDraw = true;
			}
			return none;
		}

		/// <summary>
		/// A daily task rewarded, once a day (NPlayer.dayTasks: a JSON object of the task ids done).
		/// </summary>
		public object[] dayTasksReward(Player p, int localId, NRewards rewards)
		{
			Hashtable done = JSON.JsonDecode(p.info.dayTasks) as Hashtable ?? new Hashtable();
			if (MapEx.getBool(done, localId.ToString()))
				throw new Refusal(-1, "task " + localId + " was rewarded today");
			prize(p, localId);
			done[localId.ToString()] = true;
			p.info.dayTasks = JSON.JsonEncode(done);
			return none;
		}

		static void prize(Player p, int localId)
		{
			DBAchevement row = DBCFAchevement.getbyID(localId) ?? throw new Refusal(-1, "no task " + localId);
			p.info.lvl += row.Exp;
			p.info.crystal += row.Diamond;
		}

		#endregion

		#region chat and mail

		/// <summary>
		/// Type 1 to everyone, 2 to the player named, 3 to the speaker's alliance.
		/// </summary>
		public object[] sendChat(Player p, NChat chat)
		{
			if (chat.type < 1 || chat.type > 3 || (chat.type == 2 && !players.Exists(x => x.info.pname == chat.toPName)))
				throw new Refusal(-1, "nobody to chat to");
			if (chat.type == 3 && p.info.clancid.Length == 0)
				throw new Refusal(-32, "no alliance");
			NChat c = new NChat() { ncid = chats.Count + 1, uuid = p.info.pid, type = chat.type, content = chat.content,
				toPName = chat.toPName, fromPName = p.info.pname, createTime = now() };
			chats.Add(c);
			if (c.type == 3)
				chatClans[c.ncid] = p.info.clancid;
			return none;
		}

		/// <summary>
		/// Type 2 to the player named, 3 (feedback) to the game masters (players of type 2); 1 (to
		/// everyone) and 4 (to the player named) are the game masters' own.
		/// </summary>
		public object[] sendMail(Player p, NMail mail)
		{
			if ((mail.type == 1 || mail.type == 4) && p.info.type != 2)
				throw new Refusal(-1, "only game masters send mail of type " + mail.type);
			List<Player> to = mail.type == 1 ? players : mail.type == 3 ? players.FindAll(x => x.info.type == 2)
				: players.FindAll(x => x.info.pname == mail.toPName);
			if (mail.type < 1 || mail.type > 4 || ((mail.type == 2 || mail.type == 4) && to.Count == 0))
				throw new Refusal(-1, "nobody called " + mail.toPName);
			foreach (Player x in to) {
				x.mails.Add(new NMail() { mid = ++x.mailSeq, type = mail.type, createTime = now(), title = mail.title,
					content = mail.content, toPName = x.info.pname, fromPName = p.info.pname });
			}
			return none;
		}

		public object[] readNMail(Player p, int mid)
		{
			NMail m = p.mails.Find(x => x.mid == mid) ?? throw new Refusal(-1, "no mail " + mid);
			m.isRead = true;
			return none;
		}

		#endregion

		#region rankings

		// A page (from 1) of the players by renown: this week's (type 0) or all of it (type 1).
		object[] rankPlayers(int page, bool week)
		{
			long t = now();
			List<Player> sorted = new List<Player>(players);
			sorted.Sort((a, b) => week && b.weekly(t) != a.weekly(t) ? b.weekly(t) - a.weekly(t)
				: b.info.renown != a.info.renown ? b.info.renown - a.info.renown : a.info.pid - b.info.pid);
			NRankUsers m = new NRankUsers() { lists = new ArrayList() };
			for (int k = Math.Max(0, (page - 1) * pageSize); k < Math.Min(sorted.Count, page * pageSize); k++) {
				NPlayer i = sorted[k].info;
				m.lists.Add(new NRankUser() { pid = i.pid, pname = i.pname, pexp = i.lvl, clancid = i.clancid, clanIcon = i.cicon,
					clanName = i.cname, rankIndex = k + 1, renown = i.renown, weekRenown = sorted[k].weekly(t), type = week ? 0 : 1 });
			}
			return new object[] { m };
		}

		public object[] getNRankUse(Player p, int page)
		{
			return rankPlayers(page, true);
		}

		public object[] getNRankUsersByAll(Player p, int page)
		{
			return rankPlayers(page, false);
		}

		// A page of the alliances by their members' renown, this week's or all of it.
		object[] rankClans(int page, bool week)
		{
			long t = now();
			List<NRankClan> all = new List<NRankClan>();
			foreach (Clan c in clans) {
				NRankClan r = new NRankClan() { ccid = c.info.ccid, icon = c.info.icon, cname = c.info.cname, type = week ? 0 : 1,
					curnum = c.members.Count, maxnum = c.info.maxNum };
				foreach (NClanMember mb in c.members) {
					Player x = player(mb.pcid);
					r.renownAll += x.info.renown;
					r.renownWeek += x.weekly(t);
				}
				all.Add(r);
			}
			all.Sort((a, b) => week && b.renownWeek != a.renownWeek ? b.renownWeek - a.renownWeek
				: b.renownAll != a.renownAll ? b.renownAll - a.renownAll : string.CompareOrdinal(a.ccid, b.ccid));
			NRankClans m = new NRankClans() { list = new ArrayList() };
			for (int k = Math.Max(0, (page - 1) * pageSize); k < Math.Min(all.Count, page * pageSize); k++) {
				all[k].currank = k + 1;
				m.list.Add(all[k]);
			}
			return new object[] { m };
		}

		public object[] getNRankClan(Player p, int page)
		{
			return rankClans(page, true);
		}

		public object[] getNRankClanByAll(Player p, int page)
		{
			return rankClans(page, false);
		}

		#endregion

		#region alliances

		Clan clan(string ccid)
		{
			return clans.Find(c => c.info.ccid == ccid) ?? throw new Refusal(-29, "no alliance " + ccid);
		}

		Clan clanOf(Player p)
		{
			return p.info.clancid.Length == 0 ? throw new Refusal(-32, "no alliance") : clan(p.info.clancid);
		}

		// The gold and oil each donated for an alliance's next level; each level adds eachHP and
		// eachAtt per cent.
		static long nextLevel(int level)
		{
			return 1000000L * (level + 1);
		}

		void join(Clan c, Player x, int post)
		{
			c.members.Add(new NClanMember() { ccid = c.info.ccid, pcid = x.info.pid, pname = x.info.pname, post = post });
			c.info.curNum = c.members.Count;
			x.info.clancid = c.info.ccid;
			x.info.cname = c.info.cname;
			x.info.cicon = c.info.icon;
		}

		// x leaves c; code (-29, -32) when someone else made it leave, for its next heartbeat.
		void leave(Clan c, Player x, int code)
		{
			c.members.Remove(c.member(x.info.pid));
			c.info.curNum = c.members.Count;
			x.info.clancid = x.info.cname = string.Empty;
			x.info.cicon = 0;
			x.info.lastLeaveClan = now();
			x.clanLoss = code;
		}

		NClanMembers membersMsg(Clan c)
		{
			long t = now();
			foreach (NClanMember mb in c.members) {
				Player x = player(mb.pcid);
				mb.pname = x.info.pname;
				mb.renownAll = x.info.renown;
				mb.renownWeek = x.weekly(t);
			}
			return new NClanMembers() { list = new ArrayList(c.members) };
		}

		/// <summary>
		/// A new alliance led by the player, who needs an alliance harbour (its level gives the
		/// number of members).
		/// </summary>
		public object[] creatClan(Player p, int icon, string name, string desc, string rscType, int cost, int crystal)
		{
			if (p.info.clancid.Length > 0)
				throw new Refusal(-35, "already in an alliance");
			NBuild harbour = p.builds.Find(b => b.gid == DBGIDS.Alliance && b.lvl > 0) ?? throw new Refusal(-44, "no harbour");
			name = name.Trim();
			if (name.Length == 0 || clans.Exists(c => c.info.cname == name))
				throw new Refusal(-1, "alliance name empty or taken");
			p.pay(rscType, cost, crystal);
			Clan k = new Clan();
			k.info.ccid = "c" + ++clanSeq;
			k.info.cname = name;
			k.info.icon = icon;
			k.info.desc = desc;
			k.info.createTime = now();
			k.info.maxNum = DBCFBuilding.getbyGIDAndLev(DBGIDS.Alliance, harbour.lvl).MaxMembers;
			k.info.eachHP = k.info.eachAtt = 5;
			k.info.maxGold = k.info.maxOil = nextLevel(0);
			clans.Add(k);
			join(k, p, 0);
			return new object[] { new NStrVal() { val = k.info.ccid } };
		}

		// The player's own alliance, its members and the requests to join it: empty ones for a
		// player with none (the client's own "no alliance").
		public object[] getOwnClan(Player p)
		{
			return new object[] { clanMsg(p) };
		}

		public object[] getOwnClanMember(Player p)
		{
			Clan c = own(p);
			return new object[] { c == null ? new NClanMembers() { list = new ArrayList() } : membersMsg(c) };
		}

		public object[] getOwnClanRequest(Player p)
		{
			Clan c = own(p);
			return new object[] { new NClanRequests() { list = c == null ? new ArrayList() : new ArrayList(c.requests) } };
		}

		public object[] changeClan(Player p, int icon, string desc)
		{
			Clan c = clanOf(p);
			if (c.member(p.info.pid).post != 0)
				throw new Refusal(-1, "only the leader changes the alliance");
			c.info.icon = icon;
			c.info.desc = desc;
			foreach (NClanMember mb in c.members)
				player(mb.pcid).info.cicon = icon;
			return none;
		}

		/// <summary>
		/// A request to join, which the alliance's leader or elders accept or refuse.
		/// </summary>
		public object[] joinInClan(Player p, string ccid)
		{
			if (p.info.clancid.Length > 0)
				throw new Refusal(-35, "already in an alliance");
			Clan c = clan(ccid);
			if (c.members.Count >= c.info.maxNum)
				throw new Refusal(-1, "alliance " + ccid + " is full");
			if (!c.requests.Exists(r => r.pcid == p.info.pid))
				c.requests.Add(new NClanRequest() { ccid = ccid, pcid = p.info.pid, pname = p.info.pname, renown = p.info.renown });
			return none;
		}

		// The request of pcid to the alliance p leads or is an elder of.
		NClanRequest request(Player p, string ccid, int pcid, out Clan c)
		{
			c = clanOf(p);
			if (c.info.ccid != ccid)
				throw new Refusal(-32, "not of alliance " + ccid);
			if (c.member(p.info.pid).post > 1)
				throw new Refusal(-1, "only the leader and elders answer requests");
			return c.requests.Find(r => r.pcid == pcid) ?? throw new Refusal(-1, "no request of " + pcid);
		}

		public object[] acceptJoinIn(Player p, string ccid, int pcid)
		{
			NClanRequest r = request(p, ccid, pcid, out Clan c);
			Player x = player(pcid);
			if (x.info.clancid.Length > 0)
				throw new Refusal(-35, pcid + " is in an alliance");
			if (c.members.Count >= c.info.maxNum)
				throw new Refusal(-1, "alliance " + ccid + " is full");
			c.requests.Remove(r);
			join(c, x, 2);
			return none;
		}

		public object[] refuseJoinIn(Player p, string ccid, int pcid)
		{
			NClanRequest r = request(p, ccid, pcid, out Clan c);
			c.requests.Remove(r);
			return none;
		}

		public object[] searchClan(Player p, string name)
		{
			NClans m = new NClans() { list = new ArrayList() };
			foreach (Clan c in clans) {
				if (c.info.cname.IndexOf(name.Trim(), StringComparison.OrdinalIgnoreCase) >= 0)
					m.list.Add(c.info);
			}
			return new object[] { m };
		}

		public object[] seeClan(Player p, string ccid)
		{
			Clan c = clan(ccid);
			return new object[] { c.info, membersMsg(c) };
		}

		/// <summary>
		/// The leader or an elder puts out a member who doesn't lead.
		/// </summary>
		public object[] outClanMember(Player p, int pid)
		{
			Clan c = clanOf(p);
			if (pid == p.info.pid || c.member(p.info.pid).post > 1 || c.member(pid).post == 0)
				throw new Refusal(-1, "can't put out " + pid);
			leave(c, player(pid), -32);
			return none;
		}

		/// <summary>
		/// The leader makes a member an elder (1) or a member again (2).
		/// </summary>
		public object[] allotClanPost(Player p, int pid, int post)
		{
			Clan c = clanOf(p);
			NClanMember them = c.member(pid);
			if (c.member(p.info.pid).post != 0 || them.post == 0 || post < 1 || post > 2)
				throw new Refusal(-1, "can't give post " + post + " to " + pid);
			them.post = post;
			return none;
		}

		public object[] donateClanGold(Player p, int donateGold, int goldPaid, int crystal)
		{
			return donate(p, ResType.Gold, donateGold, goldPaid, crystal);
		}

		public object[] donateClanOil(Player p, int donateOil, int oilPaid, int crystal)
		{
			return donate(p, ResType.Oil, donateOil, oilPaid, crystal);
		}

		// Once a day of each resource; the alliance goes up a level once both are in.
		object[] donate(Player p, string rscType, int amount, int paid, int crystal)
		{
			Clan c = clanOf(p);
			NClanMember me = c.member(p.info.pid);
			bool gold = DBUtl.isGold(rscType);
			long t = now();
			if (amount <= 0 || (gold ? me.lastDGold : me.lastDOil) / day == t / day)
				throw new Refusal(-1, "donated today");
			p.pay(rscType, paid, crystal);
			if (gold) {
				me.donateGold += amount;
				me.lastDGold = t;
				c.info.curGold += amount;
			} else {
				me.donateOil += amount;
				me.lastDOil = t;
				c.info.curOil += amount;
			}
			if (c.info.curGold >= c.info.maxGold && c.info.curOil >= c.info.maxOil) {
				c.info.curGold -= c.info.maxGold;
				c.info.curOil -= c.info.maxOil;
				c.info.pointHP++;
				c.info.pointAtt++;
				c.info.maxGold = c.info.maxOil = nextLevel(c.info.pointAtt);
			}
			return none;
		}

		/// <summary>
		/// A member leaves; when the leader leaves, the alliance is dissolved.
		/// </summary>
		public object[] exitClan(Player p, string ccid)
		{
			Clan c = clanOf(p);
			if (c.info.ccid != ccid)
				throw new Refusal(-32, "not of alliance " + ccid);
			if (c.member(p.info.pid).post == 0) {
				foreach (NClanMember mb in c.members.ToArray()) {
					if (mb.pcid != p.info.pid)
						leave(c, player(mb.pcid), -29);
				}
				clans.Remove(c);
			}
			leave(c, p, 0);
			return none;
		}

		#endregion
	}
}
