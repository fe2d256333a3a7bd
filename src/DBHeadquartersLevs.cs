/*
 * Holds one row of per-level numbers as 37 integer values. Each value lives in a private byte
 * array that is written only through Utl.int2Bio and read back only through Utl.bio2Int by its
 * matching property. ToMap turns an instance into a Hashtable keyed by the property names, and the
 * static parse builds an instance from such a table, so ToMap output carries every key parse looks
 * up. Properties can be set in any order; none depends on another.
 */
using System.Collections;

/// <summary>
/// Every public property is a plain int view over one of the byte-array fields below, and the class
/// holds no other state. No range checks are made here, so zero, negative or very large values are
/// passed to Utl.int2Bio exactly as given.
/// </summary>
public class DBHeadquartersLevs{
	/// <summary>
	/// Backing arrays stay null until the matching setter runs, so a property read before any
	/// assignment hands null to Utl.bio2Int. Build instances through parse, or set every property
	/// before reading any of them.
	/// </summary>
	byte[] _ID;
	byte[] _Lev;
	byte[] _GID;
	byte[] _AttackCost;
	byte[] _TroopHousing;
	byte[] _Arsenal;
	byte[] _OilWell;
	byte[] _GoldMine;
	byte[] _Wall;
	byte[] _Turret;
	byte[] _SpitfireTower;
	byte[] _HeavyGun;
	byte[] _Cannon;
	byte[] _Mortar;
	byte[] _Thunderbolt;
	byte[] _DestroyerRocket;
	byte[] _Landmine;
	byte[] _AirBomb;
	byte[] _Mine;
	byte[] _FrozenMine;
	byte[] _IceStorm;
	byte[] _Monster;
	byte[] _Swirl;
	byte[] _TechnologicalCentre;
	byte[] _Alliance;
	byte[] _GoldStorage;
	byte[] _OilStorage;
	byte[] _CallHeroDoor;
	byte[] _AirRaidMagic;
	byte[] _CureMagic;
	byte[] _WildMagic;
	byte[] _Flag1;
	byte[] _Flag2;
	byte[] _Flag3;
	byte[] _Flag4;
	byte[] _Flag5;
	byte[] _Sculpture;
	
