/*
 * Makes a whirlpool trap that traps units for a set time. The first doAttack starts a
 * 500-degree-per-second spin through the base Update, plays an effect, grabs units by pausing
 * them, marking them dead and moving them under targetsRoot, and marks the trap spent. doHurt
 * keeps grabbing units every AttackSpeedMS until FrozenTime milliseconds have passed. Then
 * finishRotate stops the spin and sends each captured SShip to doDead, and IamDead marks any other
 * children dead and deactivates the trap. Unlike sibling traps, visit mode shows the shadow here.
 */
using UnityEngine;
using System.Collections;

public class STrapSwirl : STrap {
	public Transform targetsRoot;
	bool isStartAttack;
	long startAttackTime;
	SEffect attackEffect;
	public override void init (int type, int gid, int lev,bool isOffense)
	{
		base.init (type, gid, lev, isOffense);
		if(GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback )
		{
			if(mbody != null && attr.Hidden)
			{
				NGUITools.SetActive(shadow,false);
			}
			if(shadow != null)
				NGUITools.SetActive(shadow,false);
			if(floor != null)
				NGUITools.SetActive(floor,false);
		}
		else
		{
			NGUITools.SetActive(shadow,true);
		}
	}
	public override void doAttack()
	{
		if(!isStartAttack)
		{
			isStartAttack = true;
			startAttackTime = DateEx.nowMS();
			if(attackEffect == null)
			{
				attackEffect = SEffect.play("BombSwirl",mbody.position,null,null,false);
			}
			// The spin is started here, but rotateSelf is not, so angel stays at 500 for the whole
			// swirl.
			playRotate();
			doTargetHurt();
			onDead();
		}
		Utl.playSound(attr.AttackEffect,1);
		doHurt();
	}

	void doHurt()
	{
		if(DateEx.nowMS() - startAttackTime > attr.FrozenTime)
		{
			CancelInvoke("doHurt");
			finishRotate();
			IamDead();
		}
		else
		{
			doTargetHurt();
            Utl.playSound(attr.AttackEffect, 1);
			Invoke("doHurt",attr.AttackSpeedMS/1000f);
		}
	}

	void IamDead()
	{
		SUnit unit = null;
		// Children left after finishRotate get onDead rather than doDead.
		while(targetsRoot.childCount > 0)
		{
			unit = targetsRoot.GetChild(0).GetComponent<SUnit>();
			if(unit != null)
			{
				unit.transform.parent = FBattle.self.transform;
				unit.onDead();
			}
		}
		if(attackEffect != null)
		{
			attackEffect.onFinish();
		}
		attackEffect = null;
		NGUITools.SetActive(gameObject,false);
	}

	public void playRotate()
	{
		isRotate = true;
		angel = 500;
	}

	private void finishRotate()
	{
		isRotate = false;

		SShip unit = null;
		while(targetsRoot.childCount > 0)
		{
			unit = targetsRoot.GetChild(0).GetComponent<SShip>();
			if(unit != null)
			{
				unit.transform.parent = FBattle.self.transform;
				unit.doDead();
			}
		}
	}

	
	public override void doTargetHurt()
	{
		if(damageRadius > 0)
		{
			ArrayList list = FPublic.getUnitsInRadius(this,damageRadius);
			foreach(SUnit unit in list)
			{
				//砸死目标
				unit.isDead = true;
				unit.pause();
				unit.transform.parent = targetsRoot;
			}
		}
		else if(target != null)
		{
			target.isDead = true;
			target.pause();
			target.transform.parent = targetsRoot;
		}
	}

	public override void clean ()
	{
		base.clean ();

		SUnit unit = null;
		while(targetsRoot.childCount > 0)
		{
			unit = targetsRoot.GetChild(0).GetComponent<SUnit>();
			if(unit != null)
			{
				unit.transform.parent = FBattle.self.transform;	
				// Captured units die only in fight mode; in other modes they are just cleaned.
				if(GlVar.gameMode == GameMode.fight)
				{
					unit.onDead();
				}
				else 
				{
					unit.clean();
				}
			}
		}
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
		if(isDead)return;
		isDead = true;
		hiddenLifeBar();
		target = null;
		FBattle.self.someOneDead(this);
		data.state = 6;
	}
}
