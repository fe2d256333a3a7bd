/*
 * Defines data classes that convert to and from Hashtables keyed by fixed integers. Each class's
 * toMap writes a -1 entry holding its _CID constant, then one entry per field, with ints, longs,
 * doubles and bools boxed and strings stored as they are. Its static parse goes the other way: it
 * wraps the incoming Hashtable with NewMap.create and reads each field back through a typed getter
 * under the same key. List classes hold an ArrayList of one item type and convert it element by
 * element, so nested objects become nested Hashtables and back again.
 */
using System.Collections;

namespace ServiceClientBuilder
{
	/// <summary>
	/// A flat record of four fields. toMap and parse must use the same integer key for each field,
	/// because parse finds a value only by its key.
	/// </summary>
	public class NAchievement
	{
  		/// <summary>
  		/// toMap writes _CID under key -1 so a receiver can tell which class a map holds. parse
  		/// never reads it back, so a map with a different -1 value still parses if its field keys
  		/// match.
  		/// </summary>
  		public const int _CID = 599038465;
  		public int gid ;
  		public int localId ;
  		public int val ;
  		public bool isDraw ;
		
		public NAchievement ()
		{
		}
		
		/// <summary>
		/// Builds a new Hashtable on each call. The value fields are boxed, so changing a field
		/// later does not alter a map that was already built.
		/// </summary>
		public Hashtable toMap()
		{
			Hashtable map = new Hashtable ();
		    // Hashtable.Add throws ArgumentException on a repeated key, so every key in one map
		    // must be distinct. Key -1 holds the class tag in every class here.
		    map.Add(-1, _CID);
		    // The gid key recurs in NArmy, NAttackInfo and NBuild, so a map's field keys alone do
		    // not show which class built it; only the -1 entry does.
		    map.Add(102338, gid);
		    map.Add(338409958, localId);
		    map.Add(116513, val);
		    map.Add(-1180563058, isDraw);
		    return map;
		}
		
		/// <summary>
		/// Returns null for a null map instead of throwing. The list helpers rely on this to drop
		/// null entries.
		/// </summary>
		public static NAchievement parse (Hashtable map)
		{
			if (null == map)
				return null;
			// All reads go through the NewMap wrapper. Each getter must match the type toMap boxed
			// for that key, for example getBool for isDraw.
			NewMap newMap = global::NewMap.create(map);
			NAchievement resultObj = new NAchievement();
			resultObj.gid = newMap.getInt(102338);
			resultObj.localId = newMap.getInt(338409958);
			resultObj.val = newMap.getInt(116513);
			resultObj.isDraw = newMap.getBool(-1180563058);
			return resultObj;
		}
	}
	
	/// <summary>
	/// Wraps a list of NAchievement. toMap nests each element as its own Hashtable inside one
	/// ArrayList entry.
	/// </summary>
	public class NAchievements
	{
  		public const int _CID = 1390323346;
  		/// <summary>
  		/// Must hold only NAchievement instances. lists_maps casts each element to NAchievement, so
  		/// any other type throws InvalidCastException.
  		/// </summary>
  		public ArrayList lists ;
		
		public NAchievements ()
		{
		}
		
		/// <summary>
		/// A null lists field gives an empty ArrayList, so toMap still writes a list entry. A null
		/// element inside lists becomes a null NAchievement, and calling e.toMap() on it throws
		/// NullReferenceException.
		/// </summary>
		public ArrayList lists_maps()
		{
			ArrayList list = new ArrayList();
			if (null == lists)
				return list;
		    foreach (NAchievement e in lists) {
		        Hashtable elem = e.toMap();
		        if (null == elem)
		          continue;
		      	list.Add(elem);
		    }
		    return list;
		}
		
		/// <summary>
		/// Unlike lists_maps, this has no null guard, so a null maps argument makes foreach throw.
		/// Null entries reach parse, which returns null, and are dropped: [map, null, map] gives a
		/// two-element list.
		/// </summary>
		public static ArrayList maps_lists(ArrayList maps)
		{
			ArrayList list = new ArrayList();
		    foreach (Hashtable e in maps) {
		        NAchievement elem = NAchievement.parse(e);
		        if (null == elem)
		          continue;
		      	list.Add(elem);
		    }
		    return list;
		}
		
		/// <summary>
		/// NChats uses the same list key, so only _CID tells the two wrapper maps apart.
		/// </summary>
		public Hashtable toMap()
		{
			Hashtable map = new Hashtable ();
		    map.Add(-1, _CID);
		  	map.Add(102982549, lists_maps());
		    return map;
		}
		
		/// <summary>
		/// Rebuilds the element list as NAchievement objects rather than keeping the raw maps. If
		/// getList yields null for a missing key, maps_lists throws.
		/// </summary>
		public static NAchievements parse (Hashtable map)
		{
			if (null == map)
				return null;
			NewMap newMap = global::NewMap.create(map);
			NAchievements resultObj = new NAchievements();
			resultObj.lists = maps_lists(newMap.getList(102982549));
			return resultObj;
		}
	}
	
	/// <summary>
	/// Six-field record. Its gid, lvl and num keys match those in NAttackInfo.
	/// </summary>
	public class NArmy
	{
  		public const int _CID = 74084107;
  		public int aid ;
  		/// <summary>
  		/// Starts as string.Empty, so a newly constructed object writes an empty string rather than
  		/// null. parse replaces it with whatever getString returns.
  		/// </summary>
  		public string aname = string.Empty;
  		public int gid ;
  		public int lvl ;
  		public int num ;
  		public int buildClientId ;
		
