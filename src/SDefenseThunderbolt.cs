/*
 * Turns the defence into a lightning tower: the LightningBolt is pointed at the target and damage
 * is applied at once inside _doAttack instead of through a projectile hit callback. The bolt is
 * hidden and its target cleared whenever there is no valid target, and also after init. Any
 * exception during damage is logged, the bolt target is cleared and a new search starts.
 */
using UnityEngine;
using System.Collections;

public class SDefenseThunderbolt : SDefense
{

	public LightningBolt Electric;

	public override bool canUpgrade ()
	{
		return base.canUpgrade ();
	}
	public override void canUpgradeState ()
	{
		base.canUpgradeState ();
	}


	public override void doFinishUpgrade ()
	{

		base.doFinishUpgrade ();

	}
	public override void IamDead ()
	{

		base.IamDead ();

	}
	public override void onFinishRepair ()
	{

		base.onFinishRepair ();


	}

	public override  IEnumerator _doAttack ()
	{

		if (isDead || GlVar.gameMode == GameMode.normal) {
			target = null;
			Electric.target = null;
			NGUITools.SetActive (Electric.gameObject, false);
			yield return null;
		}
		else if (target == null || target.isDead || state != State.attack || !inAttackRange (target)) {
			target = null;
			Electric.target = null;
			doSearchTarget ();
			NGUITools.SetActive (Electric.gameObject, false);
			yield return null;
		}
		else if (nextAttackTime - Utl.nowMS () > 0) {
			//等待攻击时间			
			yield return new WaitForSeconds ((nextAttackTime - Utl.nowMS ()) / 1000.0f);
			StartCoroutine ("_doAttack");
		}
		else if (attr != null && target != null && !target.isDead) {

			lookatTarget (false);
			nextAttackTime = Utl.now ().AddMilliseconds ((double)attr.AttackSpeedMS).Ticks / 10000;
			// The bolt aims at the target's body when it has one, and at its root transform
			// otherwise.
			if (target.mbody != null) {
				Electric.target = target.mbody.transform;
			} else {
				Electric.target = target.transform;
			}

			NGUITools.SetActive (Electric.gameObject, true);
			// Damage is applied immediately, with the same timing as the bolt being shown.
			doTargetHurt ();	
			Utl.playSound (attr.AttackEffect, 1, 3);
			yield return new WaitForSeconds (attr.AttackSpeedMS / 1000.0f);

			StartCoroutine ("_doAttack");
			
		}
		else {
			Electric.target = null;
			doSearchTarget ();		
			NGUITools.SetActive (Electric.gameObject, false);
			yield return null;
		}
		
		
	}
    /// <summary>
    /// 凌电回调
    /// </summary>

	void doTargetHurt ()
	{
		// A dead or missing target switches the bolt off and starts a new search instead of
		// dealing damage.
		try {
			if (target == null || target.isDead) {
				Electric.target = null;
				doSearchTarget ();
				NGUITools.SetActive (Electric.gameObject, false);
			} else {
				_doTargetHurt ();
				SEffect.play ("OnHitCannonball", target.transform.position);
			}
		} catch (System.Exception e) {
			Electric.target = null;
			doSearchTarget ();
			Debug.LogError(e);
		}
	}

	public override void init (int type, int gid, int lev, bool isOffense)
	{
		base.init (type, gid, lev, isOffense);
		// The bolt stays hidden until the first shot.
		Electric.target = null;
		NGUITools.SetActive (Electric.gameObject, false);
	}

	public override void clean ()
	{
		base.clean ();
		Electric.target = null;
	}
}
