/*
 * A hero whose attack motion ends by firing its cannon at a live target, using bullet data loaded
 * from attr.Bullets at init, or by searching again when the target is gone. The yan objects are
 * shown when initialised for play and hidden in the UI version.
 */
using UnityEngine;

public class SHeroMachinery : SHero
{
	public GameObject[] yan;
	
	public DBBullet		bulletData;
	
	public override void init(int type, int gid, int lev, bool isOffense)
	{
		base.init(type, gid, lev, isOffense);
		
		if (yan != null)
		{
			for(int i = 0; i < yan.Length; ++i)
			{
				NGUITools.SetActive(yan[i], true);
			}
		}
		
		bulletData = DBCFBullet.getbyID(attr.Bullets);
	}
	
	public override void onCompleteMotion(object obj)
	{
		if (role.currAction == SRoleAction.Action.attack)
		{
			if (target != null && !target.isDead)
			{
				cannon.fire(transform, target.transform, bulletData, finishAttack);
			}
			else
			{
				doSearchTarget();
			}
			
			role.setAction(SRoleAction.Action.idel, null);
		}
		else
		{
		 	base.onCompleteMotion(obj);
		}
	}
	
	public override void playMoveSound()
	{	
	}
	
	public override void init4UI(int gid)
	{
		base.init4UI(gid);
		
		if (yan != null)
		{
			for(int i = 0; i < yan.Length; ++i)
			{
				NGUITools.SetActive(yan[i], false);
			}
		}
	}
}
