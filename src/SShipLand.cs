/*
 * Drives a ship whose only job is to sail to the nearest island land point and put sailors ashore.
 * `doSearchTarget` starts the trip only when `landPoint` is null. Because `landPoint` is set on
 * the first call and cleared only by `clean`, the trip runs once per use. Both `onCompletePath`
 * and `canReachTarget` push the final waypoint toward the island centre and onto ground height.
 * `onArrive` then lands the sailors in fight or playback mode. `doAttack` is empty, so this ship
 * never attacks.
 */
using UnityEngine;

public class SShipLand : SShip
{
    Transform landPoint;
    public override void _doSearchTarget()
    {
        base._doSearchTarget();
    }
    public override void _doTargetHurt()
    {
        base._doTargetHurt();
    }

    public override void IamDead()
    {
        base.IamDead();
    }

    public override void onArrive(object obj)
    {
        // Arrival stops the path, sets the tail and lands sailors, but only in fight or playback
        // mode.
        aiPath.stopPathFinding();
        setTail();
        if (GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback)
        {
            sailorLanding();
        }
    }

    void landing()
    {
        // Targets a point 3 units from the ship toward the island centre at ground height, then
        // lands sailors through finishLanding on arrival.
        Vector3 node1 = Cfg.self.s_IslandCenter.position - transform.position;
        node1 = transform.position + node1.normalized * 3f;
        node1.y = SGrid4Terrain.self.groundHeight;
        reposition.speed = speed;
        if (!isPause)
            reposition.enabled = true;
        reposition.repositionNow(node1, 1, null, finishLanding, offset, MyReposition.RepsositionType.move, true);
    }

    void finishLanding(object obj)
    {
        sailorLanding();
    }

    public override void onBeginSearchTarget()
    {
        base.onBeginSearchTarget();
    }

    public override void onEndSearchTarget()
    {
        base.onEndSearchTarget();
    }

    public override void doAttack()
    {
    }

    public override void doSearchTarget()
    {
        // No search in normal mode. A non-null landPoint means the trip has already started, so
        // repeat calls are ignored.
        if (GlVar.gameMode == GameMode.normal)
        {
            return;
        }
        if (isDead || landPoint != null)
        {
            return;
        }

        landPoint = SIsland.self.getNearestLandPoint(this);
        state = State.attack;
        // Starts pathfinding and then enables movement explicitly.
        aiPath.startPathFinding(landPoint);
        aiPath.canMove = true;
    }

    public override void init(int type, int gid, int lev, bool isOffense)
    {
        base.init(type, gid, lev, isOffense);
        aiPath.init(onCompletePath, onMove, onArrive);
       
    }

    void onCompletePath(System.Object obj)
    {
        if (GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback)
        {
            Pathfinding.Path path = (Pathfinding.Path)obj;
            try
            {
                lock (path.vectorPath)
                {
                    // Adjusts only paths with more than one node. The last node moves 2.5 units
                    // toward the island centre and is placed at ground height.
                    if (path.vectorPath.Count > 1)
                    {
                        Vector3 node1 = path.vectorPath[path.vectorPath.Count - 1];
                        Vector3 toPos = Cfg.self.s_IslandCenter.position - node1;
                        node1 = node1 + toPos.normalized * 2.5f;
                        node1.y = SGrid4Terrain.self.groundHeight;
                        path.vectorPath[path.vectorPath.Count - 1] = node1;
                        aiPath.path = path;
                    }
                }
            }
            catch (System.Exception e)
            {
                // Errors are only logged and no new search is started, unlike the army ship.
                Debug.LogError(e);
            }
        }
    }

    public override void clean()
    {
        // Clearing landPoint lets doSearchTarget start a new trip after the object is reused.
        landPoint = null;
        base.clean();
    }
    public override void onMove(object obj)
    {
        if (isDead)
        {
            aiPath.stopPathFinding();
            reposition.stop();
            return;
        }

        // Ships that are not flying update their tail with 0.3 on every move tick.
        if (!attr.IsFlying)
        {
            setTail(0.3f);
        }
    }

    public override void canReachTarget(Pathfinding.Path p)
    {
        // Expects at least one node. It moves the end 3 units toward the centre, for example
        // (10,0,0) to (7, groundHeight, 0) with the centre at the origin, before the base handling
        // runs.
        Vector3 node1 = p.vectorPath[p.vectorPath.Count - 1];
        Vector3 toPos = Cfg.self.s_IslandCenter.position - node1;
        node1 = node1 + toPos.normalized * 3f;
        node1.y = SGrid4Terrain.self.groundHeight;
        p.vectorPath[p.vectorPath.Count - 1] = node1;
        aiPath.path = p;
        base.canReachTarget(p);
    }
}
