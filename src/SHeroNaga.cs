/*
 * A hero that, at the end of each attack motion, launches a pooled ice bullet at a live target's
 * HUD anchor and returns to idle; on impact the bullet goes back to the pool, a BombIceBullet
 * effect plays at the stored position and _doTargetHurt runs if a target remains. Otherwise it
 * searches again.
 */
using UnityEngine;
using System;

public class SHeroNaga : SHero 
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
			SEffect.play("BombIceBullet", pos);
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
