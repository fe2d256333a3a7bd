/*
 * Shows or hides the water effect along with the trap body, using the same mode rules as the base
 * trap. Its attack plays a water-mine blast before the base strike.
 */
using UnityEngine;

public class STrapWaterMine : STrap {
	public GameObject effectRoot;
	public override void init (int type, int gid, int lev,bool isOffense)
	{
		base.init (type, gid, lev, isOffense);
		if(GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback || GlVar.gameMode == GameMode.visit)
		{
			// A hidden trap keeps its effect hidden in battle, playback and visit modes.
			if(mbody != null && attr.Hidden)
			{
				NGUITools.SetActive(effectRoot,false);
			}
		}
		else
		{
			NGUITools.SetActive(effectRoot,true);
		}
	}
	
	public override void doTargetHurt()
	{
		base.doTargetHurt();
	}
	
	public override void doAttack()
	{
		SEffect.play("BombWaterMine",transform.position);
		base.doAttack();
	}
}
