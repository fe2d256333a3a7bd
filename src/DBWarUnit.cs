/*
 * Holds one war unit's definition: cost, timing, size, combat and targeting values. Every int is
 * kept only as a Utl byte array behind a property, while strings and bools are plain fields.
 * BuildCost is the one property whose getter is not a straight conversion, because it applies the
 * percentage reduction from GlVar.FAEventCfg while the event is active. ToMap and parse exchange
 * the record with a Hashtable keyed by property name.
 */
using UnityEngine;
using System;
using System.Collections;

public class DBWarUnit
{
	/// <summary>
	/// Each backing array is reached through its property; only _BuildCost is also read directly,
	/// in ToMap.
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
	private byte[] _Type;
	public int Type
	{
		get { return Utl.bio2Int(_Type); }
		set { _Type = Utl.int2Bio(value); }
	}
	private byte[] _Lev;
	public int Lev
	{
		get { return Utl.bio2Int(_Lev); }
		set { _Lev = Utl.int2Bio(value); }
	}
	private byte[] _BuildTimeS;
	/// <summary>
	/// BuildTimeS and BuildTimeM are separate stored values; neither getter derives one from the
	/// other.
	/// </summary>
	public int BuildTimeS
	{
		get { return Utl.bio2Int(_BuildTimeS); }
		set { _BuildTimeS = Utl.int2Bio(value); }
	}
	public string BuildRscType1;
	/// <summary>
	/// Holds the base build cost; any event reduction is applied on read and never stored.
	/// </summary>
	private byte[] _BuildCost;
	public int BuildCost
	{
		// Each read checks the event config again, so the cost follows it as soon as it changes.
		// Dividing by 100.0f keeps the fraction: percent 15 gives t = 0.85, whereas integer
		// division would give 0 and no discount. The int cast truncates, so a base of 999 at 20
		// percent gives 799.2 and returns 799.
		get { if(GlVar.FAEventCfg.getBool("isActive")){int percent = GlVar.FAEventCfg.getInt ("petCostReduce"); float t = 1 - percent/100.0f; return (int)(Utl.bio2Int(_BuildCost) * t); }return Utl.bio2Int(_BuildCost); }
		// The setter stores whatever it is given as the new base, so writing back a value read
		// during the event bakes the discount in: a base of 1000 at 20 percent reads 800, and
		// assigning that makes 800 the base, which then reads 640.
		set { _BuildCost = Utl.int2Bio(value); }
	}
	private byte[] _BuildTimeM;
	public int BuildTimeM
	{
		get { return Utl.bio2Int(_BuildTimeM); }
		set { _BuildTimeM = Utl.int2Bio(value); }
	}
	public string BuildRscType2;
	private byte[] _UpCost;
	/// <summary>
	/// UpCost gets no event reduction; only BuildCost reads FAEventCfg.
	/// </summary>
	public int UpCost
	{
		get { return Utl.bio2Int(_UpCost); }
		set { _UpCost = Utl.int2Bio(value); }
	}
	private byte[] _TechCenterLevel;
	public int TechCenterLevel
	{
		get { return Utl.bio2Int(_TechCenterLevel); }
		set { _TechCenterLevel = Utl.int2Bio(value); }
	}
	private byte[] _MaxProductNum;
	public int MaxProductNum
	{
		get { return Utl.bio2Int(_MaxProductNum); }
		set { _MaxProductNum = Utl.int2Bio(value); }
	}
	private byte[] _SpaceSize;
	public int SpaceSize
	{
		get { return Utl.bio2Int(_SpaceSize); }
		set { _SpaceSize = Utl.int2Bio(value); }
	}
	private byte[] _BuildingW;
	public int BuildingW
	{
		get { return Utl.bio2Int(_BuildingW); }
		set { _BuildingW = Utl.int2Bio(value); }
	}
	private byte[] _BuildingH;
	public int BuildingH
	{
		get { return Utl.bio2Int(_BuildingH); }
		set { _BuildingH = Utl.int2Bio(value); }
	}
	public string Icon;
	private byte[] _ArsenalLev;
	public int ArsenalLev
	{
		get { return Utl.bio2Int(_ArsenalLev); }
		set { _ArsenalLev = Utl.int2Bio(value); }
	}
	private byte[] _TechTypeID;
	public int TechTypeID
	{
		get { return Utl.bio2Int(_TechTypeID); }
		set { _TechTypeID = Utl.int2Bio(value); }
	}
	private byte[] _TechlevLimit;
	public int TechlevLimit
	{
		get { return Utl.bio2Int(_TechlevLimit); }
		set { _TechlevLimit = Utl.int2Bio(value); }
	}
	private byte[] _Damage;
	public int Damage
	{
		get { return Utl.bio2Int(_Damage); }
		set { _Damage = Utl.int2Bio(value); }
	}
	private byte[] _Hitpoints;
	public int Hitpoints
	{
		get { return Utl.bio2Int(_Hitpoints); }
		set { _Hitpoints = Utl.int2Bio(value); }
	}
	/// <summary>
	/// Bool and string fields like this one are stored directly and copied unchanged by ToMap and
	/// parse.
	/// </summary>
	public bool Hidden;
	public bool IsFlying;
	private byte[] _SolderNum;
	public int SolderNum
	{
		get { return Utl.bio2Int(_SolderNum); }
		set { _SolderNum = Utl.int2Bio(value); }
	}
	private byte[] _MoveSpeed;
	public int MoveSpeed
	{
		get { return Utl.bio2Int(_MoveSpeed); }
		set { _MoveSpeed = Utl.int2Bio(value); }
	}
	public bool SelfExplode;
	public string DeployEffect;
	public string Projectile;
	private byte[] _AttackRange;
	public int AttackRange
	{
		get { return Utl.bio2Int(_AttackRange); }
		set { _AttackRange = Utl.int2Bio(value); }
	}
	private byte[] _MinAttackRange;
	public int MinAttackRange
	{
		get { return Utl.bio2Int(_MinAttackRange); }
		set { _MinAttackRange = Utl.int2Bio(value); }
	}
	private byte[] _AttackSpeedMS;
	public int AttackSpeedMS
	{
		get { return Utl.bio2Int(_AttackSpeedMS); }
		set { _AttackSpeedMS = Utl.int2Bio(value); }
	}
	private byte[] _PreferedTargetDamageMod;
	public int PreferedTargetDamageMod
	{
		get { return Utl.bio2Int(_PreferedTargetDamageMod); }
		set { _PreferedTargetDamageMod = Utl.int2Bio(value); }
	}
	private byte[] _PreferedTargetType;
	public int PreferedTargetType
	{
		get { return Utl.bio2Int(_PreferedTargetType); }
		set { _PreferedTargetType = Utl.int2Bio(value); }
	}
	private byte[] _DamageRadius;
	public int DamageRadius
	{
		get { return Utl.bio2Int(_DamageRadius); }
		set { _DamageRadius = Utl.int2Bio(value); }
	}
	public string AttackEffect;
	public bool AirTargets;
	public bool GroundTargets;
	private byte[] _Bullets;
	public int Bullets
	{
		get { return Utl.bio2Int(_Bullets); }
		set { _Bullets = Utl.int2Bio(value); }
	}
	private byte[] _DestructionXP;
	public int DestructionXP
	{
		get { return Utl.bio2Int(_DestructionXP); }
		set { _DestructionXP = Utl.int2Bio(value); }
	}
	public bool Locked;
	private byte[] _TriggerRadius;
	public int TriggerRadius
	{
		get { return Utl.bio2Int(_TriggerRadius); }
		set { _TriggerRadius = Utl.int2Bio(value); }
	}
	public string DescKey;
	/// <summary>
	/// Every entry except BuildCost goes through the public getter, and the key strings match the
	/// property names that parse reads. With a base of 1000 and 20 percent off during the event,
	/// the map holds 1000 while BuildCost reads 800.
	/// </summary>
	public Hashtable ToMap()
	{
		Hashtable map = new Hashtable();
		map["ID"] = ID;
		map["Name"] = Name;
		map["NameKey"] = NameKey;
		map["GID"] = GID;
		map["Type"] = Type;
		map["Lev"] = Lev;
		map["BuildTimeS"] = BuildTimeS;
		map["BuildRscType1"] = BuildRscType1;
		// This writes the stored base cost rather than the getter's value, so parsing the map
		// gives back the same base whether or not the event is active.
		map["BuildCost"] = Utl.bio2Int(_BuildCost);
		map["BuildTimeM"] = BuildTimeM;
		map["BuildRscType2"] = BuildRscType2;
		map["UpCost"] = UpCost;
		map["TechCenterLevel"] = TechCenterLevel;
		map["MaxProductNum"] = MaxProductNum;
		map["SpaceSize"] = SpaceSize;
		map["BuildingW"] = BuildingW;
		map["BuildingH"] = BuildingH;
		map["Icon"] = Icon;
		map["ArsenalLev"] = ArsenalLev;
		map["TechTypeID"] = TechTypeID;
		map["TechlevLimit"] = TechlevLimit;
		map["Damage"] = Damage;
		map["Hitpoints"] = Hitpoints;
		map["Hidden"] = Hidden;
		map["IsFlying"] = IsFlying;
		map["SolderNum"] = SolderNum;
		map["MoveSpeed"] = MoveSpeed;
		map["SelfExplode"] = SelfExplode;
		map["DeployEffect"] = DeployEffect;
		map["Projectile"] = Projectile;
		map["AttackRange"] = AttackRange;
		map["MinAttackRange"] = MinAttackRange;
		map["AttackSpeedMS"] = AttackSpeedMS;
		map["PreferedTargetDamageMod"] = PreferedTargetDamageMod;
		map["PreferedTargetType"] = PreferedTargetType;
		map["DamageRadius"] = DamageRadius;
		map["AttackEffect"] = AttackEffect;
		map["AirTargets"] = AirTargets;
		map["GroundTargets"] = GroundTargets;
		map["Bullets"] = Bullets;
		map["DestructionXP"] = DestructionXP;
		map["Locked"] = Locked;
		map["TriggerRadius"] = TriggerRadius;
		map["DescKey"] = DescKey;
		return map;
	}
	/// <summary>
	/// Returns null for a null map. Each int or bool entry must be present and boxed as exactly
	/// that type, or the cast throws; a missing string entry just becomes null.
	/// </summary>
	public static DBWarUnit parse(Hashtable map)
	{
		if (map == null)
			return null;
			
		// The object initializer calls each property setter, so every int value is converted to
		// its byte form as it is assigned.
		DBWarUnit ret = new DBWarUnit
		{
			ID = (int)map["ID"],
			Name = (string)map["Name"],
			NameKey = (string)map["NameKey"],
			GID = (int)map["GID"],
			Type = (int)map["Type"],
			Lev = (int)map["Lev"],
			BuildTimeS = (int)map["BuildTimeS"],
			BuildRscType1 = (string)map["BuildRscType1"],
			BuildCost = (int)map["BuildCost"],
			BuildTimeM = (int)map["BuildTimeM"],
			BuildRscType2 = (string)map["BuildRscType2"],
			UpCost = (int)map["UpCost"],
			TechCenterLevel = (int)map["TechCenterLevel"],
			MaxProductNum = (int)map["MaxProductNum"],
			SpaceSize = (int)map["SpaceSize"],
			BuildingW = (int)map["BuildingW"],
			BuildingH = (int)map["BuildingH"],
			Icon = (string)map["Icon"],
			ArsenalLev = (int)map["ArsenalLev"],
			TechTypeID = (int)map["TechTypeID"],
			TechlevLimit = (int)map["TechlevLimit"],
			Damage = (int)map["Damage"],
			Hitpoints = (int)map["Hitpoints"],
			Hidden = (bool)map["Hidden"],
			IsFlying = (bool)map["IsFlying"],
			SolderNum = (int)map["SolderNum"],
			MoveSpeed = (int)map["MoveSpeed"],
			SelfExplode = (bool)map["SelfExplode"],
			DeployEffect = (string)map["DeployEffect"],
			Projectile = (string)map["Projectile"],
			AttackRange = (int)map["AttackRange"],
			MinAttackRange = (int)map["MinAttackRange"],
			AttackSpeedMS = (int)map["AttackSpeedMS"],
			PreferedTargetDamageMod = (int)map["PreferedTargetDamageMod"],
			PreferedTargetType = (int)map["PreferedTargetType"],
			DamageRadius = (int)map["DamageRadius"],
			AttackEffect = (string)map["AttackEffect"],
			AirTargets = (bool)map["AirTargets"],
			GroundTargets = (bool)map["GroundTargets"],
			Bullets = (int)map["Bullets"],
			DestructionXP = (int)map["DestructionXP"],
			Locked = (bool)map["Locked"],
			TriggerRadius = (int)map["TriggerRadius"],
			DescKey = (string)map["DescKey"]
		};
		
		
		return ret;
	}
}
