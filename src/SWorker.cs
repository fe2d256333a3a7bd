/*
 * Drives a pooled worker unit that walks to a building site, works on it and then returns to
 * headquarters, crossing between land and sea through the nearer of two ports. doBuild compares
 * the terrain under the site with the terrain under the worker, then either paths straight to the
 * site or routes through a port. onArrive then branches on subState to run the next leg. While
 * working, doAttack schedules chgWorkPoint every 7 seconds to move the worker around land sites. A
 * borrowed port ship is parented to the worker while it is on water and handed back once it
 * reaches land.
 */
using System;
using UnityEngine;

public class SWorker : SFigure
{
    /// <summary>
    /// Leg of the current trip; onArrive and onMove branch on it, and only gotoBuild lets onMove
    /// swap the port ship by terrain.
    /// </summary>
    private enum SubState
    {
        gotoPort4Sea,
        gotoPort4Ground,
        gotoBuild,
        none,
        gobackHome,
    }

    public GameObject portShip;
    public GameObject weapon;
    public AudioSource hitAudio;
    private SubState subState = SubState.gotoBuild;
    private Vector3 tmpPos = Vector3.zero;
    /// <summary>
    /// Set only by doPathFinding, so onMove can end the walk early once within attackRange; port
    /// legs and work-point moves clear it.
    /// </summary>
    private bool isNeedCheckAttackRange = false;
    private SGrid4Terrain.TerrainType tmpTType;

    /// <summary>
    /// Seconds between chgWorkPoint checks, used for the first delay after doAttack and for every
    /// retry.
    /// </summary>
    private const float reChgBuildPointRate = 7f;

    public SWorker()
    {
    }

    /// <summary>
    /// Re-enables movement after the base handling whenever a path finishes computing.
    /// </summary>
    public override void onCompletePath(System.Object obj)
    {
        base.onCompletePath(obj);
        aiPath.canMove = true;
    }

    public override void onArrive(object obj)
    {
        // 寻到端口
        if (subState == SubState.gotoPort4Sea)
        {
            // Reached a port's land-side point while heading for a sea site, so the next leg moves
            // onto the port's water end.
            gotoPortEnd();
        }
        else if (subState == SubState.gotoPort4Ground)
        {
            // Reached a port's water-side end while heading for land, so the ship is released and
            // the worker steps ashore.
            gotoPortStart();
        }
        else if (subState == SubState.gobackHome)
        {
            // Arriving at the headquarters door ends this worker's run: it leaves the island's
            // list, drops its ship and goes back to the pool inactive.
            SIsland.self.workers.Remove(this);
            clean();
            WarUnitPool.returnWorker(this);
            NGUITools.SetActive(gameObject, false);
        }
        // 新的寻路标记，原来的没到目的地(可能目标在移动)，继续寻路
        else if (Vector3.Distance(transform.position, aiPath.targetPos) > 2f)
        {
            // More than 2 units short of the target, e.g. when the site moved or onMove fired
            // early; a working worker re-paths to the site.
            if (state == State.attack)
            {
                doPathFinding();
            }
            else
            {
                // A non-working worker restarts toward the old target, but goBackHome at once
                // retargets the headquarters door.
                reposition.stop();
                aiPath.endReachedDistance = minEndDis;
                aiPath.startPathFinding(aiPath.targetPos);
                aiPath.canMove = true;
                goBackHome();
            }
        }
        else
        {
            // Close enough: an idle worker plays idle and heads home, and the base class handles
            // the arrival.
            if (state == State.idle)
            {
                setAction(SRoleAction.Action.idel, null);
                goBackHome();
            }
            base.onArrive(obj);
        }
    }

