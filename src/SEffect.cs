/*
 * Plays pooled one-shot effects by name. play borrows an instance, records its name and calls
 * show, which places it, stores the callback and parameter, and hooks the AnimationProc finish
 * event. onFinish sends the effect back to its named pool when needed, puts it under the island
 * and then calls the caller's callback with the effect itself.
 */
using UnityEngine;

/// <summary>
/// 串连爆炸效果.
/// </summary>
public class SEffect : MonoBehaviour
{
	/// <summary>
	/// Effect name constants; play looks effects up in the pool by such a name.
	/// </summary>
	public const string C_BombBuilding = "BombBuilding";
	public const string C_BombLandmine = "BombLandmine";
	public const string C_BombShip = "BombShip";
	public const string C_BombWaterMine = "BombWaterMine";
	public const string C_BombAir = "BombAir";
	public const string C_BombIceStorm = "BombIceStorm";
	public const string C_BombSwirl = "BombSwirl";
	public const string C_BombMissile = "BombMissile";
	public const string C_EffectCao = "EffectCao";
	public const string C_EffectShuihua = "EffectShuihua";
	public const string C_Explosion_01 = "Explosion_01";
	public const string C_FKaihuo_01 = "FKaihuo_01";
	public const string C_OnHit = "OnHit";
	public const string C_OnHitCannonball = "OnHitCannonball";
	public const string C_Creating = "Creating";
	public const string C_FinishCreating = "FinishCreating";
	public const string C_AttackCureMagic = "AttackCureMagic";
	public const string C_AttackWildMagic = "AttackWildMagic";
	public const string C_FireRange = "FireRange";
	public const string C_BuildingRuins = "BuildingRuins";
	public const string C_EffectDeploy = "EffectDeploy";
	public const string C_BombIceBullet = "BombIceBullet";
	public const string C_AttackSpirit = "AttackSpirit";
	public const string C_EffectRepair = "EffectRepair";
	public const string C_BombIceFire = "BombIceFire";

	public string effectName = string.Empty;
	public bool returnAuto = true;
	public AnimationProc.FinishCallback finishCallback;
	private AnimationProc _animation;

	/// <summary>
	/// Looked up once and cached.
	/// </summary>
	public AnimationProc animation
	{
		get
		{
			if(this._animation == null)
			{
				this._animation = this.GetComponent<AnimationProc>();
			}
			return this._animation;
		}
	}

	private Transform _tr;

	public Transform transform
	{
		get
		{
			if(this._tr == null)
				this._tr = gameObject.transform;
			return this._tr;
		}
	}

	/// <summary>
	/// 播放动画.
	/// </summary>
	public static SEffect play(string name, Vector3 pos, AnimationProc.FinishCallback callback = null, object callbackPara = null, bool returnAuto = true)
	{
		// Returns null without showing anything when the pool cannot provide the named effect.
		var ret = SEffectPool.borrowEffect(name);
		if(ret == null)
			return null;
		// The stored name lets onFinish return the effect to the same pool.
		ret.effectName = name;
		ret.show(pos, callback, callbackPara, returnAuto);
		return ret;
	}

	public void show(Vector3 pos, AnimationProc.FinishCallback callback, object callbackPara, bool returnAuto = true)
	{
		this.transform.position = pos;
		// Resets the scale, since a pooled instance may have been rescaled.
		this.transform.localScale = Vector3.one;
		this.finishCallback = callback;
		// The parameter is stored on the AnimationProc; callers such as the cannon read it back
		// from there.
		this.animation.callbackPara = callbackPara;
		this.returnAuto = returnAuto;
		this.animation.onFinish = onFinish;
		NGUITools.SetActive(gameObject, true);
	}

	public void onFinish(object obj = null)
	{
		// Returns the effect when returnAuto is set or when it is called with no argument.
		if(this.returnAuto || obj == null)
		{
			SEffectPool.returnEffect(this.effectName, this);
			NGUITools.SetActive(gameObject, false);
		}
		// The effect is put under the island in every case, even when it is not returned.
		transform.parent = SIsland.self.transform;
		if(finishCallback != null)
		{
			finishCallback(this);
		}
	}
}
