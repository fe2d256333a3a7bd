/*
 * A hero whose attack motion ends by sending a pooled ice bullet to a live target's HUD anchor; on
 * impact the bullet returns to the pool, a BombIceFire effect plays at the stored position and the
 * target is hurt if still set. A dead or missing target starts a new search.
 */
using UnityEngine;
using System;

public class SHeroJelly : SHero 
{
	public override void playMoveSound()
	{	
	}
	
	public override void onCompleteMotion(object obj) 
	{
		if (role.currAction == SRoleAction.Action.attack)
		{
			if (target != null && !target.isDead)
			{
				SAttackAirRaid attack = SEffectPool.attackIceBulletPool.borrowObject(string.Empty);
				Vector3 pos = target.HUDtextAnchor.transform.position;
				attack.play(pos, 2.0f, finishBullet, pos, false);
			}
			else
			{
				doSearchTarget();
			}
			
			role.setAction(SRoleAction.Action.idel, null);
		}
		else
			base.onCompleteMotion(obj);
	}
	
	private void finishBullet(object param)
	{
		try
		{
			SAttackAirRaid attack = (SAttackAirRaid)param;
			SEffectPool.attackIceBulletPool.returnObject(attack);
			
			Vector3 pos = (Vector3)attack.callbackPara;
			SEffect.play("BombIceFire", pos);
			if (target != null)
			{
				_doTargetHurt();
			}
		}
		catch (Exception e)
		{
			Debug.Log(e);
		}
	}
}
