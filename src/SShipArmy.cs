/*
 * Drives a warship that hunts the nearest unit and, when that unit is on land, reaches it through
 * a land point on the island. `_doSearchTarget` tries several options in order: attack on the
 * spot, sail straight to a target on water or beach, sail to a land point within range, sail to a
 * land point to put sailors ashore, or try the alternative searches before going idle and quitting
 * the battle. The `isdoLandingSailor` flag set during a landing trip changes how `onCompletePath`,
 * `onMove` and `onArrive` behave. These three are the callbacks registered with `aiPath` in
 * `init`.
 */
using UnityEngine;

public class SShipArmy : SShip
{
    Transform landPoint;

    public override void init(int type, int gid, int lev, bool isOffense)
    {
        base.init(type, gid, lev, isOffense);
        // Registers the path-complete, move and arrive callbacks, so every path result and
        // movement tick for this ship passes through the overrides below.
        aiPath.init(onCompletePath, onMove, onArrive);
    }

    void onCompletePath(System.Object obj)
    {
        try
        {
            // Only landing trips have their end point adjusted here, so the ship stops just onto
            // the shore instead of at the water's edge.
            if (isdoLandingSailor)
            {
                Pathfinding.Path path = (Pathfinding.Path)obj ;
                // Locks the waypoint list so other code that locks the same list cannot read or
                // change it while the last node is rewritten.
                lock (path.vectorPath)
                {
                    if (path.vectorPath.Count > 0)
                        {
                        // Moves the final waypoint 2.5 units toward the island centre and onto
                        // ground height. For example, an end at (10,0,0) with the centre at the
                        // origin gives toPos (-10,0,0), normalised (-1,0,0), so the new end is
                        // (7.5, groundHeight, 0).
                        Vector3 node1 = path.vectorPath[path.vectorPath.Count - 1];
                        Vector3 toPos = Cfg.self.s_IslandCenter.position - node1;
                        node1 = node1 + toPos.normalized * 2.5f;
                        node1.y = SGrid4Terrain.self.groundHeight;
                        path.vectorPath[path.vectorPath.Count - 1] = node1;
                        aiPath.path = path;

                    } else
                    {
                        // With an empty path, builds a one-node path from the requested target
                        // position, moved 2 units toward the centre instead of 2.5.
                        Vector3 node1 = aiPath.targetPos;
                        Vector3 toPos = Cfg.self.s_IslandCenter.position - node1;
                        node1 = node1 + toPos.normalized * 2f;
                        node1.y = SGrid4Terrain.self.groundHeight;
                        path.vectorPath.Add(node1);
                        aiPath.path = path;
                    }
                }

            }
        }
        catch (System.Exception e)
        {
            // Any failure while adjusting the path restarts the search before the error is logged.
            doSearchTarget();
            Debug.LogError(e);
        }
    }