    public override void onMove(object obj)
    {
        // Standing on a wall cell plays the jump motion with the body lifted one unit.
        wallUnit = SGrid4Terrain.self.getUnit(transform.position);
        if (wallUnit != null && wallUnit.isWall)
        {
            setAction(SRoleAction.Action.jump, null);
            mbody.localPosition = Vector3.up;
        }
        else
        {
            if (subState == SubState.gotoBuild)
            {
                // Only on the direct leg to a site does terrain decide the ship: land or beach
                // releases it, and any other terrain takes one.
                tmpTType = SGrid4Terrain.self.getTerranType(transform.position);
                if (tmpTType == SGrid4Terrain.TerrainType.ground || tmpTType == SGrid4Terrain.TerrainType.sandyBeach)
                {
                    returnPortShip();
                }
                else
                {
                    lockPortShip();
                }
            }
            // While the worker carries its ship, it stands idle with subaction 0 and a small lift;
            // otherwise it walks.
            if (portShip != null && portShip.transform.parent == transform)
            {
                setAction(SRoleAction.Action.idel, null, 0);
                mbody.localPosition = Vector3.up * 0.3f;
            }
            else
            {
                setAction(SRoleAction.Action.walk, null);
                mbody.localPosition = Vector3.zero;
            }
        }

        // Early arrival check: once within attackRange of the site, onArrive runs without waiting
        // for the path to end.
        if (state == State.attack && isNeedCheckAttackRange)
        {
            if (Vector3.Distance(buildTarget.transform.position, transform.position) <= attackRange)
            {
                onArrive(null);
            }
        }
    }

    /// <summary>
    /// Plays the hit sound at the end of each work motion, only when sound effects are switched on.
    /// </summary>
    private void finishAttack(System.Object obj)
    {
        if (hitAudio != null && DBPrefs.getSoundEffSwitch())
            hitAudio.Play();
    }

    /// <summary>
    /// Faces the site, plays one work motion and schedules chgWorkPoint 7 seconds later.
    /// </summary>
    public override void doAttack()
    {
        Vector3 toV3 = buildTarget.transform.position - transform.position;
        Utl.RotateTowards(transform, toV3);

        setAction(SRoleAction.Action.attack, finishAttack);

        Invoke("chgWorkPoint", reChgBuildPointRate);
    }

    private void chgWorkPoint()
    {
        // While the player has this site selected and it does not fit free cells, the check is
        // postponed 7 seconds and the worker stays put.
        if (GlVar.selectedBuilding == buildTarget)
        {
            if (!SIsland.self.isSizeInFreeCell(buildTarget, false))
            {
                Invoke("chgWorkPoint", reChgBuildPointRate);
                return;
            }
        }

        var dist = Vector3.Distance(this.transform.position, buildTarget.transform.position);
        // In range of a ground site, the worker walks to a fresh random point around it;
        // isNeedCheckAttackRange is cleared so onMove does not cut that walk short.
        if (dist <= attackRange)
        {
            if (SGrid4Terrain.self.getTerranType(buildTarget.transform.position) == SGrid4Terrain.TerrainType.ground)
            {
                var newTarget = getNextWorkPoint(buildTarget);
                reposition.stop();
                isNeedCheckAttackRange = false;
                aiPath.endReachedDistance = minEndDis;
                aiPath.startPathFinding(new Vector3(newTarget.x, 0, newTarget.y));
                aiPath.canMove = true;
            }
            else
                Invoke("chgWorkPoint", reChgBuildPointRate);
        }
        else
        {
            // Out of range, so doBuild reroutes to the site, crossing a port if the terrain now
            // differs.
            doBuild();
        }
    }

    /*
    * 去干工地的活
    */
    public void gotoWork(SBuilding b)
    {
        // Pending work-point checks and coroutines belong to the previous job, so they are dropped
        // before the new target is set.
        CancelInvoke("chgWorkPoint");
        StopAllCoroutines();
        aiPath.stopWander();
        aiPath.stopPathFinding();
        reposition.stop();
        state = State.attack;
        buildTarget = b;
        doBuild();
    }

