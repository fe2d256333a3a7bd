/*
 * Records a stack of units of one gid and level on building bid, with a lock flag, and converts it
 * to and from a Hashtable; DBIsland keeps these in its ships list.
 */
using System.Collections;

public class DBIslandUnit{

    //0是船坞兵 1是科技兵
	public int type;

	//兵的id
	private int _gid;
	public int gid{
		get{ return NumEx.bio2Int(_gid); }
		set{ this._gid = NumEx.int2Bio(value); }
	}
	//兵的等级
	private int _lev;
	public int lev{
		get{ return NumEx.bio2Int(_lev); }
		set{ this._lev = NumEx.int2Bio(value); }
	}
    //兵的数量
	private int _num;
	public int num{
		get{ return NumEx.bio2Int(_num); }
		set{ this._num = NumEx.int2Bio(value); }
	}
	//兵的bid
	private int _bid;
	public int bid{
		get{ return NumEx.bio2Int(_bid); }
		set{ this._bid = NumEx.int2Bio(value); }
	}

	//是否正被编队中
	public bool isLock;

	public DBIslandUnit(){
		gid = 0;
		lev = 0;
		num = 0;
		bid = 0;
	}

	/// <summary>
	/// Creates a single level-1 unit of the given gid, with bid 0 and type 0.
	/// </summary>
	public static DBIslandUnit instance (int id)
	{
		DBIslandUnit unit = new DBIslandUnit ();
		unit.gid = id;
		unit.lev = 1;
		unit.num = 1;
		unit.isLock = false;
		return unit;
	}

	public Hashtable ToMap ()
	{
		Hashtable map = new Hashtable ();
		map ["type"] = type;
		map ["gid"] = gid;
		map ["lev"] = lev;
		map ["num"] = num;
		map ["bid"] = bid;
		map ["isLock"] = isLock;
		return map;
	}

	public static DBIslandUnit parse (Hashtable map)
	{
		if (map == null) {
			return null;
		}
		DBIslandUnit gUnit=new DBIslandUnit();
		gUnit.type = MapEx.getInt (map, "type");
		// gid, lev, num and isLock are cast directly and must be present with those boxed types,
		// while type and bid are read through MapEx.getInt.
		gUnit.gid = (int)map ["gid"];
		gUnit.lev = (int)map ["lev"];
		gUnit.num = (int)map ["num"];
		gUnit.bid = MapEx.getInt (map, "bid");
		gUnit.isLock = (bool)map ["isLock"];
		return gUnit;
	}
}