	/// <summary>
	/// Each getter converts on every read, and each setter replaces the field with the array
	/// Utl.int2Bio returns, so callers only ever work with int values and never touch the stored
	/// bytes.
	/// </summary>
	public int ID { 
		get{return Utl.bio2Int(_ID);}
		set{_ID = Utl.int2Bio(value);}
	}
	public int Lev { 
		get{return Utl.bio2Int(_Lev);}
		set{_Lev = Utl.int2Bio(value);}
	}
	public int GID { 
		get{return Utl.bio2Int(_GID);}
		set{_GID = Utl.int2Bio(value);}
	}
	public int AttackCost { 
		get{return Utl.bio2Int(_AttackCost);}
		set{_AttackCost = Utl.int2Bio(value);}
	}
	public int TroopHousing { 
		get{return Utl.bio2Int(_TroopHousing);}
		set{_TroopHousing = Utl.int2Bio(value);}
	}
	public int Arsenal { 
		get{return Utl.bio2Int(_Arsenal);}
		set{_Arsenal = Utl.int2Bio(value);}
	}
	public int OilWell { 
		get{return Utl.bio2Int(_OilWell);}
		set{_OilWell = Utl.int2Bio(value);}
	}
	public int GoldMine { 
		get{return Utl.bio2Int(_GoldMine);}
		set{_GoldMine = Utl.int2Bio(value);}
	}
	public int Wall { 
		get{return Utl.bio2Int(_Wall);}
		set{_Wall = Utl.int2Bio(value);}
	}
	public int Turret { 
		get{return Utl.bio2Int(_Turret);}
		set{_Turret = Utl.int2Bio(value);}
	}
	public int SpitfireTower { 
		get{return Utl.bio2Int(_SpitfireTower);}
		set{_SpitfireTower = Utl.int2Bio(value);}
	}
	public int HeavyGun { 
		get{return Utl.bio2Int(_HeavyGun);}
		set{_HeavyGun = Utl.int2Bio(value);}
	}
	public int Cannon { 
		get{return Utl.bio2Int(_Cannon);}
		set{_Cannon = Utl.int2Bio(value);}
	}
	public int Mortar { 
		get{return Utl.bio2Int(_Mortar);}
		set{_Mortar = Utl.int2Bio(value);}
	}
	public int Thunderbolt { 
		get{return Utl.bio2Int(_Thunderbolt);}
		set{_Thunderbolt = Utl.int2Bio(value);}
	}
	public int DestroyerRocket { 
		get{return Utl.bio2Int(_DestroyerRocket);}
		set{_DestroyerRocket = Utl.int2Bio(value);}
	}
	public int Landmine { 
		get{return Utl.bio2Int(_Landmine);}
		set{_Landmine = Utl.int2Bio(value);}
	}
	public int AirBomb { 
		get{return Utl.bio2Int(_AirBomb);}
		set{_AirBomb = Utl.int2Bio(value);}
	}
	public int Mine { 
		get{return Utl.bio2Int(_Mine);}
		set{_Mine = Utl.int2Bio(value);}
	}
	public int FrozenMine { 
		get{return Utl.bio2Int(_FrozenMine);}
		set{_FrozenMine = Utl.int2Bio(value);}
	}
	public int IceStorm { 
		get{return Utl.bio2Int(_IceStorm);}
		set{_IceStorm = Utl.int2Bio(value);}
	}
	public int Monster { 
		get{return Utl.bio2Int(_Monster);}
		set{_Monster = Utl.int2Bio(value);}
	}
	public int Swirl { 
		get{return Utl.bio2Int(_Swirl);}
		set{_Swirl = Utl.int2Bio(value);}
	}
	public int TechnologicalCentre { 
		get{return Utl.bio2Int(_TechnologicalCentre);}
		set{_TechnologicalCentre = Utl.int2Bio(value);}
	}
	public int Alliance { 
		get{return Utl.bio2Int(_Alliance);}
		set{_Alliance = Utl.int2Bio(value);}
	}
	public int GoldStorage { 
		get{return Utl.bio2Int(_GoldStorage);}
		set{_GoldStorage = Utl.int2Bio(value);}
	}
	public int OilStorage { 
		get{return Utl.bio2Int(_OilStorage);}
		set{_OilStorage = Utl.int2Bio(value);}
	}
	public int CallHeroDoor { 
		get{return Utl.bio2Int(_CallHeroDoor);}
		set{_CallHeroDoor = Utl.int2Bio(value);}
	}
	public int AirRaidMagic { 
		get{return Utl.bio2Int(_AirRaidMagic);}
		set{_AirRaidMagic = Utl.int2Bio(value);}
	}
	public int CureMagic { 
		get{return Utl.bio2Int(_CureMagic);}
		set{_CureMagic = Utl.int2Bio(value);}
	}
	public int WildMagic { 
		get{return Utl.bio2Int(_WildMagic);}
		set{_WildMagic = Utl.int2Bio(value);}
	}
	public int Flag1 { 
		get{return Utl.bio2Int(_Flag1);}
		set{_Flag1 = Utl.int2Bio(value);}
	}
	public int Flag2 { 
		get{return Utl.bio2Int(_Flag2);}
		set{_Flag2 = Utl.int2Bio(value);}
	}
	public int Flag3 { 
		get{return Utl.bio2Int(_Flag3);}
		set{_Flag3 = Utl.int2Bio(value);}
	}
	public int Flag4 { 
		get{return Utl.bio2Int(_Flag4);}
		set{_Flag4 = Utl.int2Bio(value);}
	}
	public int Flag5 { 
		get{return Utl.bio2Int(_Flag5);}
		set{_Flag5 = Utl.int2Bio(value);}
	}
	public int Sculpture { 
		get{return Utl.bio2Int(_Sculpture);}
		set{_Sculpture = Utl.int2Bio(value);}
	}
	