		public NArmy ()
		{
		}
		
		public Hashtable toMap()
		{
			Hashtable map = new Hashtable ();
		    map.Add(-1, _CID);
		    map.Add(96572, aid);
		    map.Add(92955244, aname);
		    map.Add(102338, gid);
		    map.Add(107554, lvl);
		    map.Add(109446, num);
		    map.Add(400364244, buildClientId);
		    return map;
		}
		
		/// <summary>
		/// Reads each field under the same key toMap writes it with. Changing a key in one method
		/// but not the other breaks the round trip for that field.
		/// </summary>
		public static NArmy parse (Hashtable map)
		{
			if (null == map)
				return null;
			NewMap newMap = global::NewMap.create(map);
			NArmy resultObj = new NArmy();
			resultObj.aid = newMap.getInt(96572);
			resultObj.aname = newMap.getString(92955244);
			resultObj.gid = newMap.getInt(102338);
			resultObj.lvl = newMap.getInt(107554);
			resultObj.num = newMap.getInt(109446);
			resultObj.buildClientId = newMap.getInt(400364244);
			return resultObj;
		}
	}
	
	/// <summary>
	/// List wrapper for NArmy, shaped like NAchievements but with its own list key and _CID.
	/// </summary>
	public class NArmys
	{
  		public const int _CID = -1998359864;
  		public ArrayList armys ;
		
		public NArmys ()
		{
		}
		
		/// <summary>
		/// A null armys field gives an empty list. Each element must be a non-null NArmy, because
		/// it is cast and then has toMap called on it.
		/// </summary>
		public ArrayList armys_maps()
		{
			ArrayList list = new ArrayList();
			if (null == armys)
				return list;
		    foreach (NArmy e in armys) {
		        Hashtable elem = e.toMap();
		        if (null == elem)
		          continue;
		      	list.Add(elem);
		    }
		    return list;
		}
		
		/// <summary>
		/// maps must be non-null and hold only Hashtables or nulls. Nulls are dropped because
		/// NArmy.parse returns null for them.
		/// </summary>
		public static ArrayList maps_armys(ArrayList maps)
		{
			ArrayList list = new ArrayList();
		    foreach (Hashtable e in maps) {
		        NArmy elem = NArmy.parse(e);
		        if (null == elem)
		          continue;
		      	list.Add(elem);
		    }
		    return list;
		}
		
		public Hashtable toMap()
		{
			Hashtable map = new Hashtable ();
		    map.Add(-1, _CID);
		  	map.Add(93086326, armys_maps());
		    return map;
		}
		
		public static NArmys parse (Hashtable map)
		{
			if (null == map)
				return null;
			NewMap newMap = global::NewMap.create(map);
			NArmys resultObj = new NArmys();
			// After a parse that does not throw, armys is always a new ArrayList, possibly empty,
			// since maps_armys never returns null.
			resultObj.armys = maps_armys(newMap.getList(93086326));
			return resultObj;
		}
	}
	
	/// <summary>
	/// The widest record here. It mixes int, string, bool and long fields with one nested
	/// NAttackInfos, which it stores as a map of its own.
	/// </summary>
	public class NAttMail
	{
  		public const int _CID = -511049782;
  		public int mid ;
  		public string mcid = string.Empty;
  		public int attPid ;
  		public string attName = string.Empty;
  		public string clancid = string.Empty;
  		public string clanName = string.Empty;
  		public int clanIcon ;
  		public int preRenown ;
  		public int attGold ;
  		public int attOil ;
  		public int star ;
  		public int attRenown ;
  		public bool isHitBack ;
  		public long createTime ;
  		public long endTime ;
  		/// <summary>
  		/// Not initialised, so it is null on a new NAttMail. toMap calls attInfo.toMap() directly,
  		/// so this field must be set first.
  		/// </summary>
  		public NAttackInfos attInfo ;
  		public int egid ;
  		public int num ;
		
		public NAttMail ()
		{
		}
		
		/// <summary>
		/// The order of the Add calls does not affect lookups, but a duplicated key would make Add
		/// throw ArgumentException.
		/// </summary>
		public Hashtable toMap()
		{
			Hashtable map = new Hashtable ();
		    map.Add(-1, _CID);
		    map.Add(108104, mid);
		    map.Add(3345713, mcid);
		    map.Add(-1407275222, attPid);
		    map.Add(-675925812, attName);
		    map.Add(853456552, clancid);
		    map.Add(686716417, clanName);
		    map.Add(686569455, clanIcon);
		    map.Add(-1866709618, preRenown);
		    map.Add(-676120927, attGold);
		    map.Add(-1407276175, attOil);
		    map.Add(3540562, star);
		    map.Add(-906389748, attRenown);
		    map.Add(346575504, isHitBack);
		    map.Add(1369213417, createTime);
		    map.Add(-1607243192, endTime);
		    // Stores the nested object as the Hashtable from NAttackInfos.toMap, which itself
		    // holds an ArrayList of per-attack maps. That gives three levels: mail, info list,
		    // single attack.
		    map.Add(-676062481, attInfo.toMap());
		    map.Add(3111229, egid);
		    map.Add(109446, num);
		    return map;
		}
		
