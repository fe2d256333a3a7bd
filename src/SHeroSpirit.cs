/*
 * A repair hero: its attack motion acts only on a live target of its own side, playing a repair
 * effect and applying _doTargetHurt, with bulletData loaded from attr.Bullets at init.
 */
using UnityEngine;

public class SHeroSpirit : SHero 
{
	public DBBullet		bulletData;
	
	public override void init(int type, int gid, int lev, bool isOffense)
	{
		base.init(type, gid, lev, isOffense);
		
		bulletData = DBCFBullet.getbyID(attr.Bullets);
	}

	public override void playMoveSound()
	{	
	}
	
	public override void onCompleteMotion(object obj)
	{
		if (role.currAction == SRoleAction.Action.attack)
		{
			// A dead or missing target, or one of the other side, starts a new search; a target
			// that is neither ship, hero nor building keeps canHurt true and is not dropped here.
			if (target != null && !target.isDead && target.isOffense == isOffense)
			{
				bool canHurt = true;
				if (target.isShip || target.isHero)
				{
					// Measured before the repair: a target that was already at maximum is dropped
					// after this repair and a new search begins.
					canHurt = target.currHP < ((SShip)target).Hitpoints();
				}
				else if(target.isBuilding || target.isDefenseBuilding)
				{
					canHurt = target.currHP < ((SBuilding)target).attr.Hitpoints;
				}
				
				Vector3 pos = target.transform.position;
				SEffect.play("EffectRepair", pos);
				_doTargetHurt();
				
				if (!canHurt)
				{
					target = null;
					state = State.idle;
					doSearchTarget();
				}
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
}
