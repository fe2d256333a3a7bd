/*
 * Holds a player's account record: identity, level, crystal, progress counters, NPC results,
 * tutorial step, protection time, login streak, hero patches and daily tasks, and converts it to
 * and from a Hashtable. Most numbers sit behind properties that store them through NumEx.int2Bio
 * or NumEx.Long2Bio and read them back through NumEx.bio2Int or NumEx.bio2Long. instance builds a
 * new player's starting record. ToMap turns heroPatchs entries into nested maps through
 * DBHeroPatch.toMap, and parse rebuilds them, replacing missing NPC tables with empty ones.
 */
using System.Collections;

public class DBUser {
	
	//乐观锁
	public long _version;
	
	public int uid;//用户ID
	public string uname;//名字
	
	//type 0普通玩家 1开发人员
	private int _type;
	public int type {
		get{ return NumEx.bio2Int(_type); }
		set{ this._type =NumEx.int2Bio(value); }
	}

	private int _icon;
	public int icon {
		get{ return NumEx.bio2Int(_icon); }
		set{ this._icon =NumEx.int2Bio(value); }
	}

	private int _lev;
	public int lev {
		get{ return NumEx.bio2Int(_lev); }
		set{ this._lev = NumEx.int2Bio(value); }
	}

	private long _crystal;
	public long crystal {
		get{ return NumEx.bio2Long(_crystal); }
		set{ this._crystal = NumEx.Long2Bio(value); }
	}

	private int _dockId;
	public int dockId {
		get{ return NumEx.bio2Int(_dockId); }
		set{ this._dockId = NumEx.int2Bio(value); }
	}

	//公式挂载节点
	private int _swid;
	public int swid {
		get{ return NumEx.bio2Int(_swid); }
		set{ this._swid = NumEx.int2Bio(value); }
	}

	private int _swz;
	public int swz {
		get{ return NumEx.bio2Int(_swz); }
		set{ this._swz = NumEx.int2Bio(value); }
	}
	
	private int _djcwid;
	public int djcwid {//临时仓库子站挂载节点
		get{ return NumEx.bio2Int(_djcwid); }
		set{ this._djcwid = NumEx.int2Bio(value); }
	}

	//个人当前打掉的npc数量
	private int _currNpc;
	public int currNpc {
		get{ return NumEx.bio2Int(_currNpc); }
		set{ this._currNpc = NumEx.int2Bio(value); }
	}

	//障碍物最大索引
	private int _maxObstId;
	public int maxObstId{
		get{ return NumEx.bio2Int(_maxObstId); }
		set{ this._maxObstId = NumEx.int2Bio(value); }
	}

	//建筑物最大索引
	private int _maxBuidId;
	public int maxBuidId {
		get{ return NumEx.bio2Int(_maxBuidId); }
		set{ this._maxBuidId = NumEx.int2Bio(value); }
	}

	//攻击邮件最大索引
	private int _maxAttMailId;
	public int maxAttMailId {
		get{ return NumEx.bio2Int(_maxAttMailId); }
		set{ this._maxAttMailId = NumEx.int2Bio(value); }
	}

	//npc占领后的获得的星和资源量
	public Hashtable npcsStars;
	/// <summary>
	/// Each of these three tables passes by reference through ToMap and parse, and parse replaces a
	/// missing one with an empty table.
	/// </summary>
	public Hashtable npcsGoldRes;
	public Hashtable npcsOilRes;

	//步骤新手引导步骤记录
	private int _guid_step;
	public int guid_step {
		get{ return NumEx.bio2Int(_guid_step); }
		set{ this._guid_step = NumEx.int2Bio(value); }
	}
	
	//航运仓储队列的最大值
	private int _maxOrderNum;
	public int maxOrderNum {
		get{ return NumEx.bio2Int(_maxOrderNum); }
		set{ this._maxOrderNum = NumEx.int2Bio(value); }
	}

	//护航时间	
	private long _protectTime;
	public long protectTime {
		get{ return NumEx.bio2Long(_protectTime); }
		set{ this._protectTime = NumEx.Long2Bio(value); }
	}