    /// <summary>
    /// Paths toward the site's transform rather than a fixed point, and asks the path component to
    /// keep retrying the search.
    /// </summary>
    private void doPathFinding()
    {
        reposition.stop();
        isNeedCheckAttackRange = true;
        aiPath.stopPathFinding();
        aiPath.endReachedDistance = minEndDis;
        aiPath.startPathFinding(buildTarget.transform);
        aiPath.canSearch = true;
        aiPath.canMove = true;
        aiPath.doRepeatTrySearchPath();
    }

    private void doBuild()
    {
        // 工地在陆地上的，而工人在海上的
        // 工地在陆地上的，而工人在陆地上的
        // 工地在海上的，而工人在陆地上的
        var buildTType = SGrid4Terrain.self.getTerranType(buildTarget.transform.position);
        // Land and beach count as one side and every other terrain as water; the four combinations
        // give either a direct path or a port crossing.
        var wordTType = SGrid4Terrain.self.getTerranType(transform.position);
        if (buildTType == SGrid4Terrain.TerrainType.ground || buildTType == SGrid4Terrain.TerrainType.sandyBeach)
        {
            if (wordTType == SGrid4Terrain.TerrainType.ground || wordTType == SGrid4Terrain.TerrainType.sandyBeach)
            {
                // 工地在陆地上的，而工人在陆地上的
                m_target = buildTarget;
                subState = SubState.gotoBuild;
                doPathFinding();
            }
            else
            {
                goBackPort();
            }
        }
        else
        {
            // 工地在海上的，而工人在陆地上的
            if (wordTType == SGrid4Terrain.TerrainType.ground || wordTType == SGrid4Terrain.TerrainType.sandyBeach)
            {
                // A land worker with a water site starts the port route after half a second.
                Invoke("gotoPort", 0.5f);
            }
            else
            {
                // 工地在海上的，而工人在海上的
                m_target = buildTarget;
                subState = SubState.gotoBuild;
                doPathFinding();
            }
        }
    }

    /// <summary>
    /// First leg from land: path to the nearer port's pointStart, whose arrival triggers
    /// gotoPortEnd.
    /// </summary>
    private void gotoPort()
    {
        reposition.stop();
        var toP = getNearestPort(transform.position);
        subState = SWorker.SubState.gotoPort4Sea;
        isNeedCheckAttackRange = false;
        aiPath.endReachedDistance = minEndDis;
        aiPath.startPathFinding(toP.pointStart);
    }

    /// <summary>
    /// First leg from water: path to the nearer port's pointEnd, whose arrival triggers
    /// gotoPortStart.
    /// </summary>
    private void goBackPort()
    {
        reposition.stop();
        var toP = getNearestPort(transform.position);
        subState = SubState.gotoPort4Ground;
        isNeedCheckAttackRange = false;
        aiPath.endReachedDistance = minEndDis;
        aiPath.startPathFinding(toP.pointEnd.position);
        aiPath.canMove = true;
    }

    /*
    * 完成建筑物的建造
    */
    public void finishWork()
    {
        // Clears the target first, then heads home directly on land, or via a port from water,
        // where finishGotoPortStart sees the idle state and sends the worker home.
        buildTarget = null;
        CancelInvoke("chgWorkPoint");
        StopAllCoroutines();
        aiPath.stopPathFinding();
        reposition.stop();
        state = State.idle;
        var wordTType = SGrid4Terrain.self.getTerranType(transform.position);
        if (wordTType == SGrid4Terrain.TerrainType.ground || wordTType == SGrid4Terrain.TerrainType.sandyBeach)
        {
            goBackHome();
        }
        else
        {
            goBackPort();
        }
    }

    private SIslandPort getNearestPort(Vector3 target)
    {
        var dist1 = Vector3.Distance(target, Cfg.self.s_port1.transform.position);
        var dist2 = Vector3.Distance(target, Cfg.self.s_port2.transform.position);

        // Equal distances return s_port1.
        if (dist1 > dist2)
        {
            return Cfg.self.s_port2;
        }
        else
        {
            return Cfg.self.s_port1;
        }
    }

