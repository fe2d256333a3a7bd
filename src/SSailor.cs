/*
 * A ship-derived foot soldier whose attack and death are timed by its SRoleAction animation. The
 * _doAttack coroutine checks the target, range and cooldown, then starts the attack motion with
 * onCompleteMotion as its callback. That callback deals the damage and returns the role to idle,
 * while the dead motion's callback reports to FBattle and hides the object. deShip lands a sailor:
 * after a delay it walks toward the nearest ground unit, and finishDeship re-initialises it and
 * moves it from the battle's waiting list to its running list.
 */
using System;
using System.Collections;
using UnityEngine;

	
public class SSailor : SShip
{

    public SRoleAction role;
    public AnimationProc fireAnim;
    [HideInInspector]
    public SUnit wallUnit;
    DelegateWithParam OnFinishDeship;
    public SSailor()
	{
	}

	/// <summary>
	/// Sets up from the level-1 unit row, hides fireAnim and resumes without searching.
	/// </summary>
	public void init(int gid, bool isOffense)
	{
	    attr = DBCFWarUnit.getbyGIDAndLev(gid, 1);
	    type = attr.Type;
	    this.gid = gid;
	    this.isOffense = isOffense;
        if (fireAnim != null)
            NGUITools.SetActive(fireAnim.gameObject, false);
		regain (false);
	}

    public override void init(int type, int gid, int lev, bool isOffense)
	{
        // Clears any speed bonus and puts the role in idle before the base setup.
        role.setSpeedAdd(0);
        role.setAction(SRoleAction.Action.idel, null);
        
        base.init(type, gid, lev, isOffense);
	}

	public override void _doSearchTarget()
	{
	    base._doSearchTarget();
	}

    public override void _doTargetHurt()
    {
        base._doTargetHurt();

        if (target != null)
        {
            hitEffect(target.HUDtextAnchor.transform.position);
        }
    }

    public void hitEffect(Vector3 pos)
    {
        int index = SGrid4Terrain.self.grid.grid.GetCellIndex(pos);

        // SCannon.baozhaMap counts the hit effects playing in each grid cell. A new one plays only
        // while the count is 0 or 1, so a cell already showing two gets neither effect nor sound.
        int num = MapEx.getInt(SCannon.baozhaMap, index);
        if (num <= 1)
        {
            // When the effect ends, whenBaozhaAn gets the cell index back as callbackPara.
            SEffect.play("OnHitCannonball", pos, whenBaozhaAn, index);

        Utl.playSound("aif/onhurt_1");
        SCannon.baozhaMap[index] = num + 1;
        }
    }

    void whenBaozhaAn(System.Object go)
    {
        SEffect com = go as SEffect;
        int num = MapEx.getInt(SCannon.baozhaMap, com.animation.callbackPara);
        // Decrements the cell's count, never below 0, freeing room for the next hit effect.
        num--; num = num < 0 ? 0 : num;
        if (com.animation.callbackPara != null)
        SCannon.baozhaMap[com.animation.callbackPara] = num;
    }

	public override void doAttack()
	{
		StartCoroutine("_doAttack");
	}

	public IEnumerator _doAttack()
	{
        // In normal mode (the home island) sailors never attack from this loop.
        if (this.isDead || GlVar.gameMode == GameMode.normal)
            yield return null;
		else if (target == null || target.isDead || state != State.attack
            || !this.isArriveTarget || !inAttackRange(target, attackRange+1))
		{
			// Drops the target and looks for a new one; attackRange+1 gives one unit of slack
			// before a target counts as out of range.
			target = null;
			doSearchTarget();
			yield return null;
		}
		else if (nextAttackTime - Utl.nowMS() > 0)
		{
			// Waits out the remaining cooldown in ms, then restarts the loop.
			yield return new WaitForSeconds((nextAttackTime - Utl.nowMS())/1000f);
			
			StartCoroutine("_doAttack");
		}
		else if (this.attr != null)
		{
			// Next allowed attack time in ms: Ticks are 100 ns, so dividing by 10000 converts
			// them.
			nextAttackTime = Utl.now().AddSeconds(AttackSpeed()).Ticks / 10000;

            // Damage is not dealt here; onCompleteMotion deals it when the attack motion finishes.
            role.setAction(SRoleAction.Action.attack, onCompleteMotion);
            if (fireAnim != null)
                NGUITools.SetActive(fireAnim.gameObject, true);
			Utl.playSound(attr.AttackEffect);
			
			// Waits one attack interval before starting the next pass.
			yield return new WaitForSeconds(AttackSpeed());
			
			StartCoroutine("_doAttack");
		}
		else
		{
			doSearchTarget();
			yield return null;
		}
	}

    public virtual void onCompleteMotion(object obj)
    {
        // When the attack motion completes, this hurts a living target or searches again. It then
        // switches to idle, which clears the callback.
        if (role.currAction == SRoleAction.Action.attack)
        {
            if (target != null && !target.isDead)
            {
                _doTargetHurt();
            }
            else
            {
                doSearchTarget();
            }
            role.setAction(SRoleAction.Action.idel, null);
        }
        else if (role.currAction == SRoleAction.Action.dead)
        {
            // Reported to the battle only after the death motion completes.
            FBattle.self.someOneDead(this);
            NGUITools.SetActive(this.gameObject, false);
        }
    }

