// Stands in for the game's server: one player as the server keeps it in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using ServiceClientBuilder;

namespace Server
{
	/// <summary>
	/// A player: the record the client reads (NPlayer), the island's buildings and what is in them,
	/// the reports and mails it got, and its session's battle. Times are the client's clock base,
	/// milliseconds since 0001-01-01 (Utl.nowMS).
	/// </summary>
	public class Player
	{
		public readonly NPlayer info = new NPlayer();
		/// <summary>
		/// The account (NUser.uid) it logs in with.
		/// </summary>
		public readonly string account;
		public readonly List<NBuild> builds = new List<NBuild>();
		// Researched levels by ship gid; a ship not in it is at level 1.
		public readonly Hashtable techs = new Hashtable();
		public readonly List<NArmy> armys = new List<NArmy>();
		public readonly List<NProducte> producing = new List<NProducte>();
		// Spell counts by gid.
		public readonly Hashtable spells = new Hashtable();
		// Heroes by gid: hp, damage and speed are the bonuses over the unit's own, up to the max ones.
		public readonly Hashtable heros = new Hashtable();
		public readonly List<NNPCBeFighted> npcs = new List<NNPCBeFighted>();
		public readonly List<NAchievement> achievements = new List<NAchievement>();
		public readonly List<NAttMail> attMails = new List<NAttMail>();
		public readonly List<NMail> mails = new List<NMail>();
		// The counts the achievement goals other than building levels measure, by goal name.
		public readonly Hashtable progress = new Hashtable();

		public int session;
		public int mailSeq;
		// The last chat this player has had.
		public int lastChat;
		// The code the next heartbeat reports after someone else took the player out of its alliance.
		public int clanLoss;
		public long lastLogin;
		// Renown won in week (counted in weeks from 0001-01-01).
		const long weekMs = 7L * 24 * 3600 * 1000;
		int weekRenown;
		long week;

		// The player last found to attack (the next search goes on after it), and the battle under
		// way: its start, deploy records, the piece it can win and the report it hits back for; or
		// the NPC fight's piece.
		public Player target;
		public long fightBegin;
		public ArrayList fightInfos;
		public NEnergy piece;
		public int pieceNpc;
		public NAttMail hitBackMail;

		public Player(string account)
		{
			this.account = account;
		}

		/// <summary>
		/// A building of the island by its client id; obstacle: a wall, decoration or obstacle,
		/// whose ids the client counts apart (maxObstId) from the other buildings' (maxBuidId).
		/// </summary>
		public NBuild build(int bid, bool obstacle = false)
		{
			foreach (NBuild b in builds) {
				if (b.client_id == bid && (b.type == SType.TWall || b.type == SType.TDecoration || b.type == SType.TObstruct) == obstacle)
					return b;
			}
			throw new Refusal(-1, "no building " + bid);
		}

		/// <summary>
		/// Places a building at level 0, idle: Service.start builds it up.
		/// </summary>
		public NBuild add(int bid, int gid, int gIndex, long now)
		{
			DBBuilding row = DBCFBuilding.getbyGIDAndLev(gid, 1) ?? throw new Refusal(-1, "no building kind " + gid);
			NBuild b = new NBuild() { client_id = bid, gid = gid, pos_index = gIndex, type = row.Type, state = BState.Idle, pro_res_beg_time = now };
			builds.Add(b);
			return b;
		}

		public long stored(string rscType)
		{
			return DBUtl.isOil(rscType) ? info.stored_oil : info.stored_gold;
		}

		/// <summary>
		/// What the island's storages hold of a resource: the headquarters' and storages' caps at
		/// their levels.
		/// </summary>
		public long capacity(string rscType)
		{
			long max = 0;
			foreach (NBuild b in builds) {
				DBBuilding row = DBCFBuilding.getbyGIDAndLev(b.gid, b.lvl);
				if (row != null)
					max += DBUtl.isOil(rscType) ? row.MaxStoredOil : row.MaxStoredGold;
			}
			return max;
		}

		/// <summary>
		/// Pays cost of a resource ("g", "o" or "c" gems; nothing for any other) and crystal gems;
		/// refused when the player hasn't got them.
		/// </summary>
		public void pay(string rscType, long cost, long crystal)
		{
			if (rscType == ResType.Gem) {
				crystal += cost;
				cost = 0;
			}
			bool res = DBUtl.isGold(rscType) || DBUtl.isOil(rscType);
			if (cost < 0 || crystal < 0 || (res && stored(rscType) < cost) || info.crystal < crystal)
				throw new Refusal(-1, "can't pay " + cost + " " + rscType + " and " + crystal + " gems");
			if (res)
				gain(rscType, -cost);
			info.crystal -= crystal;
		}

