/*
 * Fires a cannon shot and resolves where it lands. fire stores the attacker, target and bullet
 * data, then whenFireAn borrows a pooled bullet or, when too many are already flying, schedules a
 * bulletless hit instead. When the bullet lands, or the delay ends, onFinshFire plays the
 * explosion through hitEffect and may invoke the damage callback. Three static tables, shared by
 * every cannon, count active muzzle flashes, bullets per cell pair and explosions per cell, and
 * clean resets all three.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 建筑大炮和兵种大炮.
/// </summary>
public class SCannon : MonoBehaviour
{
	///<summary>
	///点火时间
	///</summary>
	private const int maxKaihuoTime = 1;
	///<summary>
	///点火时间（移动子弹时间）
	///</summary>
	private const int maxbulletTime = 1;
	///<summary>
	///点火时间（爆炸时间）
	///</summary>
	public	const int maxBaozhaTime = 1;
	/// <summary>
	/// Counts keyed by effect callbackPara. whenFireAn decrements them and never lets them go below
	/// zero.
	/// </summary>
	public static Hashtable kaiHuoMap = new Hashtable();
	/// <summary>
	/// In-flight bullet counts keyed by "attackerCell_targetCell".
	/// </summary>
	public static Hashtable bulletMap = new Hashtable();
	/// <summary>
	/// Active explosion counts keyed by grid cell index.
	/// </summary>
	public static Hashtable baozhaMap = new Hashtable();
	public Transform left;
	public Transform right;
	public Transform firePoint;
	private DelegateWithParam onFinishCallback;
	private Transform target;
	private Transform attacker;
	public DBBullet bulletData;
	private Vector3 targetPos = Vector3.zero;
	private bool isOffense = true;

	public SCannon()
	{
	}

	public static void clean()
	{
		kaiHuoMap.Clear();
		bulletMap.Clear();
		baozhaMap.Clear();
	}

	/// <summary>
	/// Fire the specified attacker, target, bulletResource, finishCallback and isOffense.
	/// 开火.
	/// </summary>
	/// <param name="attacker">攻击者.</param>
	/// <param name="target">目标.</param>
	/// <param name="finishCallback">Finish callback.</param>
	/// <param name="isOffense">If set to <c>true</c> is offense (true攻击者 false 防御者).</param>
	public void fire(Transform attacker, Transform target, DBBullet bulletData, DelegateWithParam finishCallback, bool isOffense = true)
	{
		this.attacker = attacker;
		this.onFinishCallback = finishCallback;
		this.target = target;
		this.bulletData = bulletData;
		// A snapshot taken one unit above the target, used when there is no bullet and the bullet
		// does not lock on.
		this.targetPos = target.position + Vector3.up;
		this.isOffense = isOffense;
		if(isOffense)
		{
			// A random fire point is chosen only for offense with both sides assigned; otherwise
			// the serialized firePoint is used.
			if(this.left != null && this.right != null)
			{
				this.firePoint = this.getFirePoint();
			}
		}
		// Passing null skips the muzzle-flash counter decrement.
		this.whenFireAn(null);
	}

	private void whenFireAn(object go)
	{
		int count = 0;
		if(go != null)
		{
			var t0 = go as SEffect;
			count = MapEx.getInt(kaiHuoMap, t0.animation.callbackPara);
			count--;
			count = count < 0 ? 0 : count;
			kaiHuoMap[t0.animation.callbackPara] = count;
		}

		//第二阶段，子弹飞行
		int sCellId = SGrid4Terrain.self.grid.grid.GetCellIndex(this.attacker.position);
		int targetCellId = SGrid4Terrain.self.grid.grid.GetCellIndex(this.target.position);
		var bulletKey = sCellId + "_" + targetCellId;
		count = MapEx.getInt(bulletMap, bulletKey);
		// A new bullet is allowed while 0 or 1 are in flight for this cell pair. For example, with
		// "12_40" at 2, no bullet is made and the hit comes 0.5 seconds later.
		if(count <= 1)
		{
			var bullet = SEffectPool.borrowBullet(this.bulletData.Resouce);
			bullet.transform.parent = SIsland.self.transform;
			bullet.transform.position = this.firePoint.position;
			// The key travels with the bullet so onFinshFire can decrement the same entry.
			bullet.callbackPara = bulletKey;
			bullet.fire(this.target, this.bulletData.Speed, this.bulletData.Height, this.bulletData.Rotate, this.onFinshFire, this.isOffense, this.bulletData.LockTarget);
			bulletMap[bulletKey] = count + 1;
		}
		else
		{
			this.Invoke("noBulletAttack", 0.5f);
		}
	}

	private void noBulletAttack()
	{
		this.onFinshFire(null);
	}

	///<summary>
	///获取开炮点（随机）
	///</summary>
	private Transform getFirePoint()
	{
		// Picks a random child of the side nearer the target.
		Transform a = this.getFireSide();
		int length = a.childCount;

		int index = NumEx.NextInt(0, length - 1);
		return a.GetChild(index);
	}

	///<summary>
	///根据目标方位，获取开炮侧
	///</summary>
	private Transform getFireSide()
	{
		float leftd = Vector3.Distance(this.left.position, this.target.position);
		float rightd = Vector3.Distance(this.right.position, this.target.position);
		// On equal distances the right side is used.
		return leftd < rightd ? this.left : this.right;
	}

	///<summary>
	///子弹命中后的爆炸效果
	///</summary>
	public void hitEffect(Vector3 pos)
	{
		// With no hit resource, neither the explosion nor the sound plays.
		if(string.IsNullOrEmpty(this.bulletData.OnHitRes))
		{
			return;
		}
		int cellId = SGrid4Terrain.self.grid.grid.GetCellIndex(pos);
		int count = MapEx.getInt(baozhaMap, cellId);
		// At most two explosions at once per cell; any more are skipped.
		if(count <= 1)
		{
			// cellId is passed as callbackPara so whenBaozhaAn can decrement this cell's count.
			SEffect.play(this.bulletData.OnHitRes, pos, this.whenBaozhaAn, cellId, true);
			Utl.playSound("aif/onhurt_1", 0.5f, 3);
			baozhaMap[cellId] = count + 1;
		}
	}

	///<summary>
	///当子弹命中目标后执行
	///</summary>
	private void onFinshFire(object obj)
	{
		if(obj != null)
		{
			var fb = (FBullet)obj;
			// In normal mode the bullet is only recycled: there is no explosion and no damage
			// callback.
			if(GlVar.gameMode == GameMode.normal)
			{
				SEffectPool.returnBullet(this.bulletData.Resouce, fb);
				int simCount = MapEx.getInt(bulletMap, fb.callbackPara);
				bulletMap[fb.callbackPara] = simCount > 0 ? simCount - 1 : 0;
				return;
			}

			if(this.bulletData.LockTarget)
			{
				if(fb.targetUnit != null)
				{
					this.hitEffect(fb.targetUnit.mbody.position + Vector3.up);
				}
				else
				{
					//目标单位不存在时，在目标位置执行爆炸效果
					this.hitEffect(target.position + Vector3.up);
				}
			}
			else
			{
				this.hitEffect(fb.hitPoint);
			}
			// Damage is reported only if the target is alive and the bullet ended within 2 units
			// of its body.
			if(fb.target != null && fb.targetUnit != null && !fb.targetUnit.isDead && Vector3.Distance(fb.transform.position, fb.targetUnit.mbody.position) < 2f && this.onFinishCallback != null)
			{
				onFinishCallback(fb.targetobjID);
			}
			SEffectPool.returnBullet(this.bulletData.Resouce, fb);
			int count = MapEx.getInt(bulletMap, fb.callbackPara);
			count--;
			count = count < 0 ? 0 : count;
			bulletMap[fb.callbackPara] = count;
		}
		else
		{
			// The bulletless path from noBulletAttack reports the target's instance ID, not a
			// bullet's targetobjID.
			if(this.bulletData.LockTarget)
			{
				this.hitEffect(target.position + Vector3.up);
			}
			else
			{
				this.hitEffect(this.targetPos);
			}
			//没有子弹时直接回调命中
			if(target != null && !target.GetComponent<SUnit>().isDead && this.onFinishCallback != null)
			{
				this.onFinishCallback(target.GetInstanceID());
			}
		}
	}

	///<summary>
	///爆炸结束后减少该格子的爆炸计数
	///</summary>
	private void whenBaozhaAn(object go)
	{
		// Decrements the count for the finished explosion's cell, never below zero, and writes it
		// back only when the key is non-null.
		SEffect t0 = go as SEffect;
		var count = MapEx.getInt(baozhaMap, t0.animation.callbackPara);
		count--;
		count = count < 0 ? 0 : count;
		if(t0.animation.callbackPara != null)
		{
			baozhaMap[t0.animation.callbackPara] = count;
		}
	}
}

/// <summary>
/// Integer IDs for bullet kinds, from 1 to 8.
/// </summary>
public class BullteType
{
	public const int cannonball = 1;
	public const int fireCannonball = 2;
	public const int airBomb = 3;
	public const int missile = 4;
	public const int fireMissile = 5;
	public const int electric = 6;
	public const int laser = 7;
	public const int flyMissile = 8;

	public BullteType()
	{
	}
}
