/*
 * Runs a trap building's life cycle: it watches for the nearest unit, strikes once that unit is
 * inside its trigger radius, and then marks itself spent. In battle, playback and visit modes a
 * trap with attr.Hidden keeps its body, shadow and floor hidden, and shows its body only when a
 * unit sets it off. doSearchTarget starts the _doSearchTarget coroutine, which waits AttackSpeedMS
 * and then calls doAttack; doAttack calls doTargetHurt and then onDead, which sets data.state to
 * 6. init shows a pooled repair marker for state 6, and repair() sets the state back to 1.
 * Subclasses override doAttack, doTargetHurt and the search to get other effects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class STrap : SBuilding {
	[HideInInspector]
	public LookAtTarget repairState;
	[HideInInspector]
	public bool isRotate;//陷阱自转
	[HideInInspector]
	public float angel;
	
	public override void init(int type,int gid,int lev,bool isOffense)
	{
		base.init(type,gid,lev,isOffense);
		// Only in modes outside battle, playback and visit is the body shown, and gids 2001, 2002,
		// 2004 and 2006 start the idle spin.
		if(GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback || GlVar.gameMode == GameMode.visit)
		{
			if(mbody != null && attr.Hidden)
			{
				NGUITools.SetActive(mbody.gameObject,false);
				if(shadow != null)
					NGUITools.SetActive(shadow,false);
				if(floor != null)
					NGUITools.SetActive(floor,false);
			}
		}
		else
		{
			if(mbody != null)
			{
				NGUITools.SetActive(mbody.gameObject,true);
			}
			if(gid == 2001 || gid == 2002 || gid == 2004 || gid == 2006)
			{
				playIdel();
			}
		}

		// State 6 marks a spent trap; the repair marker is shown only in normal and visit modes,
		// never in battle.
		if(data.state == 6)
		{
			if(GlVar.gameMode == GameMode.normal || GlVar.gameMode == GameMode.visit)
			{
				showRepairState();
			}
			else
			{
				hideRepairState();
			}
		}
		else 
		{
			hideRepairState();
		}
	}

	public override void doFinishUpgrade()
	{
	}

	public void repair()
	{
		SEffect.play("FinishCreating",transform.position);
		Utl.playSound("aif/building_finished_01",5);
		data.state = 1;
		hideRepairState();
	}

	/// <summary>
	/// Because onDead sets state 6, later searches end at once until the trap is repaired.
	/// </summary>
	public override void doAttack()
	{
        Utl.playSound(attr.AttackEffect, 0.5f);
		doTargetHurt();
		onDead();
		SScreenShakes.play();
	}
	
	public virtual void doTargetHurt()
	{
		int damage = attr.Damage;
		if(damageRadius > 0)
		{
			ArrayList list = FPublic.getUnitsInRadius(this,damageRadius);
			foreach(SUnit unit in list)
			{
				// Damage is reset for each unit so the multiplier never compounds. For example,
				// Damage 100 with mod 3 gives 300 to units of the preferred type and 100 to all
				// others.
				damage = attr.Damage;
				if(unit.type == attr.PreferedTargetType)
				{
					damage *= attr.PreferedTargetDamageMod;
				}
				unit.onHurt(damage);
				unit.onRelaseTarget(this);
			}
		}
		else
		{
			// With no damage radius, only the nearest unit is hit, and only if inAttackRange
			// accepts it.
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
				target.onHurt(damage);
				target.onRelaseTarget(this);
			}
		}
	}

	public override void doSearchTarget()
	{
		StartCoroutine(_doSearchTarget());
	}

	public virtual IEnumerator _doSearchTarget()
	{	
		// In state 3 or 6, or while an attack is already running, the coroutine ends without
		// scheduling another search, so polling stops until doSearchTarget is called again.
		if(data.state == 3 || data.state == 6 || state == State.attack)
		{
			yield return null;
		}
		else if(isDead || GlVar.gameMode == GameMode.normal)
		{
			target = null;
			yield return null;
		}
		else 
		{
			// Each miss starts a fresh coroutine rather than looping inside this one.
			state = State.pathFinding;
			SUnit unit = FPublic.getNearestUnit(this,SGrid4Terrain.TerrainType.none);
			if(unit != null && isTriger(unit.transform))
			{
				if(mbody != null)
				{
					NGUITools.SetActive(mbody.gameObject,true);
				}
				target = unit;
				state = State.attack;
				//延时伤害
				yield return new WaitForSeconds(attr.AttackSpeedMS/1000f);
				doAttack();
			}
			else 
			{
				// A miss retries after two-thirds of the attack delay. For example, AttackSpeedMS
				// 1500 gives a retry after 1 second.
				yield return new WaitForSeconds(attr.AttackSpeedMS/1000f/1.5f);
				StartCoroutine(_doSearchTarget());
			}
		}
	}

	public bool isTriger(Transform target)
	{
		if(target == null)return false;
		// Distance is measured on the ground plane (x, z), so differences in height are ignored.
		Vector2 targetPos = new Vector2(target.position.x,target.position.z);
		Vector2 centerPos = new Vector2(transform.position.x, transform.position.z);
		float dis = Vector2.Distance(targetPos,centerPos);
		return (dis <= TriggerRadius);
	}
	
	public float TriggerRadius
	{
		get
		{
			float r = 0;
			if(attr!=null)
			{
				// The config stores radii in hundredths, so 250 becomes 2.5 world units. A missing
				// attr gives 0.
				r = attr.TriggerRadius/100f;
			}
			return r;
		}
	}

	public float damageRadius
	{
		get
		{
			return attr.DamageRadius/100f;
		}
	}

	public override void onDead()
	{
		base.onDead();
		data.state = 6;
	}

	public override void IamDead()
	{
		NGUITools.SetActive(gameObject,false);
	}

	public override void doOnClick()
	{
		base.doOnClick();
		// The outer circle shows the damage radius if one is set and the attack range if not. The
		// trigger radius is drawn as a green inner circle.
		if(attr.DamageRadius > 0)
		{
			Cfg.self.s_attackRangeMax.show(transform,attr.DamageRadius/100f);
		}
		else if(attr.AttackRange > 0)
		{
			Cfg.self.s_attackRangeMax.show(transform,attackRangeMax);
		}

		if(attr.TriggerRadius > 0)
		{
			Cfg.self.s_attackRangeMin.show(transform,TriggerRadius,Color.green);
		}
	}
	
	public void playIdel()
	{
		isRotate = true;
		StartCoroutine(rotateSelf());
	}
	
	void Update()
	{ 
		if(isRotate)
		{
			transform.Rotate(Vector3.up,Time.deltaTime*angel);
		}
	}
	
	//自身转动
	private IEnumerator rotateSelf(){
		// Odd draws spin one way and even draws the other: 41 turns at +41 degrees per second and
		// 40 at -40. Each draw lasts 20 to 60 seconds before the next one.
		angel = NumEx.NextInt(10,100);
		if(angel %2 == 0)
		{
			angel = -1*angel;
		}
		int sec = NumEx.NextInt(20,60);
		yield return new WaitForSeconds(sec);
		StartCoroutine(rotateSelf());
	}

	public override void clean()
	{
		isRotate = false;
		base.clean();
		hideRepairState();
	}

	public void hideRepairState()
	{
		if(repairState != null)
		{
			// The marker goes back to the pool and is parented to the island. Clearing the field
			// lets showRepairState borrow a new one later.
			BuildingPool.repairPool.returnObject(repairState);
			repairState.transform.parent = SIsland.self.transform;	
			NGUITools.SetActive(repairState.gameObject,false);
			repairState = null;
		}
	}

	public void showRepairState()
	{
		// This null check stops a second marker from being borrowed if the method is called twice.
		if(repairState == null)
		{
			repairState = BuildingPool.repairPool.borrowObject(null);
			repairState.transform.parent = HUDtextAnchor.transform;
			repairState.transform.localPosition = Vector3.zero;
			repairState.transform.localEulerAngles = Vector3.zero;
			repairState.transform.localScale = Vector3.one;
			repairState.target = Cfg.self.s_MainCamera.transform;
			NGUITools.SetActive(repairState.gameObject,true);	
		}
	}
}