	//英雄碎片列表
	public Hashtable heroPatchs = new Hashtable ();

	//是否需要显示每日登录奖励界面
	public bool needLoginReward;
	
	//连续登录时间
	private int _continuousLoginDays;
	public int continuousLoginDays {
		get{ return NumEx.bio2Int(_continuousLoginDays); }
		set{ this._continuousLoginDays = NumEx.int2Bio(value); }
	}

	private long _rankRewardTime;
	public long rankRewardTime {
		get{ return NumEx.bio2Long(_rankRewardTime); }
		set{ this._rankRewardTime = NumEx.Long2Bio(value); }
	}

	private int _firstPayStatus;
	public int firstPayStatus {
		get{ return NumEx.bio2Int(_firstPayStatus); }
		set{ this._firstPayStatus = NumEx.int2Bio(value); }
	}

	//日常任务信息
	public Hashtable taskDaily = new Hashtable ();

	private long _monthGemEndTime;
	public long monthGemEndTime {
		get{ return NumEx.bio2Long(_monthGemEndTime); }
		set{ this._monthGemEndTime = NumEx.Long2Bio(value); }
	}
        
	/// <summary>
	/// Routes each default of 0 through its setter, so those backing fields hold NumEx.int2Bio(0)
	/// or NumEx.Long2Bio(0).
	/// </summary>
	public DBUser(){
		type = 0;
		icon = 0;
		lev = 0;
		crystal = 0;
		dockId = 0;
		swid = 0;
		djcwid = 0;
		currNpc = 0;
		maxBuidId = 0;
		maxAttMailId = 0;
		guid_step = 0;
		maxOrderNum = 0;
		maxObstId = 0;
		protectTime = 0;
		continuousLoginDays = 0;
		rankRewardTime = 0;
		firstPayStatus = 0;
	}

	/// <summary>
	/// A missing entry (taste mode's starter profile has none) is made for gid, counting from zero.
	/// </summary>
	public void addHeroPatchs (int gid, int num)
	{
		// Adds num to the stored count for gid and does nothing when heroPatchs is null. For
		// example, two calls for gid 7, first with num 3 and then with num 2, leave one patch with
		// num 5; a negative num lowers the count.
		if (this.heroPatchs == null)
			return;
		DBHeroPatch patch = (DBHeroPatch)this.heroPatchs [gid];
		if (patch == null) {
			patch = new DBHeroPatch ();
			patch.gid = gid;
		}
		// Writing the patch back under the gid key is what stores a newly created patch; an
		// existing patch has already been changed in place.
		patch.num += num;
		this.heroPatchs [gid] = patch;
	}

	static int i;

    /// <summary>
    /// Builds a new player's record with fixed starting values and empty NPC and hero-patch tables;
    /// did becomes dockId.
    /// </summary>
    public static DBUser instance (int uid, int did)
	{
		
		DBUser user= new DBUser ();
		user.uid = uid;
		user.uname = "船长";
		user.icon = 1;
		user.lev = 1;
		user.dockId = did;
		user.crystal = 2000;
		user.swid = 0;
		user.swz = 0;
		user.djcwid = 0;
		user.currNpc = 1;
		user.maxOrderNum = 2;
		user.npcsStars = new Hashtable ();
		user.npcsGoldRes = new Hashtable ();
		user.npcsOilRes = new Hashtable ();
		user.guid_step = 1;
		user.continuousLoginDays = 1;
		user.heroPatchs = new Hashtable ();
		return user;
	}

