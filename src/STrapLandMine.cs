/*
 * Plays a landmine blast at the trap and then runs the base attack.
 */
using UnityEngine;

public class STrapLandMine : STrap {
	public override void doTargetHurt()
	{
		base.doTargetHurt();
	}
	
	public override void doAttack()
	{
		SEffect.play("BombLandmine",transform.position);
		base.doAttack();
	}
}
