using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pools of effects, bullets and battle helpers. Effects and bullets are pooled per prefab
/// name; each of the other pools serves a single prefab.
/// </summary>
public static class SEffectPool
{
	public static RangePool rangePool = new RangePool();
	public static AttackIceBulletPool attackIceBulletPool = new AttackIceBulletPool();
	public static Arrow3DPool arrow3DPool = new Arrow3DPool();
	public static AttackAirRaidPool attackAirRaidPool = new AttackAirRaidPool();
	public static TrapMonsterAttackPool trapMonsterAttack = new TrapMonsterAttackPool();

	private static Dictionary<string, EffectPubPool> effectPools = new Dictionary<string, EffectPubPool>();
	private static Dictionary<string, BulletPool> bulletPools = new Dictionary<string, BulletPool>();

	// The effects every battle shows, made ready before the first one.
	private static readonly string[] battleEffects = { SEffect.C_EffectDeploy, SEffect.C_BombShip, SEffect.C_BombBuilding, SEffect.C_BuildingRuins };
	private const int battleEffectCount = 3;
	private static bool isFinishInit = false;

	/// <summary>
	/// Makes a few of each battle effect before the first battle starts, so the first deployments
	/// and blasts don't wait for their prefabs. Later battles find them in the pools.
	/// </summary>
	public static void initPool()
	{
		if (isFinishInit)
		{
			return;
		}
		isFinishInit = true;
		foreach (string name in battleEffects)
		{
			EffectPubPool pool = poolOf(effectPools, name);
			for (int i = 0; i < battleEffectCount; i++)
			{
				SEffect e = pool.createObject(name);
				if (e == null)
				{
					break;
				}
				e.gameObject.SetActive(false);
				pool.returnObject(e);
			}
		}
	}

	/// <summary>
	/// Null when the effect can't be made.
	/// </summary>
	public static SEffect borrowEffect(string name)
	{
		return poolOf(effectPools, name).borrowObject(name);
	}

	public static void returnEffect(string name, SEffect e)
	{
		poolOf(effectPools, name).returnObject(e);
	}

	public static FBullet borrowBullet(string res)
	{
		return poolOf(bulletPools, res).borrowObject(res);
	}

	public static void returnBullet(string res, FBullet b)
	{
		poolOf(bulletPools, res).returnObject(b);
	}

	/// <summary>
	/// The pool for the name, made on first use.
	/// </summary>
	private static P poolOf<P>(Dictionary<string, P> pools, string name) where P : new()
	{
		P pool;
		if (!pools.TryGetValue(name, out pool))
		{
			pool = new P();
			pools[name] = pool;
		}
		return pool;
	}
}
