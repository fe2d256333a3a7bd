using UnityEngine;
using System.Collections;

/// <summary>
/// Makes a trap that grabs units rather than hurting them. doAttack plays a pooled three-role
/// attack animation and calls doTargetHurt at once. That marks the units as dead and moves them
/// under targetsRoot, so they move with the trap. When the animation ends, the trap sinks 5 units
/// over one second, and finishDive marks it dead and hands each captured SShip to doDead. Outside
/// battle modes, myIdel keeps switching a rotation tween on and off at random.
/// </summary>
public class STrapMonster : STrap {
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

	public GameObject effectRoot;
	public TweenRotation tweenRotat;
	public Transform targetsRoot;

	public override void init (int type, int gid, int lev,bool isOffense)
	{
		base.init (type, gid, lev, isOffense);
		reposition.stop();
		if(GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback || GlVar.gameMode == GameMode.visit)
		{
			if(mbody != null && attr.Hidden)
			{
				NGUITools.SetActive(effectRoot,false);
			}
		}
		else
		{
			NGUITools.SetActive(effectRoot,true);
			StartCoroutine(myIdel());
		}
	}
	private IEnumerator myIdel(){
		// The tween is off for even draws and on for odd draws, with a duration of n/10. For
		// example, 13 gives a 1.3-second turn that is kept for 13 seconds before the next draw.
		int n = NumEx.NextInt(10,20);
		if(n%2 == 0)
		{
			tweenRotat.enabled = false;
		}
		else 
		{
			tweenRotat.enabled = true;
			float speed = n/10f;
			tweenRotat.duration = speed;
		}
		yield return new WaitForSeconds(n);
		StartCoroutine(myIdel());
	}

	STrapMonsterAttack mosnterAttack;
	/// <summary>
	/// base.doAttack is not called, so the trap is not marked dead until the dive ends.
	/// </summary>
	public override void doAttack()
	{
		if(mosnterAttack == null)
		{
			mosnterAttack = SEffectPool.trapMonsterAttack.borrowObject(string.Empty);
		}
		mosnterAttack.transform.localEulerAngles = Vector3.zero;
		// The animation is parented before it is positioned, so it starts at the trap's own spot.
		mosnterAttack.transform.parent = transform;
		mosnterAttack.transform.position = transform.position;
		NGUITools.SetActive(mosnterAttack.gameObject,true);
		mosnterAttack.attack(finishAttack);
		doTargetHurt();
        Utl.playSound(attr.AttackEffect,1);
	}

	void finishAttack(object obj)
	{
		playDive();
	}

	void playDive()
	{
		Vector3 toPos = transform.position;
		toPos.y += -5;
		if(!isPause)
			reposition.enabled = true;
		reposition.repositionNow(toPos,1f,null,finishDive,Vector3.zero,MyReposition.RepsositionType.move);
	}

	void finishDive(object obj)
	{
		onDead();
		SShip unit = null;
		while(targetsRoot.childCount > 0)
		{
			unit = targetsRoot.GetChild(0).GetComponent<SShip>();
			if(unit != null)
			{
				unit.transform.parent = FBattle.self.transform;
				unit.doDead();
			}
		}
	}

	public override void doTargetHurt()
	{
		if(damageRadius > 0)
		{
			// Area capture uses attackRangeMax around the target, not damageRadius; damageRadius
			// only decides which branch runs.
			ArrayList list = FPublic.getUnitsInRadius(this,target,attackRangeMax);
			foreach(SUnit unit in list)
			{
				unit.isDead = true;
				unit.transform.parent = targetsRoot;
			}
		}
		else
		{
			target = FPublic.getNearestUnit(this,SGrid4Terrain.TerrainType.none);	
			if(inAttackRange(target))	
			{		
				target.isDead = true;
				target.transform.parent = targetsRoot;
			}
		}
	}

	public override void clean ()
	{
		base.clean ();

		SUnit unit = null;
		// Captured units are moved back under the battle root and cleaned, and the animation goes
		// back to its pool.
		while(targetsRoot.childCount > 0)
		{
			unit = targetsRoot.GetChild(0).GetComponent<SUnit>();
			if(unit != null)
			{
				unit.transform.parent = FBattle.self.transform;	
				unit.clean();
			}
		}

		if(mosnterAttack != null)
		{
			SEffectPool.trapMonsterAttack.returnObject(mosnterAttack);
			mosnterAttack.transform.parent = SIsland.self.transform;	
			NGUITools.SetActive(mosnterAttack.gameObject,false);
		}
		mosnterAttack = null;
	}
}