		public static NAttMail parse (Hashtable map)
		{
			if (null == map)
				return null;
			// parse reads only the field keys it knows, so extra entries in the map are ignored.
			NewMap newMap = global::NewMap.create(map);
			NAttMail resultObj = new NAttMail();
			resultObj.mid = newMap.getInt(108104);
			resultObj.mcid = newMap.getString(3345713);
			resultObj.attPid = newMap.getInt(-1407275222);
			resultObj.attName = newMap.getString(-675925812);
			resultObj.clancid = newMap.getString(853456552);
			resultObj.clanName = newMap.getString(686716417);
			resultObj.clanIcon = newMap.getInt(686569455);
			resultObj.preRenown = newMap.getInt(-1866709618);
			resultObj.attGold = newMap.getInt(-676120927);
			resultObj.attOil = newMap.getInt(-1407276175);
			resultObj.star = newMap.getInt(3540562);
			resultObj.attRenown = newMap.getInt(-906389748);
			resultObj.isHitBack = newMap.getBool(346575504);
			// createTime and endTime are read with getLong to match the longs toMap boxed. The
			// createTime key is the same one NChat and NClan use.
			resultObj.createTime = newMap.getLong(1369213417);
			resultObj.endTime = newMap.getLong(-1607243192);
			// Fetches the nested map with getNewMap and hands it to NAttackInfos.parse. If that
			// fetch gives null, parse returns null and attInfo stays null, and toMap on this
			// object then throws NullReferenceException.
			resultObj.attInfo = NAttackInfos.parse(newMap.getNewMap(-676062481));
			// egid and num use the same keys as NEnergy's fields of those names.
			resultObj.egid = newMap.getInt(3111229);
			resultObj.num = newMap.getInt(109446);
			return resultObj;
		}
	}
	
	/// <summary>
	/// List wrapper for NAttMail. Converting each element also converts its nested attack list.
	/// </summary>
	public class NAttMails
	{
  		public const int _CID = 1337326057;
  		public ArrayList attMails ;
		
		public NAttMails ()
		{
		}
		
		/// <summary>
		/// Each element goes through NAttMail.toMap, so every element must be non-null and must
		/// also have a non-null attInfo.
		/// </summary>
		public ArrayList attMails_maps()
		{
			ArrayList list = new ArrayList();
			if (null == attMails)
				return list;
		    foreach (NAttMail e in attMails) {
		        Hashtable elem = e.toMap();
		        if (null == elem)
		          continue;
		      	list.Add(elem);
		    }
		    return list;
		}
		
		/// <summary>
		/// Builds NAttMail objects from a non-null list of maps and drops null entries.
		/// </summary>
		public static ArrayList maps_attMails(ArrayList maps)
		{
			ArrayList list = new ArrayList();
		    foreach (Hashtable e in maps) {
		        NAttMail elem = NAttMail.parse(e);
		        if (null == elem)
		          continue;
		      	list.Add(elem);
		    }
		    return list;
		}
		
		public Hashtable toMap()
		{
			Hashtable map = new Hashtable ();
		    map.Add(-1, _CID);
		  	map.Add(520209275, attMails_maps());
		    return map;
		}
		
		public static NAttMails parse (Hashtable map)
		{
			if (null == map)
				return null;
			NewMap newMap = global::NewMap.create(map);
			NAttMails resultObj = new NAttMails();
			resultObj.attMails = maps_attMails(newMap.getList(520209275));
			return resultObj;
		}
	}
	
	/// <summary>
	/// Record of one attack entry, with int fields, double x and y, and a long diffTime.
	/// </summary>
	public class NAttackInfo
	{
  		public const int _CID = 1603384836;
  		public int type ;
  		public int bcid ;
  		public int gid ;
  		public int lvl ;
  		public int num ;
  		public double x ;
  		public double y ;
  		public long diffTime ;
		
		public NAttackInfo ()
		{
		}
		
		/// <summary>
		/// x and y go in as boxed doubles and diffTime as a boxed long, which is why parse reads
		/// them with getDouble and getLong.
		/// </summary>
		public Hashtable toMap()
		{
			Hashtable map = new Hashtable ();
		    map.Add(-1, _CID);
		    map.Add(3575610, type);
		    map.Add(3018012, bcid);
		    map.Add(102338, gid);
		    map.Add(107554, lvl);
		    map.Add(109446, num);
		    map.Add(120, x);
		    map.Add(121, y);
		    map.Add(-97040270, diffTime);
		    return map;
		}
		
		public static NAttackInfo parse (Hashtable map)
		{
			if (null == map)
				return null;
			NewMap newMap = global::NewMap.create(map);
			NAttackInfo resultObj = new NAttackInfo();
			// The type key is shared with NBuild and NChat.
			resultObj.type = newMap.getInt(3575610);
			resultObj.bcid = newMap.getInt(3018012);
			resultObj.gid = newMap.getInt(102338);
			resultObj.lvl = newMap.getInt(107554);
			resultObj.num = newMap.getInt(109446);
			resultObj.x = newMap.getDouble(120);
			resultObj.y = newMap.getDouble(121);
			resultObj.diffTime = newMap.getLong(-97040270);
			return resultObj;
		}
	}
	
