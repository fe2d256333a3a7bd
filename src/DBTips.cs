/*
 * Holds one tip record; only ID passes through Utl byte-array conversion. GID is a string here, so
 * parse expects a string under "GID", not an int.
 */
using UnityEngine;
using System.Collections;

public class DBTips
{
	private byte[] _ID;
	public int ID
	{
		get { return Utl.bio2Int(_ID); }
		set { _ID = Utl.int2Bio(value); }
	}
	public string GID;
	public string param;
	public string tips;
	public Hashtable ToMap()
	{
		Hashtable map = new Hashtable();
		map["ID"] = ID;
		map["GID"] = GID;
		map["param"] = param;
		map["tips"] = tips;
		return map;
	}
	public static DBTips parse(Hashtable map)
	{
		if (map == null)
			return null;
			
		DBTips ret = new DBTips
		{
			ID = (int)map["ID"],
			GID = (string)map["GID"],
			param = (string)map["param"],
			tips = (string)map["tips"]
		};
		
		
		return ret;
	}
}
