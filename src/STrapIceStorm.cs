/*
 * Turns the trap into a storm that lasts for a set time, hurting and freezing units on a timer.
 * The first doAttack records the start time, plays an effect that is kept until clean, and marks
 * the trap dead. doHurt then repeats through Invoke every AttackSpeedMS until FrozenTime
 * milliseconds have passed, and then deactivates the trap and cleans it.
 */
using UnityEngine;
using System.Collections;

public class STrapIceStorm : STrap {
	bool isStartAttack;
	long startAttackTime;
	SEffect attackEffect;
	
	public override void init (int type, int gid, int lev,bool isOffense)
	{
		base.init (type, gid, lev, isOffense);
		if(GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback || GlVar.gameMode == GameMode.visit)
		{
			if(mbody != null && attr.Hidden)
			{
				NGUITools.SetActive(shadow,false);
				if(shadow != null)
					NGUITools.SetActive(shadow,false);
				if(floor != null)
					NGUITools.SetActive(floor,false);
			}
		}
		else
		{
			NGUITools.SetActive(shadow,true);
		}
	}
	
	public override void doTargetHurt()
	{
		int damage = attr.Damage;
		if(damageRadius > 0)
		{
			ArrayList list = FPublic.getUnitsInRadius(this,damageRadius);
			foreach(SUnit unit in list)
			{
				damage = attr.Damage;
				if(unit.type == attr.PreferedTargetType)
				{
					damage *= attr.PreferedTargetDamageMod;
				}
				// Paused units are still frozen but take no damage.
				if(!unit.isPause)
				{
					unit.onHurt(damage);
				}
				// Each freeze lasts half a second longer than the gap between ticks, so a unit in
				// range stays frozen. With AttackSpeedMS 1000, a 1.5-second freeze follows each
				// 1-second tick.
				unit.Frozen(attr.AttackSpeedMS/1000f+0.5f);
				unit.onRelaseTarget(this);
			}
		}
		else
		{
			target = FPublic.getNearestUnit(this,SGrid4Terrain.TerrainType.none);	
			if(inAttackRange(target))	
			{		
				if(target.type == attr.PreferedTargetType)
				{
					damage *= attr.PreferedTargetDamageMod;
				}
				else 
				{
					damage = attr.Damage;
				}
				if(!target.isPause)
				{
					target.onHurt(damage);
				}
				target.Frozen(attr.AttackSpeedMS/1000f+0.5f);
				target.onRelaseTarget(this);
			}
		}
	}
	
	public override void doAttack()
	{
		// Only the first call sets things up; later calls just play the sound and tick.
		if(!isStartAttack)
		{
			isStartAttack = true;
			startAttackTime = DateEx.nowMS();
			if(attackEffect == null)
			{
				attackEffect = SEffect.play("BombIceStorm",mbody.position,null,null,false);
			}
			SScreenShakes.play();
			onDead();
		}

		Utl.playSound(attr.AttackEffect,1);
		doHurt();
	}
	
	void doHurt()
	{
		// With FrozenTime 5000 and AttackSpeedMS 1000, ticks run at about 0 to 5 seconds and the
		// check after that ends the storm.
		if(DateEx.nowMS() - startAttackTime > attr.FrozenTime)
		{
			CancelInvoke("doHurt");
			IamDead();
		}
		else
		{
			doTargetHurt();
			Invoke("doHurt",attr.AttackSpeedMS/1000f);
		}
	}
	
	public new void IamDead()
	{
		base.IamDead();
		clean();
	}
	
	public override void clean()
	{
		base.clean();
		isStartAttack = false;
		startAttackTime = 0;
		if(attackEffect != null)
		{
			attackEffect.onFinish();
		}
		attackEffect = null;
	}

	public override void onDead ()
	{
		// This is the dead bookkeeping done without calling base.onDead; the flag makes repeat
		// calls do nothing.
		if(isDead)return;
		isDead = true;
		hiddenLifeBar();
		target = null;
		FBattle.self.someOneDead(this);
		data.state = 6;
	}
}
