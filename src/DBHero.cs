/*
 * Holds one hero's combat stats, life state, death time, skill and position, and converts them to
 * and from a Hashtable keyed by the property names. Each private field holds the result of
 * NumEx.int2Bio or NumEx.Long2Bio, and each getter returns it through NumEx.bio2Int or
 * NumEx.bio2Long, so other code should go through the properties rather than the fields. DBIsland
 * writes its heroes table through ToMap and rebuilds it through parse.
 */
using System.Collections;

public class DBHero{

	/// <summary>
	/// These are the three values the state property takes in the shown code; DBIsland.parse gives
	/// NeedBuy to any configured hero missing from the saved data.
	/// </summary>
	public const int NeedBuy = 0;
	public const int Living = 1;
	public const int Dead = 2;

	private int _gid;
	public int gid{
		get{ return NumEx.bio2Int(_gid); }
		set{ this._gid = NumEx.int2Bio(value); }
	}

	private int _Damage;
	public int Damage{
		get{ return NumEx.bio2Int(_Damage); }
		set{ this._Damage = NumEx.int2Bio(value); }
	}
	
	private int _maxDamage;
	public int maxDamage{
		get{ return NumEx.bio2Int(_maxDamage); }
		set{ this._maxDamage = NumEx.int2Bio(value); }
	}

	private int _Hitpoints;
	public int Hitpoints{
		get{ return NumEx.bio2Int(_Hitpoints); }
		set{ this._Hitpoints = NumEx.int2Bio(value); }
	}
	
	private int _maxHitpoints;
	public int maxHitpoints{
		get{ return NumEx.bio2Int(_maxHitpoints); }
		set{ this._maxHitpoints = NumEx.int2Bio(value); }
	}
	
	private int _AttackSpeedMS;
	public int AttackSpeedMS{
		get{ return NumEx.bio2Int(_AttackSpeedMS); }
		set{ this._AttackSpeedMS = NumEx.int2Bio(value); }
	}
	
	private int _maxAttackSpeedMS;
	public int maxAttackSpeedMS{
		get{ return NumEx.bio2Int(_maxAttackSpeedMS); }
		set{ this._maxAttackSpeedMS = NumEx.int2Bio(value); }
	}

	private int _state;
	public int state{
		get{ return NumEx.bio2Int(_state); }
		set{ this._state = NumEx.int2Bio(value); }
	}

	/// <summary>
	/// deadTime is the only long value here, so it goes through the Long conversions and
	/// MapEx.getLong rather than the int ones.
	/// </summary>
	private long _deadTime;
	public long deadTime{
		get{ return NumEx.bio2Long(_deadTime); }
		set{ this._deadTime = NumEx.Long2Bio(value); }
	}

	private int _skillGid;
	public int skillGid{
		get{ return NumEx.bio2Int(_skillGid); }
		set{ this._skillGid = NumEx.int2Bio(value); }
	}

	private int _pos;
	public int pos{
		get{ return NumEx.bio2Int(_pos); }
		set{ this._pos = NumEx.int2Bio(value); }
	}
	
	public DBHero(){
		gid = 0;
		Damage = 0;
		maxDamage = 0;
		Hitpoints = 0;
		maxHitpoints = 0;
		AttackSpeedMS = 0;
		maxAttackSpeedMS = 0;
		deadTime = 0;
		skillGid = 0;
		pos = 0;
	}

	public Hashtable ToMap ()
	{
		Hashtable hashTable = new Hashtable ();
		hashTable ["gid"] = gid;
		hashTable ["Damage"] = Damage;
		hashTable ["Hitpoints"] = Hitpoints;
		hashTable ["AttackSpeedMS"] = AttackSpeedMS;
		hashTable ["maxDamage"] = maxDamage;
		hashTable ["maxHitpoints"] = maxHitpoints;
		hashTable ["maxAttackSpeedMS"] = maxAttackSpeedMS;
		hashTable ["state"] = state;
		hashTable ["deadTime"] = deadTime;
		hashTable ["skillGid"] = skillGid;
		hashTable ["pos"] = pos;
		return hashTable;
	}
	

	/// <summary>
	/// Reads each key through MapEx.getInt or MapEx.getLong and stores it through the setters; the
	/// keys are the same eleven that ToMap writes.
	/// </summary>
	public static DBHero parse (Hashtable map)
	{
		DBHero dbHero = new DBHero ();
		dbHero.gid = MapEx.getInt (map, "gid");
		dbHero.Damage = MapEx.getInt (map, "Damage");
		dbHero.maxDamage = MapEx.getInt (map, "maxDamage");
		dbHero.Hitpoints = MapEx.getInt (map, "Hitpoints");
		dbHero.maxHitpoints = MapEx.getInt (map, "maxHitpoints");
		dbHero.AttackSpeedMS = MapEx.getInt (map, "AttackSpeedMS");
		dbHero.maxAttackSpeedMS = MapEx.getInt (map, "maxAttackSpeedMS");
		dbHero.state = MapEx.getInt (map, "state");
		dbHero.deadTime = MapEx.getLong (map, "deadTime");
		dbHero.skillGid = MapEx.getInt (map, "skillGid");
		dbHero.pos = MapEx.getInt (map, "pos");
		return dbHero;
	}
}
