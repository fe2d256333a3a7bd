/*
 * Drives a defence cannon. In normal and visit modes, idleAction keeps turning the barrel toward
 * the headquarters with a random offset, chained through the tween's finish callback. In fight and
 * playback, doSearchTarget starts a coroutine that picks a target, turns the barrel, and starts
 * _doAttack when the tween ends. _doAttack fires, waits AttackSpeedMS and restarts itself. When a
 * shot lands, finishAttack applies damage through _doTargetHurt, including splash damage inside
 * DamageRadius. target, state and nextAttackTime are shared by all these steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SDefense : SBuilding{
	public SCannon cannon;
	
	// view 组件
	GameObject _cannonBody = null;
	GameObject _cannonBodyTw=null;
	Animation _fireAn = null;
	
	/// <summary>
	/// The barrel is the cannon's parent object, and its TweenRotation is looked up again on each
	/// access.
	/// </summary>
	public GameObject cannonBody{ 
		get{						
			return cannon.transform.parent.gameObject;
		}		
	}
	public TweenRotation cannonBodyTw{ 
		get{						
			return cannonBody.GetComponent<TweenRotation>();
		}		
	}
	// 不用显示一级模型
	public CombineChildren combine2 = null;
	public AnimationProc fireAn =null;
	ArrayList unitsInScan = new ArrayList(); 
	
	public LayerMask raycastMask = (LayerMask)(1 << 13);
	[HideInInspector]
	public RaycastHit hitInfor=new RaycastHit();
	
	[HideInInspector]
	public  Vector3 rayDir = Vector3.zero;
	[HideInInspector]
	public long nextAttackTime=0;
	
	
	
	public override void init (int type,int gid,int lev,bool isOffense)
	{
		// The fire animation is switched off before init so it only appears once firing starts.
		if(fireAn!=null){
			NGUITools.SetActive(fireAn.gameObject,false);
		}
		base.init (type,gid , lev,isOffense);
		
		if((GlVar.gameMode == GameMode.normal)  || (GlVar.gameMode == GameMode.visit))
		{
			
			idleAction();
			NGUITools.SetActive(mbody.gameObject,true);
		}
		else if(GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback)
		{
			
			// Hidden defences stay invisible in fight and playback until they take a target.
			if(attr.Hidden){
				NGUITools.SetActive(mbody.gameObject,false);
			}
			
			
		}
	}
	
	
	
	override public void combineBody()
	{		
		if(combineChl!=null){			
			combineChl.explainChildren();
		}
		if(combine2!=null)
		{
			combine2.explainChildren();
		}
		
		showBodyLev();
		
		// Children are combined again only in fight and playback; in other modes they stay
		// separate after explainChildren.
		if(GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback)
		{
			
			if(combineChl!=null){
				
				combineChl.combineChildren();
			}
			if(combine2!=null)
			{
				
				combine2.combineChildren();
			}
		}
	}
	/// <summary>
	/// 扫描可攻击目标
	/// </summary>
	public override void doSearchTarget ()
	{
		// No target search happens while the building is upgrading.
		if(isUpgrade){
			return;
		}
		if(isDead || GlVar.gameMode == GameMode.normal){
			target = null;
			return;
		}
		
		// The current target is kept while it is alive and still a valid attack target.
		if(target!=null && !target.isDead && FPublic.isAttackTarget(this,target)){
			return;
		}
		
		// The attack loop is stopped before a new search starts.
		StopCoroutine("_doAttack");		
				
		StartCoroutine("_doSearchTarget");
	}
	IEnumerator _doSearchTarget()
	{	
		
		target = null;
		SUnit nearestUnit = null;			
		
		state = State.pathFinding;
		//寻找扫描范围的攻击目标
		unitsInScan = FPublic.getUnitsInScan(this,attackRangeMax + 5);//获得可以攻击的单位
		if (unitsInScan != null)
		{
			for ( int i = 0 ; i < unitsInScan.Count ; i++ ) 
			{
				nearestUnit = (unitsInScan[i] as SUnit);
				if(inAttackRange(nearestUnit)){
					target = nearestUnit;
					state = State.attack;
					if(attr.Hidden){
						NGUITools.SetActive(mbody.gameObject,true);
					}
					
					
					// With a callback, the attack starts only after the barrel has finished
					// turning.
					lookatTarget(true);
					
					CancelInvoke("_doSearchTarget");
					StopCoroutine("_doSearchTarget");
					break;
				}
			}
		}
		
		// Waits one attack interval, for example 1.5 s for 1500 ms, then searches again if there
		// is still no live target.
		yield return new WaitForSeconds(attr.AttackSpeedMS/1000.0f);
		if(target==null || target.isDead) StartCoroutine("_doSearchTarget");
				
	}

	
	override public void doAttack	()	
	{		
		StartCoroutine("_doAttack");		
	}
	public virtual IEnumerator _doAttack()
	{

		if(isDead || GlVar.gameMode == GameMode.normal)
		{
			target = null;
			yield return null;
		}
		else	
		if(target==null || target.isDead || state!=State.attack || !inAttackRange(target))
		{
			target = null;
			doSearchTarget();		
			yield return null;
		}
		else if(nextAttackTime - Utl.nowMS() > 0)
		{
			//等待攻击时间			
			yield return new WaitForSeconds((nextAttackTime - Utl.nowMS())/1000.0f);
			// Once the wait until nextAttackTime is over, the coroutine starts again and checks
			// the target afresh.
			StartCoroutine("_doAttack");
		}
		else if(attr!=null && target != null && !target.isDead)
		{
			
			lookatTarget(false);
			// Sets the next allowed shot to now plus AttackSpeedMS, in milliseconds.
			nextAttackTime = Utl.now().AddMilliseconds((double)attr.AttackSpeedMS).Ticks/10000;
			if(fireAn!=null){
				NGUITools.SetActive(fireAn.gameObject,true);
			}
			// finishAttack is the hit callback, so damage is applied when the shot lands, not when
			// it is fired.
			cannon.fire(transform,target.transform,bulletData,finishAttack,false);
			
			Utl.playSound(attr.AttackEffect,1,3);
			yield return new WaitForSeconds(attr.AttackSpeedMS/1000.0f);

			StartCoroutine("_doAttack");
			
		}else{
			doSearchTarget();		
			yield return null;
		}
		

	}
	
	//炮弹击中目标
	void finishAttack(object obj)
	{
		// obj carries the instance ID of the target transform that was aimed at, so shots that
		// land after a target change, a death or a move out of range are ignored.
		if(isDead || target==null || target.isDead || (int)obj!=target.transform.GetInstanceID()|| !inAttackRange(target))
		{
			return;
		}
		
		
		
		//确定目标和攻击对象是同一个
		if(target != null && !target.isDead) {
			_doTargetHurt();			
		}
		else
		{
			doSearchTarget();
		}
		
		
	}
	//元素攻击，判断多目标
	public void _doTargetHurt()
	{
		// Preferred target types take Damage times the modifier; for example, 40 with a modifier
		// of 3 gives 120.
		int hp = attr.Damage;
		
		if(attr.DamageRadius>0)
		{
			// With a positive DamageRadius, every unit within the radius is hurt and released from
			// this defence; otherwise only the target is hurt.
			ArrayList units = FPublic.getUnitsInRadius(this,target,damageRadius,true);//获得可以攻击的单位	
			foreach(SUnit unit in units)
			{
				hp = attr.Damage;
				if(unit.type==attr.PreferedTargetType)
					hp = attr.Damage*attr.PreferedTargetDamageMod;
				
				unit.onHurt(hp);
				unit.onRelaseTarget(this);
			}			
		}else if(target!=null)
		{
			if(target.type==attr.PreferedTargetType)
				hp = attr.Damage*attr.PreferedTargetDamageMod;
			else{
				hp = attr.Damage;
			}
			target.onHurt(hp);
		}
		
	}	
	/// <summary>
	/// 击中时回调
	/// </summary>
	public override void onBeTarget (SUnit unit)
	{
		// Being targeted starts a search, which keeps the current target if it is still valid.
		doSearchTarget();
	}
	
	public override void onHurt (int hurt)
	{
		base.onHurt (hurt);
		
	}
	public override void onDead ()
	{
		base.onDead ();
	}

	
	public override void doOnClick ()
	{	
		base.doOnClick ();
		if(attr.AttackRange>0){
			// Ranges are divided by 100 to get world units for the range circles.
			Cfg.self.s_attackRangeMax.show(transform,attr.AttackRange/100f,Color.white);
		}
		
		if(attr.MinAttackRange>0){
			Cfg.self.s_attackRangeMin.show(transform,attr.MinAttackRange/100f,Color.red);
		}
		
	}
	public override void doOnDrag (Vector2 delta)
	{
	}
	public override void onLoseFocus ()
	{
		
		base.onLoseFocus ();
		Cfg.self.s_attackRangeMax.hide();
		Cfg.self.s_attackRangeMin.hide();
	}
	public override void doOnPress (bool isPressed)
	{
		
		base.doOnPress (isPressed);
		
	}
	public override void clean ()
	{	
		base.clean ();
	}

	/// <summary>
	/// 释放端标记的target
	/// </summary>
	public override void onRelaseTarget (SUnit unit)
	{
		base.onRelaseTarget (unit);
		
	}
	/// <summary>
	/// 伤害范围
	/// </summary>
	public float damageRadius{
		get{
			return attr.DamageRadius/100.0f;	
		}
	}
	/// <summary>
	/// 观察状态，进攻树，转动
	/// </summary>
	public void idleAction()
	{
		if(GlVar.gameMode == GameMode.normal || GlVar.gameMode == GameMode.visit)
		{
			if(SIsland.self.headquarters!=null)
			{
				Vector2 pitstop = new Vector2(SIsland.self.headquarters.transform.position.x,SIsland.self.headquarters.transform.position.z);
				Vector2 pitstart = new Vector2(transform.position.x,transform.position.z);
				// Aims at the headquarters plus a random offset taken from NumEx.NextInt(-200,
				// 200).
				float angle = Utl.calculateAngle(pitstop,pitstart);
				float rand = NumEx.NextInt(-200,200);

				angle += rand;

				cannonBodyTw.from = cannonBody.transform.localEulerAngles;
				cannonBodyTw.to = new Vector3(0,0,angle);
				cannonBodyTw.onFinished = onFinishCannonTw;
				cannonBodyTw.Reset();
				cannonBodyTw.Play(true);
			}
			else
			{
				// With no headquarters, it tries again in 2 to 4 seconds.
				Invoke("idleAction",NumEx.NextInt(2,4));
			}							
		}
	}
	void onFinishCannonTw(UITweener tween)
	{
		if(GlVar.gameMode == GameMode.normal || GlVar.gameMode == GameMode.visit)
		{
			Invoke("idleAction",NumEx.NextInt(2,4));
		}
	}

	/// <summary>
	/// 射击之前先对准目标
	/// </summary>
	public void lookatTarget(bool needCallback = true)
	{
		// Aiming only happens in fight and playback.
		if(GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback)
		{
			Vector2 pitstop = new Vector2 (cannonBody.transform.position.x, cannonBody.transform.position.z);
			Vector2 pitstart = new Vector2(target.transform.position.x,target.transform.position.z);
			float angle = Utl.calculateAngle(pitstop,pitstart);

			cannonBodyTw.from = cannonBody.transform.localEulerAngles;
			cannonBodyTw.to = new Vector3(0,0,angle);
			// When firing, the callback is cleared so the tween does not start a second attack
			// loop.
			if(needCallback)
			{
				cannonBodyTw.onFinished = onFinishCannonLookAt;
			}
			else
			{
				cannonBodyTw.onFinished = null;
			}
			cannonBodyTw.Reset();
			cannonBodyTw.Play(true);
		}
	}

	void onFinishCannonLookAt(UITweener tween)
	{
		doAttack();
	}
	
}