	/// <summary>
	/// Wrapper for NAttackInfo lists, used on its own and as the nested attInfo of NAttMail.
	/// </summary>
	public class NAttackInfos
	{
  		public const int _CID = -1834677521;
  		public ArrayList infos ;
		
		public NAttackInfos ()
		{
		}
		
		/// <summary>
		/// A null infos field gives an empty list, so an NAttMail whose attInfo has no list still
		/// serializes, with an empty nested list.
		/// </summary>
		public ArrayList infos_maps()
		{
			ArrayList list = new ArrayList();
			if (null == infos)
				return list;
		    foreach (NAttackInfo e in infos) {
		        Hashtable elem = e.toMap();
		        if (null == elem)
		          continue;
		      	list.Add(elem);
		    }
		    return list;
		}
		
		/// <summary>
		/// Requires a non-null list. A null entry is skipped because NAttackInfo.parse returns null
		/// for it.
		/// </summary>
		public static ArrayList maps_infos(ArrayList maps)
		{
			ArrayList list = new ArrayList();
		    foreach (Hashtable e in maps) {
		        NAttackInfo elem = NAttackInfo.parse(e);
		        if (null == elem)
		          continue;
		      	list.Add(elem);
		    }
		    return list;
		}
		
		public Hashtable toMap()
		{
			Hashtable map = new Hashtable ();
		    map.Add(-1, _CID);
		  	map.Add(100348293, infos_maps());
		    return map;
		}
		
		/// <summary>
		/// NAttMail.parse calls this with the nested map. A null map gives null rather than an
		/// empty object.
		/// </summary>
		public static NAttackInfos parse (Hashtable map)
		{
			if (null == map)
				return null;
			NewMap newMap = global::NewMap.create(map);
			NAttackInfos resultObj = new NAttackInfos();
			resultObj.infos = maps_infos(newMap.getList(100348293));
			return resultObj;
		}
	}
	
	/// <summary>
	/// Single-value wrapper. Its val key is the one NAchievement and NDouble also use for val, so
	/// _CID is what tells these kinds apart.
	/// </summary>
	public class NBool
	{
  		public const int _CID = 74111064;
  		public bool val ;
		
		public NBool ()
		{
		}
		
		public Hashtable toMap()
		{
			Hashtable map = new Hashtable ();
		    map.Add(-1, _CID);
		    map.Add(116513, val);
		    return map;
		}
		
		/// <summary>
		/// Reads only the val key, so any other entries in the map are ignored.
		/// </summary>
		public static NBool parse (Hashtable map)
		{
			if (null == map)
				return null;
			NewMap newMap = global::NewMap.create(map);
			NBool resultObj = new NBool();
			resultObj.val = newMap.getBool(116513);
			return resultObj;
		}
	}
	
	/// <summary>
	/// Building record with many int and long fields. Each long field must be read with getLong
	/// because toMap boxes it as a long.
	/// </summary>
	public class NBuild
	{
  		public const int _CID = -1997351232;
  		public int client_id ;
  		public string bname = string.Empty;
  		public int gid ;
  		public int lvl ;
  		public long cooldown ;
  		public int pos_index ;
  		public int state ;
  		public int type ;
  		public long cur_pro_res ;
  		public long pro_res_beg_time ;
  		public int cur_up_tech_gid ;
  		public long end_tech_up_time ;
  		public long begin_army_time ;
  		public long end_army_time ;
		
		public NBuild ()
		{
		}
		
		/// <summary>
		/// Writes fourteen field entries plus the -1 tag, fifteen keys in all.
		/// </summary>
		public Hashtable toMap()
		{
			Hashtable map = new Hashtable ();
		    map.Add(-1, _CID);
		    map.Add(-1904089585, client_id);
		    map.Add(93878765, bname);
		    map.Add(102338, gid);
		    map.Add(107554, lvl);
		    map.Add(-546109589, cooldown);
		    map.Add(1410805543, pos_index);
		    map.Add(109757585, state);
		    map.Add(3575610, type);
		    map.Add(-1164548849, cur_pro_res);
		    map.Add(1799759545, pro_res_beg_time);
		    map.Add(-1656969154, cur_up_tech_gid);
		    map.Add(-983812564, end_tech_up_time);
		    map.Add(213919769, begin_army_time);
		    map.Add(46408139, end_army_time);
		    return map;
		}
		
		/// <summary>
		/// Reads fields in the same key pairing toMap uses, with getString for bname, getLong for
		/// the six long fields and getInt for the rest.
		/// </summary>
		public static NBuild parse (Hashtable map)
		{
			if (null == map)
				return null;
			NewMap newMap = global::NewMap.create(map);
			NBuild resultObj = new NBuild();
			resultObj.client_id = newMap.getInt(-1904089585);
			resultObj.bname = newMap.getString(93878765);
			resultObj.gid = newMap.getInt(102338);
			resultObj.lvl = newMap.getInt(107554);
			resultObj.cooldown = newMap.getLong(-546109589);
			resultObj.pos_index = newMap.getInt(1410805543);
			resultObj.state = newMap.getInt(109757585);
			resultObj.type = newMap.getInt(3575610);
			resultObj.cur_pro_res = newMap.getLong(-1164548849);
			resultObj.pro_res_beg_time = newMap.getLong(1799759545);
			resultObj.cur_up_tech_gid = newMap.getInt(-1656969154);
			resultObj.end_tech_up_time = newMap.getLong(-983812564);
			resultObj.begin_army_time = newMap.getLong(213919769);
			resultObj.end_army_time = newMap.getLong(46408139);
			return resultObj;
		}
	}
	