	/// <summary>
	/// Reads every property through its getter, so each entry is a boxed int decoded from the
	/// stored bytes. The key strings must stay identical to the ones parse looks up, or a round
	/// trip through parse fails on the missing key.
	/// </summary>
	public Hashtable ToMap() {
		Hashtable map = new Hashtable ();
		map ["ID"] = ID;
		map ["Lev"] = Lev;
		map ["GID"] = GID;
		map ["AttackCost"] = AttackCost;
		map ["TroopHousing"] = TroopHousing;
		map ["Arsenal"] = Arsenal;
		map ["OilWell"] = OilWell;
		map ["GoldMine"] = GoldMine;
		map ["Wall"] = Wall;
		map ["Turret"] = Turret;
		map ["SpitfireTower"] = SpitfireTower;
		map ["HeavyGun"] = HeavyGun;
		map ["Cannon"] = Cannon;
		map ["Mortar"] = Mortar;
		map ["Thunderbolt"] = Thunderbolt;
		map ["DestroyerRocket"] = DestroyerRocket;
		map ["Landmine"] = Landmine;
		map ["AirBomb"] = AirBomb;
		map ["Mine"] = Mine;
		map ["FrozenMine"] = FrozenMine;
		map ["IceStorm"] = IceStorm;
		map ["Monster"] = Monster;
		map ["Swirl"] = Swirl;
		map ["TechnologicalCentre"] = TechnologicalCentre;
		map ["Alliance"] = Alliance;
		map ["GoldStorage"] = GoldStorage;
		map ["OilStorage"] = OilStorage;
		map ["CallHeroDoor"] = CallHeroDoor;
		map ["AirRaidMagic"] = AirRaidMagic;
		map ["CureMagic"] = CureMagic;
		map ["WildMagic"] = WildMagic;
		map ["Flag1"] = Flag1;
		map ["Flag2"] = Flag2;
		map ["Flag3"] = Flag3;
		map ["Flag4"] = Flag4;
		map ["Flag5"] = Flag5;
		map ["Sculpture"] = Sculpture;
		return map;
	}
	
	/// <summary>
	/// Returns null for a null map instead of throwing. Otherwise all 37 keys must be present with
	/// boxed int values. A missing key yields null, and unboxing null to int throws
	/// NullReferenceException. A value boxed as another numeric type, such as long or double,
	/// throws InvalidCastException because unboxing needs the exact type. Extra keys in the map are
	/// ignored.
	/// </summary>
	public static DBHeadquartersLevs parse(Hashtable map) {
		if (map == null) {
			return null;
		}
		// The object initializer runs each setter in the listed order, so every value passes
		// through Utl.int2Bio before the instance is returned. If any cast throws partway, the
		// caller gets no instance at all. For example, "Lev" stored as 3 boxed as an int is
		// accepted, but the same 3 boxed as a long (3L) throws InvalidCastException here.
		DBHeadquartersLevs o = new DBHeadquartersLevs (){ 
			ID = (int)map ["ID"],
			Lev = (int)map ["Lev"],
			GID = (int)map ["GID"],
			AttackCost = (int)map ["AttackCost"],
			TroopHousing = (int)map ["TroopHousing"],
			Arsenal = (int)map ["Arsenal"],
			OilWell = (int)map ["OilWell"],
			GoldMine = (int)map ["GoldMine"],
			Wall = (int)map ["Wall"],
			Turret = (int)map ["Turret"],
			SpitfireTower = (int)map ["SpitfireTower"],
			HeavyGun = (int)map ["HeavyGun"],
			Cannon = (int)map ["Cannon"],
			Mortar = (int)map ["Mortar"],
			Thunderbolt = (int)map ["Thunderbolt"],
			DestroyerRocket = (int)map ["DestroyerRocket"],
			Landmine = (int)map ["Landmine"],
			AirBomb = (int)map ["AirBomb"],
			Mine = (int)map ["Mine"],
			FrozenMine = (int)map ["FrozenMine"],
			IceStorm = (int)map ["IceStorm"],
			Monster = (int)map ["Monster"],
			Swirl = (int)map ["Swirl"],
			TechnologicalCentre = (int)map ["TechnologicalCentre"],
			Alliance = (int)map ["Alliance"],
			GoldStorage = (int)map ["GoldStorage"],
			OilStorage = (int)map ["OilStorage"],
			CallHeroDoor = (int)map ["CallHeroDoor"],
			AirRaidMagic = (int)map ["AirRaidMagic"],
			CureMagic = (int)map ["CureMagic"],
			WildMagic = (int)map ["WildMagic"],
			Flag1 = (int)map ["Flag1"],
			Flag2 = (int)map ["Flag2"],
			Flag3 = (int)map ["Flag3"],
			Flag4 = (int)map ["Flag4"],
			Flag5 = (int)map ["Flag5"],
			Sculpture = (int)map ["Sculpture"]
		};
		return o;
	}
}