    public override void IamDead()
    {
        CancelInvoke();
        // While paused, the role's Update is disabled and the death motion would never report
        // completion, so the callback runs at once instead.
        if (isPause)
        {
            role.setAction(SRoleAction.Action.dead, null);
            onCompleteMotion(null);
        }
        else
        {
        role.setAction(SRoleAction.Action.dead, onCompleteMotion);
        }
        Utl.playSound("aif/sailor_die_03", 1f, 2);
    }

    public override void onMove(System.Object obj)
    {
        // Nothing to do unless path-finding or the reposition helper is actually moving the unit.
        if (!aiPath.canMove && !reposition.isMoveNow)
        {
            return;
        }
        Vector3 currLocation = this.transform.position;
        // Keeps the sailor at ground height while walking.
        currLocation.y = SGrid4Terrain.self.groundHeight;
        transform.position = currLocation;
        role.setAction(SRoleAction.Action.walk, null);

        playMoveSound();

        base.onMove(obj);

        // 判断船兵是否在墙体上面
        if (!attr.IsFlying)
        {
            this.mbody.localPosition = Vector3.zero;
            // Only in normal and visit modes is the body raised by 1 when the sailor stands on a
            // wall cell.
            if (GlVar.gameMode == GameMode.normal || 
				GlVar.gameMode == GameMode.visit)
            {
                wallUnit = SGrid4Terrain.self.getUnit(transform.position);
                if (wallUnit != null && wallUnit.isWall)
                {
                    this.mbody.localPosition = Vector3.up * 1f;
                }
            }
        }
        else
        {
            // Flying units keep their body 6 units up.
            this.mbody.localPosition = Vector3.up * 6f;
        }
    }

    public virtual void playMoveSound()
    {
        Utl.playSound("aif/assault_unit_move_loop_02", 1f, 2);
    }

    public override void onBeginSearchTarget()
    {
        role.setAction(SRoleAction.Action.idel, null);
        base.onBeginSearchTarget();
    }

    public override void onArrive(System.Object obj)
    {
        if (target != null)
        {
            Vector3 deltaPos = target.transform.position - this.transform.position;
            Utl.RotateTowards(transform, deltaPos);
        }
        role.setAction(SRoleAction.Action.idel, null);
        base.onArrive(obj);
    }
    /// <summary>
    /// 进行登陆，先停一会（战舰攻击），然后去目标位置(根据设定，目标位置在水面和陆地交界的地方的陆地位置)
    /// </summary>
    public void deShip(DelegateWithParam finishCallbak, float delayTime)
    {
        isOffense = true;
        OnFinishDeship = finishCallbak;
        reposition.stop();
        StartCoroutine(doDeship(delayTime));
    }

    IEnumerator doDeship(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        SUnit tmpTarget = FPublic.getNearestUnit(this, SGrid4Terrain.TerrainType.ground);
        if (tmpTarget != null)
        {
            Vector3 dir = tmpTarget.transform.position - this.transform.position;
            // The destination is 1.5 units from the current position toward the nearest ground
            // unit, at ground height.
            Vector3 topos = this.transform.position + dir.normalized * 1.5f;
            topos.y = SGrid4Terrain.self.groundHeight;
            reposition.speed = this.speed;
            role.setAction(SRoleAction.Action.walk, null);
            // While paused, reposition stays disabled until regain.
            if (!isPause)
            {
                reposition.enabled = true;
            }
			reposition.repositionNow(topos, 0.5f, null, new DelegateWithParam(finishDeship), offset, MyReposition.RepsositionType.move, true);
        }
        else
        {
            // With no ground unit to head for, the sailor leaves the battle.
            quitBattle();
        }
    }

    void finishDeship(System.Object obj)
    {
        reposition.stop();
        reposition.enabled = false;
        //在等船兵登陆的交战中减少等待登陆的数量
        DBIslandUnit data = new DBIslandUnit();
        data.bid = 0;
        data.gid = 1008;
        data.num = 1;
        data.lev = DBUtl.shipTechLev(1008, true);
        data.isLock = false;
        // Re-initialises the sailor from a one-unit record at the level from DBUtl.shipTechLev.
        // This happens before the move between battle lists, so the callback sees the sailor
        // already running.
        init(data, true);
        FBattle.self.offense.watingSailor.Remove(this);
        FBattle.self.offense.runShips.Add(this);
        if (OnFinishDeship != null)
            OnFinishDeship(this);
    }

	public override void clean()
	{
		base.clean ();
		if (reposition != null)
        {
			reposition.stop();
        }
        // Calls setMatToon and clears the animation speed bonus so a reused sailor starts without
        // them.
        setMatToon();
		role.setSpeedAdd(0);
	}

	public override void pause()
	{
		// Pauses the animation first so completion callbacks stop along with the unit.
		role.pause();
		base.pause();
	}
	
	public override void regain(bool doSearch=false)
	{
		role.regain();
		base.regain(doSearch);
	}
}