	/// <summary>
	/// Unlike the wrapper classes, its two ArrayLists are written and read as they are, with no
	/// per-element conversion.
	/// </summary>
	public class NBuildBlast
	{
  		public const int _CID = -1227226344;
  		public int beAttPid ;
  		public ArrayList bcids ;
  		public ArrayList bgids ;
		
		public NBuildBlast ()
		{
		}
		
		/// <summary>
		/// bcids and bgids are added as references to the same ArrayList objects, so changing
		/// either list after toMap also changes what the map holds. A null list is stored as a null
		/// value, which Hashtable accepts.
		/// </summary>
		public Hashtable toMap()
		{
			Hashtable map = new Hashtable ();
		    map.Add(-1, _CID);
		    map.Add(411838797, beAttPid);
		    map.Add(93558487, bcids);
		    map.Add(93677651, bgids);
		    return map;
		}
		
		/// <summary>
		/// The lists come straight from getList without casting or conversion, so their element
		/// types are whatever the sender put there.
		/// </summary>
		public static NBuildBlast parse (Hashtable map)
		{
			if (null == map)
				return null;
			NewMap newMap = global::NewMap.create(map);
			NBuildBlast resultObj = new NBuildBlast();
			resultObj.beAttPid = newMap.getInt(411838797);
			resultObj.bcids = newMap.getList(93558487);
			resultObj.bgids = newMap.getList(93677651);
			return resultObj;
		}
	}
	
	/// <summary>
	/// List wrapper for NBuild with its own list key.
	/// </summary>
	public class NBuilds
	{
  		public const int _CID = -1788345933;
  		public ArrayList builds ;
		
		public NBuilds ()
		{
		}
		
		/// <summary>
		/// A null builds field gives an empty list. Each element is cast to NBuild and must be
		/// non-null.
		/// </summary>
		public ArrayList builds_maps()
		{
			ArrayList list = new ArrayList();
			if (null == builds)
				return list;
		    foreach (NBuild e in builds) {
		        Hashtable elem = e.toMap();
		        if (null == elem)
		          continue;
		      	list.Add(elem);
		    }
		    return list;
		}
		
		/// <summary>
		/// maps must be non-null. Null entries are dropped after NBuild.parse returns null for
		/// them.
		/// </summary>
		public static ArrayList maps_builds(ArrayList maps)
		{
			ArrayList list = new ArrayList();
		    foreach (Hashtable e in maps) {
		        NBuild elem = NBuild.parse(e);
		        if (null == elem)
		          continue;
		      	list.Add(elem);
		    }
		    return list;
		}
		
		public Hashtable toMap()
		{
			Hashtable map = new Hashtable ();
		    map.Add(-1, _CID);
		  	map.Add(-1378023483, builds_maps());
		    return map;
		}
		
		public static NBuilds parse (Hashtable map)
		{
			if (null == map)
				return null;
			NewMap newMap = global::NewMap.create(map);
			NBuilds resultObj = new NBuilds();
			resultObj.builds = maps_builds(newMap.getList(-1378023483));
			return resultObj;
		}
	}
	
	/// <summary>
	/// Chat message record. Its three strings start empty, and createTime is a long whose key
	/// NAttMail and NClan share.
	/// </summary>
	public class NChat
	{
  		public const int _CID = 74133702;
  		public int ncid ;
  		public int uuid ;
  		public int type ;
  		public string content = string.Empty;
  		public string toPName = string.Empty;
  		public string fromPName = string.Empty;
  		public long createTime ;
		
		public NChat ()
		{
		}
		
		/// <summary>
		/// The ncid, uuid and type fields are boxed ints. content and the two names go in as
		/// strings and may be null if set so.
		/// </summary>
		public Hashtable toMap()
		{
			Hashtable map = new Hashtable ();
		    map.Add(-1, _CID);
		    map.Add(3375504, ncid);
		    map.Add(3601339, uuid);
		    map.Add(3575610, type);
		    map.Add(951530617, content);
		    map.Add(-1169617568, toPName);
		    map.Add(65694097, fromPName);
		    map.Add(1369213417, createTime);
		    return map;
		}
		
		public static NChat parse (Hashtable map)
		{
			if (null == map)
				return null;
			NewMap newMap = global::NewMap.create(map);
			NChat resultObj = new NChat();
			resultObj.ncid = newMap.getInt(3375504);
			resultObj.uuid = newMap.getInt(3601339);
			resultObj.type = newMap.getInt(3575610);
			resultObj.content = newMap.getString(951530617);
			resultObj.toPName = newMap.getString(-1169617568);
			resultObj.fromPName = newMap.getString(65694097);
			resultObj.createTime = newMap.getLong(1369213417);
			return resultObj;
		}
	}
	
	/// <summary>
	/// List wrapper for NChat, shaped like NAchievements.
	/// </summary>
	public class NChats
	{
  		public const int _CID = -1996822419;
  		public ArrayList lists ;
		
		public NChats ()
		{
		}
		
