/*
 * Holds one record of four int values, each kept as a byte array through Utl.int2Bio and
 * Utl.bio2Int, plus four plain string fields. ToMap and the static parse convert the record to and
 * from a Hashtable keyed by member names.
 */
using System;
using System.Collections;

public class DBPatch{
	byte[] _ID;
	public string Name;
	public string NameKey;
	byte[] _GID;
	byte[] _Type;
	byte[] _Lev;
	public string Icon;
	public string DescKey;
	
	public int ID { 
		get{return Utl.bio2Int(_ID);}
		set{_ID = Utl.int2Bio(value);}
	}
	public int GID { 
		get{return Utl.bio2Int(_GID);}
		set{_GID = Utl.int2Bio(value);}
	}
	public int Type { 
		get{return Utl.bio2Int(_Type);}
		set{_Type = Utl.int2Bio(value);}
	}
	public int Lev { 
		get{return Utl.bio2Int(_Lev);}
		set{_Lev = Utl.int2Bio(value);}
	}
	
	public Hashtable ToMap() {
		Hashtable map = new Hashtable ();
		map ["ID"] = ID;
		map ["Name"] = Name;
		map ["NameKey"] = NameKey;
		map ["GID"] = GID;
		map ["Type"] = Type;
		map ["Lev"] = Lev;
		map ["Icon"] = Icon;
		map ["DescKey"] = DescKey;
		return map;
	}
	
	/// <summary>
	/// A null map gives null. Missing string keys become null fields, while a missing or non-int
	/// entry for ID, GID, Type or Lev throws when unboxed.
	/// </summary>
	public static DBPatch parse(Hashtable map) {
		if (map == null) {
			return null;
		}
		DBPatch o = new DBPatch (){ 
			ID = (int)map ["ID"],
			Name = (string)map ["Name"],
			NameKey = (string)map ["NameKey"],
			GID = (int)map ["GID"],
			Type = (int)map ["Type"],
			Lev = (int)map ["Lev"],
			Icon = (string)map ["Icon"],
			DescKey = (string)map ["DescKey"]
		};
		return o;
	}
}