		/// <summary>
		/// Adds to gold or oil up to what the storages hold (nothing to any other: gems come only as
		/// rewards); gives what was added.
		/// </summary>
		public long gain(string rscType, long amount)
		{
			if (!DBUtl.isGold(rscType) && !DBUtl.isOil(rscType))
				return 0;
			if (amount > 0)
				amount = Math.Max(0, Math.Min(amount, capacity(rscType) - stored(rscType)));
			if (DBUtl.isOil(rscType))
				info.stored_oil += amount;
			else
				info.stored_gold += amount;
			return amount;
		}

		/// <summary>
		/// The hero patches of energy gid 1, 2 or 3.
		/// </summary>
		public ref int pieces(int egid)
		{
			switch (egid) {
			case 1:
				return ref info.pieceHPNum;
			case 2:
				return ref info.pieceAttNum;
			case 3:
				return ref info.pieceSpeedNum;
			}
			throw new Refusal(-1, "no hero patch " + egid);
		}

		public NHero hero(int hgid)
		{
			return heros[hgid] as NHero ?? throw new Refusal(-1, "no hero " + hgid);
		}

		public int techLevel(int gid)
		{
			return Math.Max(1, MapEx.getInt(techs, gid));
		}

		public void count(string goal, int amount)
		{
			progress[goal] = MapEx.getInt(progress, goal) + amount;
		}

		/// <summary>
		/// Renown won or lost in a fight; what was won counts for this week's ranking.
		/// </summary>
		public void addRenown(int delta, long now)
		{
			weekRenown = weekly(now) + Math.Max(0, delta);
			week = now / weekMs;
			info.renown = Math.Max(0, info.renown + delta);
		}

		/// <summary>
		/// The renown won this week.
		/// </summary>
		public int weekly(long now)
		{
			return now / weekMs == week ? weekRenown : 0;
		}

		/// <summary>
		/// Takes the ships and spells a fight's deploy records used (type 1 a ship of arsenal bcid,
		/// type 3 a spell).
		/// </summary>
		public void spend(NAttackInfos deployed)
		{
			foreach (NAttackInfo d in deployed.infos) {
				if (d.type == 3) {
					spells[d.gid] = Math.Max(0, MapEx.getInt(spells, d.gid) - d.num);
					continue;
				}
				NArmy a = armys.Find(x => x.gid == d.gid && x.buildClientId == d.bcid);
				if (a != null && (a.num -= d.num) <= 0)
					armys.Remove(a);
			}
		}

		/// <summary>
		/// Adds trained ships to an arsenal's fleet, at their researched level.
		/// </summary>
		public void addShips(int bid, int gid, int num)
		{
			NArmy a = armys.Find(x => x.gid == gid && x.buildClientId == bid);
			if (a == null) {
				a = new NArmy() { gid = gid, buildClientId = bid };
				armys.Add(a);
			}
			a.lvl = techLevel(gid);
			a.num += num;
		}

		/// <summary>
		/// Grants the login reward the client was given: 2 gems, 3 gold, 4 oil, 5 ships (gid into
		/// arsenal bcid), 6 builders, 7 spells (gid), 9 hero patches (gid).
		/// </summary>
		public void grant(NRewards rewards)
		{
			foreach (NReward r in rewards.lists) {
				switch (r.type) {
				case 2:
					info.crystal += r.val;
					break;
				case 3:
					gain(ResType.Gold, r.val);
					break;
				case 4:
					gain(ResType.Oil, r.val);
					break;
				case 5:
					if (r.bcid > 0)
						addShips(r.bcid, r.gid, r.val);
					break;
				case 6:
					info.maxOrderNum += r.val;
					break;
				case 7:
					spells[r.gid] = MapEx.getInt(spells, r.gid) + r.val;
					break;
				case 9:
					pieces(r.gid) += r.val;
					break;
				}
			}
		}

		// The messages of the island as the login, going home and looking at it give them.
		public NBuilds buildsMsg()
		{
			return new NBuilds() { builds = new ArrayList(builds) };
		}

		public NTeches techesMsg()
		{
			NTeches m = new NTeches() { techs = new ArrayList() };
			foreach (DictionaryEntry e in techs)
				m.techs.Add(new NTech() { gid = (int)e.Key, lvl = (int)e.Value });
			return m;
		}

		public NArmys armysMsg()
		{
			return new NArmys() { armys = new ArrayList(armys) };
		}

		public NHeros herosMsg()
		{
			return new NHeros() { lists = new ArrayList(heros.Values) };
		}

		public NSpells spellsMsg()
		{
			NSpells m = new NSpells() { lists = new ArrayList() };
			foreach (DictionaryEntry e in spells)
				m.lists.Add(new NSpell() { gid = (int)e.Key, num = (int)e.Value });
			return m;
		}
	}
}