		/// <summary>
		/// A null lists field gives an empty list. A null element throws when toMap is called on
		/// it.
		/// </summary>
		public ArrayList lists_maps()
		{
			ArrayList list = new ArrayList();
			if (null == lists)
				return list;
		    foreach (NChat e in lists) {
		        Hashtable elem = e.toMap();
		        if (null == elem)
		          continue;
		      	list.Add(elem);
		    }
		    return list;
		}
		
		public static ArrayList maps_lists(ArrayList maps)
		{
			ArrayList list = new ArrayList();
		    foreach (Hashtable e in maps) {
		        NChat elem = NChat.parse(e);
		        if (null == elem)
		          continue;
		      	list.Add(elem);
		    }
		    return list;
		}
		
		/// <summary>
		/// This list key is also NAchievements' list key, so only the -1 entry tells the two maps
		/// apart.
		/// </summary>
		public Hashtable toMap()
		{
			Hashtable map = new Hashtable ();
		    map.Add(-1, _CID);
		  	map.Add(102982549, lists_maps());
		    return map;
		}
		
		/// <summary>
		/// If getList yields null for a missing key, maps_lists throws in its foreach.
		/// </summary>
		public static NChats parse (Hashtable map)
		{
			if (null == map)
				return null;
			NewMap newMap = global::NewMap.create(map);
			NChats resultObj = new NChats();
			resultObj.lists = maps_lists(newMap.getList(102982549));
			return resultObj;
		}
	}
	
	/// <summary>
	/// Clan record whose gold and oil amounts are longs while its counts and points are ints. Each
	/// getter in parse matches those types.
	/// </summary>
	public class NClan
	{
  		public const int _CID = 74137540;
  		public string ccid = string.Empty;
  		public string cname = string.Empty;
  		public int icon ;
  		public string desc = string.Empty;
  		public int maxNum ;
  		public int curNum ;
  		public long createTime ;
  		public int pointHP ;
  		public int pointAtt ;
  		public int eachHP ;
  		public int eachAtt ;
  		public long curGold ;
  		public long curOil ;
  		public long maxGold ;
  		public long maxOil ;
		
		public NClan ()
		{
		}
		
		/// <summary>
		/// The ccid key is shared with NClanMember and NClanRequest, and the icon field uses its
		/// own key, distinct from the clanIcon key in NAttMail.
		/// </summary>
		public Hashtable toMap()
		{
			Hashtable map = new Hashtable ();
		    map.Add(-1, _CID);
		    map.Add(3047803, ccid);
		    map.Add(94802286, cname);
		    map.Add(3226745, icon);
		    map.Add(3079825, desc);
		    map.Add(-1081154686, maxNum);
		    map.Add(-1349154522, curNum);
		    map.Add(1369213417, createTime);
		    map.Add(-400606568, pointHP);
		    map.Add(466092785, pointAtt);
		    map.Add(-1310789943, eachHP);
		    map.Add(-1979788064, eachAtt);
		    map.Add(1125668544, curGold);
		    map.Add(-1349153934, curOil);
		    map.Add(843728868, maxGold);
		    map.Add(-1081154098, maxOil);
		    return map;
		}
		
		public static NClan parse (Hashtable map)
		{
			if (null == map)
				return null;
			NewMap newMap = global::NewMap.create(map);
			NClan resultObj = new NClan();
			resultObj.ccid = newMap.getString(3047803);
			resultObj.cname = newMap.getString(94802286);
			resultObj.icon = newMap.getInt(3226745);
			resultObj.desc = newMap.getString(3079825);
			resultObj.maxNum = newMap.getInt(-1081154686);
			resultObj.curNum = newMap.getInt(-1349154522);
			resultObj.createTime = newMap.getLong(1369213417);
			resultObj.pointHP = newMap.getInt(-400606568);
			resultObj.pointAtt = newMap.getInt(466092785);
			resultObj.eachHP = newMap.getInt(-1310789943);
			resultObj.eachAtt = newMap.getInt(-1979788064);
			resultObj.curGold = newMap.getLong(1125668544);
			resultObj.curOil = newMap.getLong(-1349153934);
			resultObj.maxGold = newMap.getLong(843728868);
			resultObj.maxOil = newMap.getLong(-1081154098);
			return resultObj;
		}
	}
	
	/// <summary>
	/// Member record in which lastDGold and lastDOil are longs and the other counters are ints.
	/// </summary>
	public class NClanMember
	{
  		public const int _CID = 2049758078;
  		public string ccid = string.Empty;
  		public int pcid ;
  		public string pname = string.Empty;
  		public int post ;
  		public int donateGold ;
  		public int donateOil ;
  		public int curDGold ;
  		public int curDOil ;
  		public long lastDGold ;
  		public long lastDOil ;
  		public int renownAll ;
  		public int renownWeek ;
		
		public NClanMember ()
		{
		}
		
		/// <summary>
		/// Uses the same ccid, pcid and pname keys as NClanRequest, so a member map also yields
		/// those three fields if parsed as a request.
		/// </summary>
		public Hashtable toMap()
		{
			Hashtable map = new Hashtable ();
		    map.Add(-1, _CID);
		    map.Add(3047803, ccid);
		    map.Add(3435086, pcid);
		    map.Add(106808059, pname);
		    map.Add(3446944, post);
		    map.Add(805138287, donateGold);
		    map.Add(1550000355, donateOil);
		    map.Add(532027524, curDGold);
		    map.Add(1125548334, curDOil);
		    map.Add(1987038702, lastDGold);
		    map.Add(-1459915132, lastDOil);
		    map.Add(-2123926378, renownAll);
		    map.Add(-1416559713, renownWeek);
		    return map;
		}
		