	public Hashtable ToMap ()
	{
		Hashtable map = new Hashtable (   );

		map ["_version"] = _version;

		map ["uid"] = uid;
		map ["uname"] = uname;
		map ["icon"] = icon;
		map ["lev"] = lev;
		map ["crystal"] = crystal;
		map ["dockId"] = dockId;
		map ["swid"] = swid;
		map ["swz"] = swz;
		map ["djcwid"] = djcwid;

		map ["currNpc"] = currNpc;

		map ["maxObstId"] = maxObstId;
		map ["maxBuidId"] = maxBuidId;
		map ["maxAttMailId"] = maxAttMailId;
		map ["npcsStars"] = this.npcsStars;
		map ["npcsGoldRes"] = this.npcsGoldRes;
		map ["npcsOilRes"] = this.npcsOilRes;
		map ["guid_step"] = this.guid_step;
		map ["maxOrderNum"] = this.maxOrderNum;
		map ["protectTime"] = this.protectTime;
		map ["needLoginReward"] = this.needLoginReward;
		map ["continuousLoginDays"] = this.continuousLoginDays;

		// heroPatchs entries become nested maps under their original keys, and a null table is
		// written as an empty one; taskDaily and the three NPC tables go in as the same objects.
		Hashtable patchMap = new Hashtable ();
		if (this.heroPatchs != null) {
			foreach (DictionaryEntry entry in this.heroPatchs) {
				patchMap [entry.Key] = ((DBHeroPatch)entry.Value).toMap ();
			}
		}
		map ["heroPatchs"] = patchMap;

		map ["taskDaily"] = this.taskDaily;
		return map;
	}

	public static DBUser parse (Hashtable map)
	{
		if (map == null) {
			return null;
		}
		DBUser dbUser = new DBUser ();
		// These direct casts require _version and crystal as boxed longs, icon, lev, dockId and
		// djcwid as boxed ints, and uname as a string or null; the other fields go through MapEx
		// readers.
		dbUser._version = (long)map ["_version"];

		dbUser.uid = MapEx.getInt (map, "uid");
		dbUser.uname = (string)map ["uname"];
		dbUser.icon = (int)map ["icon"];
		dbUser.lev = (int)map ["lev"];
		dbUser.crystal = (long)map ["crystal"];
		dbUser.dockId = (int)map ["dockId"];
		dbUser.swid = MapEx.getInt (map, "swid");
		dbUser.swz = MapEx.getInt (map, "swz");
		dbUser.djcwid = (int)map ["djcwid"];

		dbUser.maxBuidId = MapEx.getInt (map, "maxBuidId");
		dbUser.maxObstId = MapEx.getInt (map, "maxObstId");
		dbUser.maxAttMailId = MapEx.getInt (map, "maxAttMailId");
		dbUser.currNpc = MapEx.getInt (map, "currNpc");
		
		// npcsStars is cast directly rather than read through MapEx.getMap, so a value that is not
		// a Hashtable throws here; a missing one becomes an empty table.
		dbUser.npcsStars = (Hashtable)map ["npcsStars"];
		if (dbUser.npcsStars == null) {
			dbUser.npcsStars = new Hashtable ();
		}
		dbUser.npcsGoldRes = MapEx.getMap (map, "npcsGoldRes");
		if (dbUser.npcsGoldRes == null) {
			dbUser.npcsGoldRes = new Hashtable ();
		}
		dbUser.npcsOilRes = MapEx.getMap (map, "npcsOilRes");
		if (dbUser.npcsOilRes == null) {
			dbUser.npcsOilRes = new Hashtable ();
		}
		dbUser.guid_step = MapEx.getInt (map, "guid_step");
		dbUser.maxOrderNum = MapEx.getInt (map, "maxOrderNum");
		dbUser.protectTime = MapEx.getLong (map, "protectTime");
		dbUser.needLoginReward = MapEx.getBool (map, "needLoginReward");
		dbUser.continuousLoginDays = MapEx.getInt (map, "continuousLoginDays");
		Hashtable patchMap = MapEx.getMap (map, "heroPatchs");
		// The patch table is always replaced with a new one that is filled only from the map's
		// entries, so the keys keep whatever type the map holds.
		dbUser.heroPatchs = new Hashtable ();
		if (patchMap != null) {
			foreach (DictionaryEntry entry in patchMap) {
				dbUser.heroPatchs [entry.Key] = DBHeroPatch.parse ((Hashtable)entry.Value);
			}
		}
		dbUser.taskDaily = MapEx.getMap (map, "taskDaily");
		return dbUser;
	}

}
