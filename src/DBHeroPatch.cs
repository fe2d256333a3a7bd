/*
 * Counts how many hero patches a player holds for one hero gid, stored through the NumEx
 * conversions and mapped to and from a Hashtable with keys gid and num; DBUser keeps these in
 * heroPatchs keyed by gid.
 */
using System.Collections;

//英雄碎片
public class DBHeroPatch
{

	private int _gid;
	public int gid {
		get { return NumEx.bio2Int(_gid); }
		set { this._gid = NumEx.int2Bio(value); }
	}

	private int _num;
	public int num {
		get { return NumEx.bio2Int(_num); }
		set { _num = NumEx.int2Bio(value); }
	}

	public DBHeroPatch ()
	{
		this.gid = 0;
		this.num = 0;
	}

	public Hashtable toMap ()
	{
		Hashtable map = new Hashtable ();
		map ["gid"] = this.gid;
		map ["num"] = this.num;
		return map;
	}

	public static DBHeroPatch parse (Hashtable map)
	{
		DBHeroPatch p = new DBHeroPatch ();
		p.gid = MapEx.getInt (map, "gid");
		p.num = MapEx.getInt (map, "num");
		return p;
	}

}