		public static NClanMember parse (Hashtable map)
		{
			if (null == map)
				return null;
			NewMap newMap = global::NewMap.create(map);
			NClanMember resultObj = new NClanMember();
			resultObj.ccid = newMap.getString(3047803);
			resultObj.pcid = newMap.getInt(3435086);
			resultObj.pname = newMap.getString(106808059);
			resultObj.post = newMap.getInt(3446944);
			resultObj.donateGold = newMap.getInt(805138287);
			resultObj.donateOil = newMap.getInt(1550000355);
			resultObj.curDGold = newMap.getInt(532027524);
			resultObj.curDOil = newMap.getInt(1125548334);
			resultObj.lastDGold = newMap.getLong(1987038702);
			resultObj.lastDOil = newMap.getLong(-1459915132);
			resultObj.renownAll = newMap.getInt(-2123926378);
			resultObj.renownWeek = newMap.getInt(-1416559713);
			return resultObj;
		}
	}
	
	/// <summary>
	/// List wrapper for NClanMember.
	/// </summary>
	public class NClanMembers
	{
  		public const int _CID = -882008907;
  		public ArrayList list ;
		
		public NClanMembers ()
		{
		}
		
		/// <summary>
		/// The local variable named list hides the field of the same name, so the field is reached
		/// as this.list. Without this., the method would check and loop over the new empty local
		/// and always return an empty list.
		/// </summary>
		public ArrayList list_maps()
		{
			ArrayList list = new ArrayList();
			if (null == this.list)
				return list;
		    foreach (NClanMember e in this.list) {
		        Hashtable elem = e.toMap();
		        if (null == elem)
		          continue;
		      	list.Add(elem);
		    }
		    return list;
		}
		
		/// <summary>
		/// A static method, so list here refers only to the local result.
		/// </summary>
		public static ArrayList maps_list(ArrayList maps)
		{
			ArrayList list = new ArrayList();
		    foreach (Hashtable e in maps) {
		        NClanMember elem = NClanMember.parse(e);
		        if (null == elem)
		          continue;
		      	list.Add(elem);
		    }
		    return list;
		}
		
		/// <summary>
		/// NClanMembers, NClanRequests, NClans and NEnergys all use this same list key.
		/// </summary>
		public Hashtable toMap()
		{
			Hashtable map = new Hashtable ();
		    map.Add(-1, _CID);
		  	map.Add(3322014, list_maps());
		    return map;
		}
		
		public static NClanMembers parse (Hashtable map)
		{
			if (null == map)
				return null;
			NewMap newMap = global::NewMap.create(map);
			NClanMembers resultObj = new NClanMembers();
			resultObj.list = maps_list(newMap.getList(3322014));
			return resultObj;
		}
	}
	
	/// <summary>
	/// Four-field record whose key for renown differs from the renown keys in NClanMember and
	/// NAttMail.
	/// </summary>
	public class NClanRequest
	{
  		public const int _CID = -735197653;
  		public string ccid = string.Empty;
  		public int pcid ;
  		public string pname = string.Empty;
  		public int renown ;
		
		public NClanRequest ()
		{
		}
		
		public Hashtable toMap()
		{
			Hashtable map = new Hashtable ();
		    map.Add(-1, _CID);
		    map.Add(3047803, ccid);
		    map.Add(3435086, pcid);
		    map.Add(106808059, pname);
		    map.Add(-934580981, renown);
		    return map;
		}
		
		public static NClanRequest parse (Hashtable map)
		{
			if (null == map)
				return null;
			NewMap newMap = global::NewMap.create(map);
			NClanRequest resultObj = new NClanRequest();
			resultObj.ccid = newMap.getString(3047803);
			resultObj.pcid = newMap.getInt(3435086);
			resultObj.pname = newMap.getString(106808059);
			resultObj.renown = newMap.getInt(-934580981);
			return resultObj;
		}
	}
	
	public class NClanRequests
	{
  		public const int _CID = -1316290648;
  		public ArrayList list ;
		
		public NClanRequests ()
		{
		}
		
		/// <summary>
		/// As in NClanMembers, this.list names the field, while the bare list is the local result
		/// being filled.
		/// </summary>
		public ArrayList list_maps()
		{
			ArrayList list = new ArrayList();
			if (null == this.list)
				return list;
		    foreach (NClanRequest e in this.list) {
		        Hashtable elem = e.toMap();
		        if (null == elem)
		          continue;
		      	list.Add(elem);
		    }
		    return list;
		}
		
		/// <summary>
		/// Requires a non-null list of maps. Null entries are dropped.
		/// </summary>
		public static ArrayList maps_list(ArrayList maps)
		{
			ArrayList list = new ArrayList();
		    foreach (Hashtable e in maps) {
		        NClanRequest elem = NClanRequest.parse(e);
		        if (null == elem)
		          continue;
		      	list.Add(elem);
		    }
		    return list;
		}
		
