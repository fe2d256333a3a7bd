/*
 * Holds one raid resource record, keeping its numeric fields only in Utl's byte-array form and
 * converting on each property read or write; ToMap and parse move it to and from a Hashtable under
 * matching keys.
 */
using UnityEngine;
using System.Collections;

public class DBRaidRes
{
	private byte[] _ID;
	public int ID
	{
		get { return Utl.bio2Int(_ID); }
		set { _ID = Utl.int2Bio(value); }
	}
	public string Name;
	private byte[] _GOLD;
	public int GOLD
	{
		get { return Utl.bio2Int(_GOLD); }
		set { _GOLD = Utl.int2Bio(value); }
	}
	private byte[] _OIL;
	public int OIL
	{
		get { return Utl.bio2Int(_OIL); }
		set { _OIL = Utl.int2Bio(value); }
	}
	public bool IsBoss;
	public Hashtable ToMap()
	{
		Hashtable map = new Hashtable();
		map["ID"] = ID;
		map["Name"] = Name;
		map["GOLD"] = GOLD;
		map["OIL"] = OIL;
		map["IsBoss"] = IsBoss;
		return map;
	}
	/// <summary>
	/// Returns null for a null map; a missing int or bool key, or a value of the wrong boxed type,
	/// makes a cast throw.
	/// </summary>
	public static DBRaidRes parse(Hashtable map)
	{
		if (map == null)
			return null;
		
		DBRaidRes ret = new DBRaidRes
		{
			ID = (int)map["ID"],
			Name = (string)map["Name"],
			GOLD = (int)map["GOLD"],
			OIL = (int)map["OIL"],
			IsBoss = (bool)map["IsBoss"]
		};
		
		
		return ret;
	}
}
