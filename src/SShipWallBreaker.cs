/*
 * Drives a balloon that rams and destroys itself. It selects the nearest unit, searching all
 * terrain when flying and using the shallow-sea filter otherwise. It reuses the balloon's arrival
 * dive, and `_doAttack` then hits the target once, kills itself and plays an explosion, a screen
 * shake and a sound. `doSearchTarget` refuses to search again while it has a live target or is
 * already path finding.
 */
using UnityEngine;
using System.Collections;

public class SShipWallBreaker : SShipBallon
{
    public override void _doSearchTarget()
    {
        StopCoroutine("_doAttack");
        state = State.pathFinding;
        if (attr.IsFlying)
        {
            m_currNearestUnit = FPublic.getNearestUnit(this, SGrid4Terrain.TerrainType.none);
         
        }
        else
        {
            m_currNearestUnit = FPublic.getNearestUnit(this, SGrid4Terrain.TerrainType.shallowSea);
         
        }

        if (m_currNearestUnit != null)
        {
            // Within range: releases the previous target and starts the dive at once through
            // onArrive.
            if (inAttackRange(m_currNearestUnit))
            {
                state = State.attack;
                if (m_target != null && !m_target.isDead)
                {
                    m_target.onRelaseTarget(this);
                }
                m_target = m_currNearestUnit;
                onArrive(null);
            }
            else
            {
             
                // Out of range: only records the target and attack state; no movement is started
                // in this method.
                state = State.attack;
                target = m_currNearestUnit;
            }
        }
        else
        {
            state = State.idle;
            target = null;
            aiPath.stopPathFinding();
            if (reposition != null)
            {
                reposition.stop();
            }
        }
    }

    public override void clean()
    {
        base.clean();
    }

    public override void doAttack()
    {
        if (isDead)
        {
            return;
        }

        // Started by name so that StopCoroutine("_doAttack") in _doSearchTarget can cancel it.
        StartCoroutine("_doAttack");
    }

    public IEnumerator _doAttack()
    {
        // Waits one frame before checking the target and path state.
        yield return null;
        if (isDead)
        {
            
        }
        else if (target == null || target.isDead || !aiPath.TargetReached)
        {
            // If the target was lost or the dive did not complete, clears the target and searches
            // again.
            target = null;
            doSearchTarget();
        }
        else
        {
            // Hits the target once, then kills itself and plays the explosion effects at its own
            // position.
            _doTargetHurt();
			onDead();
			SEffect.play("Explosion_01",transform.position);
            SScreenShakes.play();
            Utl.playSound(attr.AttackEffect, 0.5f, 3);
        }
    }

    public override void doSearchTarget()
    {
        // Skips the search when dead, when holding a live target, or when a search is already
        // running.
        if (isDead || (target != null && !target.isDead || state == State.pathFinding))
        {
            return;
        }
        _doSearchTarget();
    }

    public override void init(int type, int gid, int lev, bool isOffense)
    {
        base.init(type, gid, lev, isOffense);
    }
    public override void onBeTarget(SUnit unit)
    {
        base.onBeTarget(unit);
    }

    public override void onDead()
    {
        base.onDead();
    }

    public override void onHurt(int hurt)
    {
        base.onHurt(hurt);
    }

    public override void onRelaseTarget(SUnit unit)
    {
        base.onRelaseTarget(unit);
    }
}
