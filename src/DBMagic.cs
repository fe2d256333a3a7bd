/*
 * Holds one record that mixes plain public string fields with integer values. Each integer is kept
 * in a private byte array and reached through an int property that converts with Utl.int2Bio and
 * Utl.bio2Int. ToMap copies both kinds of member into a Hashtable under their member names, and
 * the static parse reads the same keys back into a new instance. So ToMap output carries every key
 * parse needs.
 */
using System.Collections;

/// <summary>
/// Only the int members are wrapped in byte arrays; the six string fields are read and written
/// directly and may hold null. An int property read before it is set passes a null array to
/// Utl.bio2Int.
/// </summary>
public class DBMagic{
	byte[] _ID;
	public string Name;
	public string NameKey;
	byte[] _GID;
	byte[] _Lev;
	byte[] _Numlimity;
	byte[] _BuildTimeM;
	public string BuildRscType;
	byte[] _BuildCost;
	byte[] _HeadLevel;
	public string Icon;
	byte[] _BoostCost;
	byte[] _Area;
	byte[] _Time;
	byte[] _Damage;
	byte[] _AttackNum;
	byte[] _AttackSpeed;
	byte[] _AddMoveSpeed;
	byte[] _AddAttackSpeed;
	byte[] _AddAttackPower;
	byte[] _RadomRadius;
	public string DescKey;
	public string SoundEff;
	
	public int ID { 
		get{return Utl.bio2Int(_ID);}
		set{_ID = Utl.int2Bio(value);}
	}
	public int GID { 
		get{return Utl.bio2Int(_GID);}
		set{_GID = Utl.int2Bio(value);}
	}
	public int Lev { 
		get{return Utl.bio2Int(_Lev);}
		set{_Lev = Utl.int2Bio(value);}
	}
	public int Numlimity { 
		get{return Utl.bio2Int(_Numlimity);}
		set{_Numlimity = Utl.int2Bio(value);}
	}
	public int BuildTimeM { 
		get{return Utl.bio2Int(_BuildTimeM);}
		set{_BuildTimeM = Utl.int2Bio(value);}
	}
	public int BuildCost { 
		get{return Utl.bio2Int(_BuildCost);}
		set{_BuildCost = Utl.int2Bio(value);}
	}
	public int HeadLevel { 
		get{return Utl.bio2Int(_HeadLevel);}
		set{_HeadLevel = Utl.int2Bio(value);}
	}
	public int BoostCost { 
		get{return Utl.bio2Int(_BoostCost);}
		set{_BoostCost = Utl.int2Bio(value);}
	}
	public int Area { 
		get{return Utl.bio2Int(_Area);}
		set{_Area = Utl.int2Bio(value);}
	}
	public int Time { 
		get{return Utl.bio2Int(_Time);}
		set{_Time = Utl.int2Bio(value);}
	}
	public int Damage { 
		get{return Utl.bio2Int(_Damage);}
		set{_Damage = Utl.int2Bio(value);}
	}
	public int AttackNum { 
		get{return Utl.bio2Int(_AttackNum);}
		set{_AttackNum = Utl.int2Bio(value);}
	}
	public int AttackSpeed { 
		get{return Utl.bio2Int(_AttackSpeed);}
		set{_AttackSpeed = Utl.int2Bio(value);}
	}
	public int AddMoveSpeed { 
		get{return Utl.bio2Int(_AddMoveSpeed);}
		set{_AddMoveSpeed = Utl.int2Bio(value);}
	}
	public int AddAttackSpeed { 
		get{return Utl.bio2Int(_AddAttackSpeed);}
		set{_AddAttackSpeed = Utl.int2Bio(value);}
	}
	public int AddAttackPower { 
		get{return Utl.bio2Int(_AddAttackPower);}
		set{_AddAttackPower = Utl.int2Bio(value);}
	}
	public int RadomRadius { 
		get{return Utl.bio2Int(_RadomRadius);}
		set{_RadomRadius = Utl.int2Bio(value);}
	}
	
	/// <summary>
	/// String fields go into the map exactly as they are, including null. Each int entry is the
	/// value decoded by its property getter, boxed as int, which is the exact type parse unboxes.
	/// </summary>
	public Hashtable ToMap() {
		Hashtable map = new Hashtable ();
		map ["ID"] = ID;
		map ["Name"] = Name;
		map ["NameKey"] = NameKey;
		map ["GID"] = GID;
		map ["Lev"] = Lev;
		map ["Numlimity"] = Numlimity;
		map ["BuildTimeM"] = BuildTimeM;
		map ["BuildRscType"] = BuildRscType;
		map ["BuildCost"] = BuildCost;
		map ["HeadLevel"] = HeadLevel;
		map ["Icon"] = Icon;
		map ["BoostCost"] = BoostCost;
		map ["Area"] = Area;
		map ["Time"] = Time;
		map ["Damage"] = Damage;
		map ["AttackNum"] = AttackNum;
		map ["AttackSpeed"] = AttackSpeed;
		map ["AddMoveSpeed"] = AddMoveSpeed;
		map ["AddAttackSpeed"] = AddAttackSpeed;
		map ["AddAttackPower"] = AddAttackPower;
		map ["RadomRadius"] = RadomRadius;
		map ["DescKey"] = DescKey;
		map ["SoundEff"] = SoundEff;
		return map;
	}
	
	/// <summary>
	/// A null map returns null. String entries use a reference cast, so a missing key or null value
	/// just leaves that field null, but a non-string value throws InvalidCastException. Int entries
	/// must be boxed ints: a missing one throws NullReferenceException on unboxing, and one boxed
	/// as, say, long throws InvalidCastException.
	/// </summary>
	public static DBMagic parse(Hashtable map) {
		if (map == null) {
			return null;
		}
		DBMagic o = new DBMagic (){ 
			ID = (int)map ["ID"],
			Name = (string)map ["Name"],
			NameKey = (string)map ["NameKey"],
			GID = (int)map ["GID"],
			Lev = (int)map ["Lev"],
			Numlimity = (int)map ["Numlimity"],
			BuildTimeM = (int)map ["BuildTimeM"],
			BuildRscType = (string)map ["BuildRscType"],
			BuildCost = (int)map ["BuildCost"],
			HeadLevel = (int)map ["HeadLevel"],
			Icon = (string)map ["Icon"],
			BoostCost = (int)map ["BoostCost"],
			Area = (int)map ["Area"],
			Time = (int)map ["Time"],
			Damage = (int)map ["Damage"],
			AttackNum = (int)map ["AttackNum"],
			AttackSpeed = (int)map ["AttackSpeed"],
			AddMoveSpeed = (int)map ["AddMoveSpeed"],
			AddAttackSpeed = (int)map ["AddAttackSpeed"],
			AddAttackPower = (int)map ["AddAttackPower"],
			RadomRadius = (int)map ["RadomRadius"],
			DescKey = (string)map ["DescKey"],
			SoundEff = (string)map ["SoundEff"]
		};
		return o;
	}
}