    private void gotoPortEnd()
    {
        SIslandPort toP = getNearestPort(transform.position);
        aiPath.stopPathFinding();
        aiPath.stopWander();
        // Moves by reposition rather than pathfinding, with onMove as the per-step callback,
        // ending in finishGotoPortEnd.
        reposition.repositionNow(toP.pointEnd.position, minEndDis, onMove, finishGotoPortEnd, Vector3.zero, MyReposition.RepsositionType.move, true);
    }

    private void lockPortShip()
    {
        if (portShip == null)
        {
            // A ship is borrowed only when none is held, so repeated calls from onMove reuse the
            // same one.
            portShip = WarUnitPool.portShipPool.borrowObject("100029");
            portShip.transform.localScale = Vector3.one;
        }
        portShip.transform.parent = transform;
        portShip.transform.localPosition = Vector3.zero;
        portShip.transform.localEulerAngles = Vector3.zero;
        NGUITools.SetActive(portShip, true);
    }

    private void freePortShip()
    {
        if (portShip != null)
        {
            // The ship is reparented to the island and disabled after it is returned, and the
            // reference is cleared so a second call does nothing.
            WarUnitPool.portShipPool.returnObject(portShip);
            portShip.transform.parent = SIsland.self.transform;
            NGUITools.SetActive(portShip, false);
            portShip = null;
        }
    }

    private void finishGotoPortEnd(object obj)
    {
        SIslandPort toP = getNearestPort(transform.position);
        // Snaps the worker onto the port's ship transform; a working worker then takes its own
        // ship, calls hidShip on the port and reruns doBuild from the water.
        transform.position = toP.ship.position;
        transform.rotation = toP.ship.rotation;
        mbody.transform.localPosition = Vector3.up * 0.1f;
        if (state == State.attack)
        {
            lockPortShip();
            toP.hidShip();
            doBuild();
        }
        else
        {
            goBackHome();
        }
    }

    private void returnPortShip()
    {
        if (portShip != null)
        {
            // Detached at once so onMove stops treating the worker as carried, but handed back to
            // the pool only after 1 second through freePortShip.
            portShip.transform.parent = SIsland.self.transform;
            Invoke("freePortShip", 1);
        }
    }

    private void gotoPortStart()
    {
        // Releases the ship first, then moves the worker to the land-side pointStart.
        returnPortShip();
        var toP = getNearestPort(transform.position);

        aiPath.stopPathFinding();
        aiPath.stopWander();
        reposition.repositionNow(toP.pointStart.position, minEndDis, onMove, finishGotoPortStart, Vector3.zero, MyReposition.RepsositionType.move, true);
    }

    private void finishGotoPortStart(object obj)
    {
        // Idle workers, e.g. after finishWork from water, go home; working ones rerun doBuild, now
        // on land.
        if (state == State.idle)
        {
            goBackHome();
        }
        else
        {
            doBuild();
        }
    }

    /// <summary>
    /// Resets for pooling: frees the ship, forgets the site and leaves subState at none.
    /// </summary>
    public override void clean()
    {
        base.clean();
        freePortShip();
        buildTarget = null;
        state = State.idle;
        subState = SubState.none;
    }

    /**
    * 得到下一个工作点坐标
    */
    private Vector2 getNextWorkPoint(SBuilding target)
    {
        // Picks a random bearing from 0 to 360 around the site in the xz plane and keeps only the
        // direction toward Utl.calculateVector's point, scaled to size / 1.7; a site of size 3.4
        // gives a point 2 units from its centre.
        var rand = NumEx.NextInt(0, 360);
        var p = new Vector2(target.transform.position.x, target.transform.position.z);
        var p2 = p + (Utl.calculateVector(p, this.attackRange, rand) - p).normalized * (target.size / 1.7f);
        return p2;
    }

