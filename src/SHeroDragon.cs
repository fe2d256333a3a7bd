/*
 * A hero that, when attacking in fight or playback, starts airborne and lands before fighting:
 * gotoGround flies to a landing point, onArriveGound plays the drop tween and onFinishDownGround
 * marks it landed and starts the search. Until then isArriveGound is false and _doSearchTarget
 * only sets it idle. While moving in battle as attacker with isCanDestroyWall set, it kills any
 * wall under it.
 */
using UnityEngine;

public class SHeroDragon : SHero
{
	public GameObject 	airScrew;
	
	public TweenPosition 	tweenDown;
	
	private bool 		isArriveGound = true;

	public bool isCanDestroyWall = true;
	
	public override void init(int type, int gid, int lev, bool isOffense)
	{
		isArriveGound = true;
		
		base.init(type, gid, lev, isOffense);
		
		// IsFlying is cleared here and is only set for the descent, from gotoGround until the drop
		// tween finishes.
		attr.IsFlying = false;
		
		if(GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback)
		{	
			if (isOffense)
			{
				isArriveGound = false;
				
				NGUITools.SetActive(airScrew, true);
				
				gotoGround();
			}
			else
			{
				isArriveGound = true;
				
				mbody.localPosition = Vector3.zero;
			
				NGUITools.SetActive(airScrew, false);
			}			
		}
		else
		{
			mbody.localPosition = Vector3.zero;
			
			NGUITools.SetActive(airScrew, false);
		}
		
		if (GlVar.gameMode == GameMode.playback || GlVar.gameMode == GameMode.fight)
		{
			Utl.playSound("aif/Dragon_Roar", 1f, 1);
		}
	}
	
	public override void onMove(object obj)
	{
		base.onMove(obj);
		
		if(GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback)
		{	
			if (isOffense && isCanDestroyWall)
			{
				wallUnit = SGrid4Terrain.self.getUnit(transform.position);
				
				if (wallUnit != null && wallUnit.isWall)
				{
					wallUnit.onDead();
				}
			}
		}
	}
	
	public override void _doSearchTarget()
	{
		if (!isArriveGound)
		{
			state = State.idle;
		}
		else
		{
			base._doSearchTarget();
		}
	}
	
	private void gotoGround()
	{
		attr.IsFlying = true;

		aiPath.stopPathFinding();
		aiPath.stopWander();
		
		Transform siland = SIsland.self.getNearestLandPoint(this);
		
		Vector3 endPos = siland.position;
		
		// corrent position
		Vector3 normalized = Cfg.self.s_IslandCenter.position - siland.position;
		// The nearest land point is pushed 2 units toward the island center, and the body is drawn
		// 6 units up for the flight.
		endPos = endPos + normalized.normalized * 2.0f;
		
		reposition.repositionNow(endPos, 0.5f, null, 
									new DelegateWithParam(onArriveGound), offset, MyReposition.RepsositionType.move, true);
		
		mbody.localPosition = Vector3.up * 6.0f;
	}
	
	private void onArriveGound(object param)
	{
		NGUITools.SetActive(airScrew, false);
		tweenDown.Reset();
		tweenDown.onFinished = onFinishDownGround;

		tweenDown.Play(true);
		Utl.playSound("aif/Dragon_down", 1f, 1);
	}
	
	private void onFinishDownGround(UITweener tween)
	{
		attr.IsFlying = false;
		
		SScreenShakes.play(null);
		SEffect.play("EffectDeploy", transform.position);
		
		isArriveGound = true;
		// Target and state are reset before the search because no search ran while airborne; the
		// dragon is then announced through FPublic.someOneJoin.
		target = null;
		state = State.idle;
		doSearchTarget();
		
		FPublic.someOneJoin(this);
	}
	
	public override void IamDead()
	{
		base.IamDead();
		
		Utl.playSound("aif/dragon_die_01", 1f, 1);
	}

	public override void init4UI(int gid)
	{
		NGUITools.SetActive(airScrew, false);	
		
		base.init4UI(gid);
	}	
}
