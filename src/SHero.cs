/*
 * A hero built on the sailor unit whose stat getters add its DBHero bonuses to the base values.
 * Its target search picks a target kind from gid and moves to an attack point; when nothing is
 * found it either leaves the battle or idles, retries each second and drifts toward the nearest
 * unit within 50 units. Death hides the object, notifies the battle and, for an attacking hero in
 * a fight, Net.
 */
using UnityEngine;
using System;
using System.Collections;

public class SHero : SSailor
{
	public DBHero heroData;
	
	public override void playMoveSound()
	{
	}
	
	public void init(DBHero heroData, DBIslandUnit data, bool isOffense, bool isWander)
	{	
		this.heroData = heroData;
		init(data, isOffense, isWander);
		aiPath.init(new AICallback(onCompletePath), new AICallback(onMove), new AICallback (onArrive));
		
		if(GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback)
		{	
			role.setAction(SRoleAction.Action.idel, null);
		}
	}
			
	public virtual void onCompletePath(object obj)
	{
		Pathfinding.Path p = (Pathfinding.Path)obj;

		try			
		{			
			// The path's end is only extended in normal and visit modes; in fight and playback the
			// computed path is used unchanged.
			if (GlVar.gameMode == GameMode.normal || GlVar.gameMode == GameMode.visit)
			{
				if (p.vectorPath.Count > 1)
				{
					Vector3 lastPoint = p.vectorPath[p.vectorPath.Count - 1];
					
					if (Vector3.Distance(lastPoint, aiPath.targetPos) > attackRange)
					{
						Vector3 normalized = aiPath.targetPos - lastPoint;
						lastPoint = lastPoint + normalized.normalized * 2.0f;
						
						p.vectorPath[p.vectorPath.Count-1] = lastPoint;
					}
				}
			}
		}
		catch(System.Exception e)
		{
			Debug.Log(e);
		}
	}
	
	public virtual void init4UI(int gid)
	{
		this.gid = gid;
		
		lev = 1;
		type = 1002;
		
		mbody.localPosition = Vector3.zero;
		
		role.setAction(SRoleAction.Action.idel, null);
	}
	
	public override void IamDead()
	{
		CancelInvoke();
		
		SEffect.play("EffectDeploy", transform.position);
		FBattle.self.someOneDead(this);
		NGUITools.SetActive(gameObject, false);
		
		if (GlVar.gameMode == GameMode.fight && isOffense)
		{
			Net.deadHero(gid);
		}
	}
	
	public override void _doSearchTarget()
	{
		// The pending A* check and attack coroutine are stopped and the scan state cleared first,
		// so an earlier attack loop does not keep running into the new search.
		CancelInvoke("checkAStarState");
		StopCoroutine("_doAttack");
		
		tempTarget 		= null;
		mPathLen 		= 0.0f;
		indexScan 		= 0;
		state			= State.pathFinding;
		
		unitsInScan.Clear();
		
		onBeginSearchTarget();
		
		if (gid == 1020)
		{
			m_NearestUnit = FPublic.getNearestUnit(this, SGrid4Terrain.TerrainType.ground);
		}
		else if (gid == 1023)
		{
			m_NearestUnit = FPublic.getNearestRepairUnit(this);
		}
		else
		{
			m_NearestUnit = FPublic.getNearestUnit(this, SGrid4Terrain.TerrainType.none);
		}
		
		if (m_NearestUnit == null)
		{
			// An attacking hero other than gid 1023 leaves the battle; any other idles, retries in
			// 1 second and moves toward the closest unit nearby, taking the second entry when the
			// first is itself.
			if (isOffense && gid != 1023)
			{
				quitBattle();
			}
			else
			{
				state = State.idle;
				Invoke("_doSearchTarget", 1.0f);
				
				ArrayList targets = FPublic.getUnitsInRadius(transform.position, 50.0f, isDefense);
				
				if (targets != null && targets.Count > 0)
				{
					targets.Sort(new DistanceComparer2(transform));
					SUnit randomTarget = (SUnit) targets[0];
					
					if (randomTarget == this && targets.Count > 1)
					{
						randomTarget = (SUnit) targets[1];
					}
					
					Vector3 desPos = randomTarget.transform.position;
					
					reposition.repositionNow(desPos, attackRange, 
								new DelegateWithParam(onMove), new DelegateWithParam(onArrive), offset, MyReposition.RepsositionType.move, true);
				}
			}
		}
		else
		{			
			aiPath.stopPathFinding();
			aiPath.stopWander();
			
			state = State.attack;
			
			// The previous m_target is sent onBeTarget(this) before setTarget replaces it with the
			// new nearest unit.
			if (m_target != null)
			{
				m_target.onBeTarget(this);
			}
			
			setTarget(m_NearestUnit);
			
			Vector3 desPos = getAttackPoint(m_target);
			
			reposition.repositionNow(desPos, attackRange, 
						new DelegateWithParam(onMove), new DelegateWithParam(onArrive), offset, MyReposition.RepsositionType.move, true);
		}
	}
	
	public override float AttackSpeed()
	{
		// The hero bonus is given in milliseconds and subtracted as seconds, e.g. base 1.5 with
		// AttackSpeedMS 250 gives 1.25.
		return base.AttackSpeed() - heroData.AttackSpeedMS / 1000.0f;
	}
	
	public override int Damage()
	{
		return base.Damage() + heroData.Damage;
	}
	
	public override int Hitpoints()
	{
		return base.Hitpoints() + heroData.Hitpoints;
	}
}
