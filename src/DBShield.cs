/*
 * Holds one shield definition whose int fields live in private byte arrays, reached through
 * properties that call Utl converters. ToMap writes every property under its own name and parse
 * reads the same keys back, so the two stay in step only while their key lists match.
 */
using UnityEngine;
using System.Collections;

public class DBShield
{
	/// <summary>
	/// Only the converted bytes are stored; an instance never keeps the plain int.
	/// </summary>
	private byte[] _ID;
	public int ID
	{
		get { return Utl.bio2Int(_ID); }
		set { _ID = Utl.int2Bio(value); }
	}
	public string Name;
	public string NameKey;
	private byte[] _GID;
	public int GID
	{
		get { return Utl.bio2Int(_GID); }
		set { _GID = Utl.int2Bio(value); }
	}
	public string Icon;
	public string CostResType;
	private byte[] _CostResValue;
	public int CostResValue
	{
		get { return Utl.bio2Int(_CostResValue); }
		set { _CostResValue = Utl.int2Bio(value); }
	}
	private byte[] _WorkTime;
	public int WorkTime
	{
		get { return Utl.bio2Int(_WorkTime); }
		set { _WorkTime = Utl.int2Bio(value); }
	}
	private byte[] _CDTime;
	public int CDTime
	{
		get { return Utl.bio2Int(_CDTime); }
		set { _CDTime = Utl.int2Bio(value); }
	}
	public string Desc;
	public Hashtable ToMap()
	{
		Hashtable map = new Hashtable();
		map["ID"] = ID;
		map["Name"] = Name;
		map["NameKey"] = NameKey;
		map["GID"] = GID;
		map["Icon"] = Icon;
		map["CostResType"] = CostResType;
		map["CostResValue"] = CostResValue;
		map["WorkTime"] = WorkTime;
		map["CDTime"] = CDTime;
		map["Desc"] = Desc;
		return map;
	}
	/// <summary>
	/// Int entries must be boxed ints exactly, or the cast throws; a missing string key just yields
	/// null.
	/// </summary>
	public static DBShield parse(Hashtable map)
	{
		if (map == null)
			return null;
			
		DBShield ret = new DBShield
		{
			ID = (int)map["ID"],
			Name = (string)map["Name"],
			NameKey = (string)map["NameKey"],
			GID = (int)map["GID"],
			Icon = (string)map["Icon"],
			CostResType = (string)map["CostResType"],
			CostResValue = (int)map["CostResValue"],
			WorkTime = (int)map["WorkTime"],
			CDTime = (int)map["CDTime"],
			Desc = (string)map["Desc"]
		};
		
		
		return ret;
	}
}