    /*
    * 立即去到工作点，这个一般是在工人进城或游戏初始化后时候用到。
    */
    public void gotoWorkImm(SBuilding b)
    {
        // Teleports to a work point and picks up or frees the ship based on the site's terrain
        // before starting the normal work flow.
        var p2 = getNextWorkPoint(b);
        transform.position = new Vector3(p2.x, 0, p2.y);

        aiPath.stopWander();

        var wordTType = SGrid4Terrain.self.getTerranType(b.transform.position);
        if (wordTType == SGrid4Terrain.TerrainType.ground || wordTType == SGrid4Terrain.TerrainType.sandyBeach)
        {
            freePortShip();
        }
        else
        {
            lockPortShip();
        }

        gotoWork(b);
    }

    public override void setAction(SRoleAction.Action action, DelegateWithParam onCompleteMotion)
    {
        // -1 selects a random idle variant.
        setAction(action, onCompleteMotion, -1);
    }

    public void setAction(SRoleAction.Action action, DelegateWithParam onCompleteMotion, float subaction = -1)
    {
        // The weapon is shown only during the work motion.
        if (action == SRoleAction.Action.attack)
        {
            if (weapon != null)
                NGUITools.SetActive(weapon, true);
        }
        else
        {
            if (weapon != null)
                NGUITools.SetActive(weapon, false);
        }
        // Walking or jumping while working moves at double speed on both the path mover and the
        // reposition mover.
        if ((action == SRoleAction.Action.walk || action == SRoleAction.Action.jump) && state == State.attack)
        {
            aiPath.speed = speed * 2;
            reposition.speed = speed * 2;
        }
        else
        {
            aiPath.speed = speed;
            reposition.speed = speed;
        }
        role.setAction(action, onCompleteMotion);

        // For idle in the idle state, the SubAction parameter is subaction / 10, with a random
        // NumEx.NextInt(0, 10) used when subaction is negative (e.g. 7 gives 0.7); other states
        // force 0.
        if (action == SRoleAction.Action.idel)
        {
            if (state == State.idle)
            {
                var tmp = subaction;
                if (subaction < 0)
                    tmp = NumEx.NextInt(0, 10);
                role.animator.SetFloat("SubAction", tmp / 10);
            }
            else
            {
                role.animator.SetFloat("SubAction", 0);
            }
        }
    }

    /// <summary>
    /// Paths to the headquarters door with a 0.5 end distance; arrival with subState gobackHome
    /// pools the worker in onArrive.
    /// </summary>
    public void goBackHome()
    {
        subState = SubState.gobackHome;
        reposition.stop();
        aiPath.stopPathFinding();
        aiPath.endReachedDistance = 0.5f;
        aiPath.startPathFinding(SIsland.self.headquarters.door);
        aiPath.canMove = true;
        aiPath.canSearch = true;
        aiPath.doRepeatTrySearchPath();
    }

    public override void doWander()
    {
        // Clears subState so wandering arrivals skip the port and home branches.
        subState = SubState.none;
        base.doWander();
    }

    private void OnClick()
    {
        onClick(null);
    }

    public override void onClick(System.Object obj)
    {
        // Clicks act only in normal game mode; they show a worker talking tip if there is one and
        // then hide the marker.
        if (GlVar.gameMode != GameMode.normal) return;

        var content = TipsGuide.getWorkerTalking();
        if (content != null)
        {
            NPanelTipsGuid.show(content);
        }

        hideStateBar();
    }

    public override void init(int type, int gid, int lev, bool isOffense)
    {
        base.init(type, gid, lev, isOffense);
        showTips();
    }

    public override void showTips()
    {
        // Shows the marker, hides it after NumEx.NextInt(8, 12) seconds and reschedules itself
        // after NumEx.NextInt(15, 20) seconds, so the cycle keeps repeating.
        showStateBar("!!!", Color.white, onClick);
        Invoke("hideStateBar", (float)NumEx.NextInt(8, 12));
        Invoke("showTips", (float)NumEx.NextInt(15, 20));
    }
}
