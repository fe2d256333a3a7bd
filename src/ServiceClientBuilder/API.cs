/*
 * Defines data types that turn their fields into Hashtables keyed by fixed integer constants and
 * rebuild themselves from such maps. Each toMap writes the type's _CID under key -1 and one entry
 * per field. Each static parse returns null for a null map and otherwise reads the fields back
 * through a NewMap wrapper. NTeches nests NTech maps inside a list and converts every element in
 * both directions.
 */
namespace ServiceClientBuilder {
	using System.Collections;
	public class NStrings {
		public const int _CID = -1716853164;
		public ArrayList val;
		public Hashtable toMap() {
			var r = new Hashtable();
			// Key -1 carries _CID, but parse never reads it back, so the tag plays no part in
			// rebuilding the object.
			r.Add((int)-1, _CID);
			r.Add((int)116513, val);
			return r;
		}
		public static NStrings parse(Hashtable map) {
			if (map == null)
				return null;
			NewMap m = NewMap.create(map);
			return new NStrings() {
				val = m.getList(116513),
			};
		}
	}
	public class NTech {
		public const int _CID = 74637316;
		public int tid;
		public string tname = string.Empty;
		public int gid;
		public int lvl;
		public Hashtable toMap() {
			var r = new Hashtable();
			r.Add((int)-1, _CID);
			r.Add((int)114831, tid);
			r.Add((int)110502143, tname);
			r.Add((int)102338, gid);
			r.Add((int)107554, lvl);
			return r;
		}
		public static NTech parse(Hashtable map) {
			if (map == null)
				return null;
			NewMap m = NewMap.create(map);
			return new NTech() {
				tid = m.getInt(114831),
				tname = m.getString(110502143),
				gid = m.getInt(102338),
				lvl = m.getInt(107554),
			};
		}
	}
	public class NTeches {
		public const int _CID = -1287980110;
		public ArrayList techs;
		public ArrayList techs_maps() {
			var r = new ArrayList();
			if (techs == null)
				return r;
			// Every element is cast to NTech. Any other element type throws InvalidCastException,
			// and a null element throws NullReferenceException at e.toMap().
			foreach (NTech e in techs) {
				var d = e.toMap();
				if (d == null)
					continue;
				r.Add(d);
			}
			return r;
		}
		/// <summary>
		/// Unlike techs_maps, there is no null check here, so a null maps list throws in the
		/// foreach. Every element must be a Hashtable or null.
		/// </summary>
		public static ArrayList maps_techs(ArrayList maps) {
			var r = new ArrayList();
			foreach (Hashtable ele in maps) {
				var d = ele;
				var m = NTech.parse(d);
				// NTech.parse returns null only for a null element, so null entries are dropped.
				// For example, [map, null, map] yields two NTech objects.
				if (m == null)
					continue;
				r.Add(m);
			}
			return r;
		}
		public Hashtable toMap() {
			var r = new Hashtable();
			r.Add((int)-1, _CID);
			// Nested techs are stored as a list of their own maps, and a null techs field becomes
			// an empty list.
			r.Add((int)110235805, techs_maps());
			return r;
		}
		public static NTeches parse(Hashtable map) {
			if (map == null)
				return null;
			NewMap m = NewMap.create(map);
			return new NTeches() {
				techs = maps_techs(m.getList(110235805)),
			};
		}
	}
	public class NUser {
		public const int _CID = 74680633;
		public int id;
		public string uid = string.Empty;
		public string uuid = string.Empty;
		public string uname = string.Empty;
		public int type;
		public int state;
		public long logtin_time;
		public string model = string.Empty;
		public string channel = string.Empty;
		public string version = string.Empty;
		public string remain = string.Empty;
		public Hashtable toMap() {
			var r = new Hashtable();
			r.Add((int)-1, _CID);
			r.Add((int)3355, id);
			r.Add((int)115792, uid);
			r.Add((int)3601339, uuid);
			r.Add((int)111425664, uname);
			r.Add((int)3575610, type);
			r.Add((int)109757585, state);
			r.Add((int)-377953801, logtin_time);
			r.Add((int)104069929, model);
			r.Add((int)738950403, channel);
			r.Add((int)351608024, version);
			r.Add((int)-934624660, remain);
			return r;
		}
		public static NUser parse(Hashtable map) {
			if (map == null)
				return null;
			NewMap m = NewMap.create(map);
			return new NUser() {
				id = m.getInt(3355),
				uid = m.getString(115792),
				uuid = m.getString(3601339),
				uname = m.getString(111425664),
				type = m.getInt(3575610),
				state = m.getInt(109757585),
				logtin_time = m.getLong(-377953801),
				model = m.getString(104069929),
				channel = m.getString(738950403),
				version = m.getString(351608024),
				remain = m.getString(-934624660),
			};
		}
	}
	public class ReturnStatus {
		public const int _CID = 991275362;
		public int succ;
		public string msg = string.Empty;
		public long dt;
		public Hashtable toMap() {
			var r = new Hashtable();
			r.Add((int)-1, _CID);
			r.Add((int)3541570, succ);
			r.Add((int)108417, msg);
			r.Add((int)3216, dt);
			return r;
		}
		public static ReturnStatus parse(Hashtable map) {
			if (map == null)
				return null;
			NewMap m = NewMap.create(map);
			return new ReturnStatus() {
				succ = m.getInt(3541570),
				msg = m.getString(108417),
				dt = m.getLong(3216),
			};
		}
	}
}
