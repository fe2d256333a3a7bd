/*
 * Replaces the base trap's in-place blast with a balloon that flies to the triggering unit and
 * then detonates there. MyReposition moves it, and its onArrive callback calls doAttack, which
 * adds an air blast and then runs the base damage. pause and regain turn the mover off and on
 * along with the base pause state.
 */
using UnityEngine;
using System.Collections;

public class STrapBallon : STrap {
	public GameObject locShadow;
	MyReposition _reposition;
	public MyReposition reposition
	{
		get
		{
			if(_reposition == null)
			{
				_reposition = GetComponent<MyReposition>();
			}
			return _reposition;
		}
	}
	
	public override void doTargetHurt()
	{
		base.doTargetHurt();
	}

	public override void init (int type, int gid, int lev,bool isOffense)
	{
		// Any movement still running is stopped before the base setup runs.
		reposition.stop();
		base.init (type, gid, lev, isOffense);
		if(GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback || GlVar.gameMode == GameMode.visit)
		{
			if(mbody != null && attr.Hidden)
			{
				NGUITools.SetActive(locShadow,false);
			}
			if(shadow != null)
				NGUITools.SetActive(shadow,false);
			if(floor != null)
				NGUITools.SetActive(floor,false);
		}
		else
		{
			NGUITools.SetActive(locShadow,true);
		}
	}

	public override IEnumerator _doSearchTarget()
	{
		if(data.state == 3 || state == State.attack)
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
				// The balloon aims at the unit's position at a fixed height of 6. Its speed is
				// MoveSpeed/100, so 500 gives 5 units.
				Vector3 toPos = unit.transform.position;
				toPos.y = 6;
				reposition.speed = attr.MoveSpeed/100f;
				if(!isPause)
					reposition.enabled = true;
				reposition.repositionNow(toPos,0.8f,null,onArrive,Vector3.zero,MyReposition.RepsositionType.move);
				
				// This search does not check state 6; after launch, the arrival callback is what
				// drives the attack.
				yield return null;
			}
			else 
			{
				yield return new WaitForSeconds(attr.AttackSpeedMS/1000f/1.5f);
				StartCoroutine(_doSearchTarget());
			}
		}
	}

	void onArrive(System.Object obj)
	{
		// Arrival outside fight or playback mode only ends the flight and does not detonate.
		if(GlVar.gameMode != GameMode.fight && GlVar.gameMode != GameMode.playback)return;
		reposition.stop();
		doAttack();
	}

	public override void doAttack()
	{
		SEffect.play("BombAir",mbody.position);
		base.doAttack();
	}
	
	public override void pause ()
	{
		if(reposition != null)
			reposition.enabled = false;
		base.pause ();
	}

	public override void regain (bool doSearch=false)
	{
		if(reposition != null)
			reposition.enabled = true;
		base.regain (doSearch);
	}
}
