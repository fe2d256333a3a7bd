/*
 * Drives a ship that does not move. It targets the unit returned by `getBadestHealthChar`. If no
 * unit is found, the coroutine waits one `AttackSpeed()` interval and starts a new one, until a
 * target appears. It then switches to attack state and calls `onArrive` on the spot. Being
 * targeted or released by other units has no effect on it.
 */
using UnityEngine;
using System.Collections;

public class SShipKingFlag : SShip
{
    public override void _doSearchTarget()
    {
        StartCoroutine(_doSearchTarget2());
    }

     IEnumerator _doSearchTarget2()
    {
        // Evaluated as (not fight and not playback) or dead, which ends the search without doing
        // anything.
        if (GlVar.gameMode != GameMode.fight && GlVar.gameMode != GameMode.playback || isDead)
        {
            yield return null;
        }
        else
        {
            tempTarget = null;
            m_NearestUnit = FPublic.getBadestHealthChar(this);
            if (m_NearestUnit != null)
            {
                tempTarget = m_NearestUnit;
                finishPathFinding();
                yield return null;
            }
            else
            {
                // Retries after one attack interval by starting a fresh coroutine instead of
                // looping inside this one.
                yield return new WaitForSeconds(AttackSpeed());
                StartCoroutine(_doSearchTarget2());
            }
        }
    }

    void finishPathFinding()
    {
        // Attacks without pathfinding: sets the target and goes straight to arrival handling.
        state = State.attack;
        m_target = m_NearestUnit;
        onArrive(null);
    }

    public override void clean()
    {
        base.clean();
    }

    public override void doAttack()
    {
        StartCoroutine(_doAttack());
    }

    public override void doSearchTarget()
    {
        _doSearchTarget();
    }

    public override void init(int type, int gid, int lev, bool isOffense)
    {
        base.init(type, gid, lev, isOffense);
    }
    /// <summary>
    /// Left empty, so attackers are not recorded.
    /// </summary>
    public override void onBeTarget(SUnit unit)
    {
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
    }
}
