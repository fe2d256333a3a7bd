/*
 * Holds one shop entry. ID, GID and Type go through Utl byte-array converters while the rest are
 * plain fields, and ToMap and parse mirror each other key for key.
 */
using UnityEngine;
using System;
using System.Collections;

public class DBShop
{
	private byte[] _ID;
	public int ID
	{
		get { return Utl.bio2Int(_ID); }
		set { _ID = Utl.int2Bio(value); }
	}
	public string Name;
	public string NameKey;
	public bool visible;
	private byte[] _GID;
	public int GID
	{
		get { return Utl.bio2Int(_GID); }
		set { _GID = Utl.int2Bio(value); }
	}
	private byte[] _Type;
	public int Type
	{
		get { return Utl.bio2Int(_Type); }
		set { _Type = Utl.int2Bio(value); }
	}
	public string Icon;
	public string Desc;
	public Hashtable ToMap()
	{
		Hashtable map = new Hashtable();
		map["ID"] = ID;
		map["Name"] = Name;
		map["NameKey"] = NameKey;
		map["visible"] = visible;
		map["GID"] = GID;
		map["Type"] = Type;
		map["Icon"] = Icon;
		map["Desc"] = Desc;
		return map;
	}
	/// <summary>
	/// The key "visible" is lowercase to match the field, so a map built with "Visible" would leave
	/// this entry missing and the bool cast would throw.
	/// </summary>
	public static DBShop parse(Hashtable map)
	{
		if (map == null)
			return null;
			
		DBShop ret = new DBShop
		{
			ID = (int)map["ID"],
			Name = (string)map["Name"],
			NameKey = (string)map["NameKey"],
			visible = (bool)map["visible"],
			GID = (int)map["GID"],
			Type = (int)map["Type"],
			Icon = (string)map["Icon"],
			Desc = (string)map["Desc"]
		};
		
		
		return ret;
	}
}