		public Hashtable toMap()
		{
			Hashtable map = new Hashtable ();
		    map.Add(-1, _CID);
		  	map.Add(3322014, list_maps());
		    return map;
		}
		
		public static NClanRequests parse (Hashtable map)
		{
			if (null == map)
				return null;
			NewMap newMap = global::NewMap.create(map);
			NClanRequests resultObj = new NClanRequests();
			resultObj.list = maps_list(newMap.getList(3322014));
			return resultObj;
		}
	}
	
	/// <summary>
	/// List wrapper for NClan.
	/// </summary>
	public class NClans
	{
  		public const int _CID = -1996703441;
  		public ArrayList list ;
		
		public NClans ()
		{
		}
		
		/// <summary>
		/// this.list is the field and the bare list is the local result. A null field gives an
		/// empty list.
		/// </summary>
		public ArrayList list_maps()
		{
			ArrayList list = new ArrayList();
			if (null == this.list)
				return list;
		    foreach (NClan e in this.list) {
		        Hashtable elem = e.toMap();
		        if (null == elem)
		          continue;
		      	list.Add(elem);
		    }
		    return list;
		}
		
		public static ArrayList maps_list(ArrayList maps)
		{
			ArrayList list = new ArrayList();
		    foreach (Hashtable e in maps) {
		        NClan elem = NClan.parse(e);
		        if (null == elem)
		          continue;
		      	list.Add(elem);
		    }
		    return list;
		}
		
		public Hashtable toMap()
		{
			Hashtable map = new Hashtable ();
		    map.Add(-1, _CID);
		  	map.Add(3322014, list_maps());
		    return map;
		}
		
		public static NClans parse (Hashtable map)
		{
			if (null == map)
				return null;
			NewMap newMap = global::NewMap.create(map);
			NClans resultObj = new NClans();
			resultObj.list = maps_list(newMap.getList(3322014));
			return resultObj;
		}
	}
	
	/// <summary>
	/// Single double wrapper stored under the same val key as NBool, so parsing a map with the
	/// wrong class's parse still reads that key, only through a different getter.
	/// </summary>
	public class NDouble
	{
  		public const int _CID = -1736280641;
  		public double val ;
		
		public NDouble ()
		{
		}
		
		public Hashtable toMap()
		{
			Hashtable map = new Hashtable ();
		    map.Add(-1, _CID);
		    map.Add(116513, val);
		    return map;
		}
		
		public static NDouble parse (Hashtable map)
		{
			if (null == map)
				return null;
			NewMap newMap = global::NewMap.create(map);
			NDouble resultObj = new NDouble();
			resultObj.val = newMap.getDouble(116513);
			return resultObj;
		}
	}
	
	/// <summary>
	/// Two-int record whose keys match NAttMail's egid and num. Since parse ignores _CID, an
	/// NAttMail map parsed here yields those two fields.
	/// </summary>
	public class NEnergy
	{
  		public const int _CID = -1709036426;
  		public int egid ;
  		public int num ;
		
		public NEnergy ()
		{
		}
		
		public Hashtable toMap()
		{
			Hashtable map = new Hashtable ();
		    map.Add(-1, _CID);
		    map.Add(3111229, egid);
		    map.Add(109446, num);
		    return map;
		}
		
		public static NEnergy parse (Hashtable map)
		{
			if (null == map)
				return null;
			NewMap newMap = global::NewMap.create(map);
			NEnergy resultObj = new NEnergy();
			resultObj.egid = newMap.getInt(3111229);
			resultObj.num = newMap.getInt(109446);
			return resultObj;
		}
	}
	
	/// <summary>
	/// List wrapper for NEnergy.
	/// </summary>
	public class NEnergys
	{
  		public const int _CID = -1440521539;
  		public ArrayList list ;
		
		public NEnergys ()
		{
		}
		
		/// <summary>
		/// this.list is the field and the bare list is the local result. Each element must be a
		/// non-null NEnergy.
		/// </summary>
		public ArrayList list_maps()
		{
			ArrayList list = new ArrayList();
			if (null == this.list)
				return list;
		    foreach (NEnergy e in this.list) {
		        Hashtable elem = e.toMap();
		        if (null == elem)
		          continue;
		      	list.Add(elem);
		    }
		    return list;
		}
		
		/// <summary>
		/// maps must be non-null. Entries that are null are skipped, and any entry that is not a
		/// Hashtable makes the cast in foreach throw.
		/// </summary>
		public static ArrayList maps_list(ArrayList maps)
		{
			ArrayList list = new ArrayList();
		    foreach (Hashtable e in maps) {
		        NEnergy elem = NEnergy.parse(e);
		        if (null == elem)
		          continue;
		      	list.Add(elem);
		    }
		    return list;
		}
		
		public Hashtable toMap()
		{
			Hashtable map = new Hashtable ();
		    map.Add(-1, _CID);
		  	map.Add(3322014, list_maps());
		    return map;
		}
		
		/// <summary>
		/// Returns null for a null map. Otherwise list is always a new ArrayList of NEnergy
		/// objects.
		/// </summary>
		public static NEnergys parse (Hashtable map)
		{
			if (null == map)
				return null;
			NewMap newMap = global::NewMap.create(map);
			NEnergys resultObj = new NEnergys();
			resultObj.list = maps_list(newMap.getList(3322014));
			return resultObj;
		}
	}
}
