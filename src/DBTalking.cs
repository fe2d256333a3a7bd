/*
 * Holds one dialogue record linking a level, a building and two raid IDs to a role icon and a
 * content key. The int fields are stored through Utl byte-array converters, and the record is
 * copied to and from a Hashtable.
 */
using UnityEngine;
using System.Collections;

public class DBTalking
{
	private byte[] _ID;
	public int ID
	{
		get { return Utl.bio2Int(_ID); }
		set { _ID = Utl.int2Bio(value); }
	}
	private byte[] _Lev;
	public int Lev
	{
		get { return Utl.bio2Int(_Lev); }
		set { _Lev = Utl.int2Bio(value); }
	}
	private byte[] _BuildID;
	public int BuildID
	{
		get { return Utl.bio2Int(_BuildID); }
		set { _BuildID = Utl.int2Bio(value); }
	}
	private byte[] _RaidID1;
	public int RaidID1
	{
		get { return Utl.bio2Int(_RaidID1); }
		set { _RaidID1 = Utl.int2Bio(value); }
	}
	private byte[] _RaidID2;
	public int RaidID2
	{
		get { return Utl.bio2Int(_RaidID2); }
		set { _RaidID2 = Utl.int2Bio(value); }
	}
	public string RoleIcon;
	public string ContentKey;
	public Hashtable ToMap()
	{
		Hashtable map = new Hashtable();
		map["ID"] = ID;
		map["Lev"] = Lev;
		map["BuildID"] = BuildID;
		map["RaidID1"] = RaidID1;
		map["RaidID2"] = RaidID2;
		// The key ends with a space and parse reads the same spelling, so a map keyed "RoleIcon"
		// without the space leaves RoleIcon null.
		map["RoleIcon "] = RoleIcon;
		map["ContentKey"] = ContentKey;
		return map;
	}
	public static DBTalking parse(Hashtable map)
	{
		if (map == null)
			return null;
			
		DBTalking ret = new DBTalking
		{
			ID = (int)map["ID"],
			Lev = (int)map["Lev"],
			BuildID = (int)map["BuildID"],
			RaidID1 = (int)map["RaidID1"],
			RaidID2 = (int)map["RaidID2"],
			RoleIcon = (string)map["RoleIcon "],
			ContentKey = (string)map["ContentKey"]
		};
		
		
		return ret;
	}
}