    public override void _doSearchTarget()
    {
        // Cancels a pending attack coroutine started by name and resets the scan counters, so a
        // new search starts from a clean state.
        StopCoroutine("_doAttack");
        tempTarget = null;
        mPathLen = 0;
        indexScan = 0;
        state = State.pathFinding;
        onBeginSearchTarget();
        if(aiPath !=null)
            aiPath.endReachedDistance = attackRange <= 0 ? 0.5f : attackRange;
        
        m_NearestUnit = FPublic.getNearestUnit(this, SGrid4Terrain.TerrainType.none);

        m_currNearestUnit = m_NearestUnit;
        if (m_NearestUnit != null)
        {
            m_currNearestUnit = m_NearestUnit;
            // Already within range: attacks from the current position by calling onArrive
            // directly.
            if (inAttackRange(m_NearestUnit))
            {
                state = State.attack;
                target = m_NearestUnit;
                onArrive(null);
                return;
            }

            SGrid4Terrain.TerrainType terrainType = SGrid4Terrain.self.getTerranType(m_NearestUnit.transform.position);
            // Targets on deep sea, shallow sea or beach are reached by normal pathfinding with no
            // land point.
            if (terrainType == SGrid4Terrain.TerrainType.deepSea || terrainType == SGrid4Terrain.TerrainType.shallowSea || terrainType == SGrid4Terrain.TerrainType.sandyBeach)
            {
                pathFinding();
                return;
            }

            // An offensive ship that can still land sailors picks the land point nearest itself;
            // otherwise it picks the land point nearest the target.
            if(isOffense && canLandSailor && !isFinishLandingSailor)
            {
                landPoint = SIsland.self.getNearestLandPoint(this);
            }
            else
            {
                landPoint = SIsland.self.getNearestLandPoint(this, m_NearestUnit.transform);
            }

            // If the target can be hit from the land point, releases the old target, stops any
            // reposition, and sails there in attack state with a 0.5 stop distance.
            if(inAttackRange(landPoint, m_NearestUnit))
            {
                if (m_target != null && !m_target.isDead)
                {
                    m_target.onRelaseTarget(this);
                }
                if (reposition != null)
                {
                    reposition.stop();
                }
                m_target = m_NearestUnit;
                state = State.attack;
                aiPath.endReachedDistance = 0.5f;
				aiPath.startPathFindingAndMove(landPoint);
                onEndSearchTarget();
            }else if (isOffense && canLandSailor && !isFinishLandingSailor)
            {
                if (reposition != null)
                {
                    reposition.stop();
                }
                // Setting this flag sends the path callbacks and arrival through the landing
                // branches, so the ship puts sailors ashore instead of attacking.
                isdoLandingSailor = true;
                state = State.pathFinding;
                aiPath.endReachedDistance = 0.5f;
				aiPath.startPathFindingAndMove(landPoint);
                onEndSearchTarget();
            }else
            {
                // Fallback search using the shallow-sea terrain filter; a result goes to ordinary
                // pathfinding.
                m_NearestUnit = FPublic.getNearestUnit(this, SGrid4Terrain.TerrainType.shallowSea);
                m_currNearestUnit = m_NearestUnit;
                if (m_NearestUnit != null)
                {
                    pathFinding();
                }
                else
                {
                    // Last option: a unit paired with a land point through the out parameter, used
                    // only if that point is within attack range.
                    m_NearestUnit = FPublic.getNearestUnitWithLandPoint(this, out landPoint);
                    m_currNearestUnit = m_NearestUnit;

                    if (m_NearestUnit != null && inAttackRange(landPoint, m_NearestUnit))
                    {
                        if (m_target != null && !m_target.isDead)
                        {
                            m_target.onRelaseTarget(this);
                        }
                        if (reposition != null)
                        {
                            reposition.stop();
                        }
                        m_target = m_NearestUnit;
                        state = State.attack;
                        aiPath.endReachedDistance = 0.5f;
                        aiPath.startPathFindingAndMove(landPoint);
                        onEndSearchTarget();
                    }
                    else
                    {
                        // Nothing reachable: goes idle, stops all movement and leaves the battle.
                        state = State.idle;
                        target = null;
                        aiPath.stopPathFinding();
                        if (reposition != null)
                        {
                            reposition.stop();
                        }
                        quitBattle();
                    }
                }
            }
           
        }
        else
        {
            // No unit found at all: the same idle-and-quit sequence.
            state = State.idle;
            target = null;
            aiPath.stopPathFinding();
            if (reposition != null)
            {
                reposition.stop();
            }
            quitBattle();
        }
    }

    public override void _doTargetHurt()
    {
        base._doTargetHurt ();
    }

    public override void IamDead()
    {
        base.IamDead();
    }

    public override void onArrive(object obj)
    {
        if (isdoLandingSailor)
        {
            // On a landing arrival, stops the path and sets the tail. Sailors land only in fight
            // or playback mode; in other modes the flag is simply cleared.
            aiPath.stopPathFinding();
            setTail();
            if (GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback)
            {
                sailorLanding();
            }
            else
            {
                isdoLandingSailor = false;
            }     
        }
        else
        {
            base.onArrive(obj);
        }
    }

    public override void onBeginSearchTarget()
    {
        base.onBeginSearchTarget();
    }

    public override void onEndSearchTarget()
    {
        base.onEndSearchTarget();
    }
    public override void onMove(object obj)
    {
        // During a landing trip, movement ticks skip the base move handling.
        if (isdoLandingSailor)
        {
        }
        else
        {
            base.onMove(obj);
        }
    }

    public override void clean()
    {
        base.clean();
    }
}
