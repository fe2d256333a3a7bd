/*
 * Runs one war unit that can fly or sail. init loads its stats from configuration and sets up
 * movement, then the unit finds a target, moves to it and fires on a timer until the target or the
 * ship dies. Flying units move in straight lines through MyReposition, others path through
 * SAIPath, and both report back through onMove and onArrive, which start the _doAttack coroutine.
 * Target choice runs doSearchTarget, then _doSearchTarget, then pathFinding, falling back to walls
 * when the way is blocked and to quitBattle when nothing is left. Many steps are chained with
 * Unity Invoke by method name, so renaming such a method silently breaks its timer.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using Pathfinding;
using UnityEngine;

[AddComponentMenu("__Scripts__/SShip")]
public class SShip : SUnit {
    public SCannon cannon;
    public ShipTrail trailLeft;
    public ShipTrail trailRight;
    public Animation shipDeath;
    /// <summary>
    /// Cached on first access; the getter can still return null when the GameObject has no
    /// MyReposition, which is why several callers check it.
    /// </summary>
    private MyReposition _reposition;
    public MyReposition reposition {
        get {
            if (_reposition == null) {
                _reposition = GetComponent<MyReposition>();
            }
            return _reposition;
        }
    }

    /// <summary>
    /// Can be assigned in the inspector; when left empty, the getter looks up the component once
    /// and keeps it here.
    /// </summary>
    public SAIPath _aiPath;
    public SAIPath aiPath {
        get {
            if (_aiPath == null) {
                _aiPath = GetComponent<SAIPath>();
            }
            return _aiPath;
        }
    }


    /// <summary>
    /// Assigning through this property always runs the movement side of setTarget; code that only
    /// wants to record the target calls setTarget(val, false) instead.
    /// </summary>
    public SUnit target {
        get { return m_target; }
        set {
            setTarget(value, true);
        }
    }

    /// <summary>
    /// Releases the old target, stores the new one and, when doAI is true, starts moving toward its
    /// attack point, by straight flight for flying units or by path search otherwise. Passing null
    /// only releases the old target and clears the field.
    /// </summary>
    public void setTarget(SUnit val, bool doAI = true) {
        // A dead previous target is not notified, so release callbacks only reach living units.
        if (this.m_target != null && !this.m_target.isDead) {
            this.m_target.onRelaseTarget(this);
        }
        this.m_target = val;
        if (this.m_target != null) {
            this.m_target.onBeTarget(this);
            if (doAI) {
                if (attr.IsFlying) {
                    Vector3 tp = getAttackPoint(m_target);
                    // While paused the mover stays disabled; regain turns it back on later.
                    if (!isPause) {
                        reposition.enabled = true;
                    }
                    // Path search is stopped so SAIPath and MyReposition don't both drive the
                    // transform.
                    if (aiPath != null) {
                        aiPath.stopPathFinding();
                    }
                    reposition.repositionNow(tp, attackRange, onMove, onArrive, offset, MyReposition.RepsositionType.move);
                }
                else {
                    // Ground units use only the path follower, so any straight-line move still
                    // running is halted first.
                    if (reposition != null) {
                        reposition.stop();
                    }
                    aiPath.startPathFinding(getAttackPoint(m_target));
                    aiPath.canMove = true;
                }
            }
            onEndSearchTarget();
            // Turns the unit to face the new target at once instead of waiting for movement to
            // rotate it.
            Utl.RotateTowards(this.transform, target.transform.position - this.transform.position);
        }
    }

    /// <summary>
    /// m_NearestUnit is the candidate chosen by the last full search, and m_currNearestUnit is the
    /// latest re-query made while moving; attackRange prefers the latter.
    /// </summary>
    public SUnit m_NearestUnit = null;
    public SUnit m_currNearestUnit = null;
    public SUnit tempTarget;
    /// <summary>
    /// Counts failed reach attempts; cannotReachTarget raises it and _doSearchTarget sets it back
    /// to zero.
    /// </summary>
    public int indexScan;
    public float mPathLen;
    /// <summary>
    /// Config speed is scaled down by 100 and raised by the Violent bonus percent; e.g. MoveSpeed
    /// 300 with addMoveSpeed 50 gives 3 × 1.5 = 4.5. Without attr it returns 1.
    /// </summary>
    public float speed {
        get {
            if(attr == null) {
                return 1f;
            }
            return attr.MoveSpeed / 100f * (1f + addMoveSpeed / 100f);
        }
    }

    /// <summary>
    /// Base range is the config value over 100, widened for buildings and walls by their size over
    /// 1.8; e.g. AttackRange 500 against a size-3 building gives 5 + 1.67 ≈ 6.67. It measures
    /// against m_currNearestUnit if set, otherwise the current target.
    /// </summary>
    public float attackRange {
        get {
            float range = attr.AttackRange / 100f;
            SUnit t = m_currNearestUnit;
            t = t == null ? target : t;
            if (t != null) {
                if (t.isBuilding || t.isWall) {
                    range += ((SUnitScene)t).size / 1.8f;
                }
            }
            return range;
        }
    }

    /// <summary>
    /// Same formula as attackRange but for an explicit unit, so it can test a candidate that is not
    /// yet the target.
    /// </summary>
    public float attackRange2(SUnit tmpTarget) {
        float range = attr.AttackRange / 100f;
        SUnit t = tmpTarget;
        if (t != null) {
            if (t.isBuilding || t.isWall) {
                range += ((SUnitScene)t).size / 1.8f;
            }
        }
        return range;
    }

    /// <summary>
    /// A value of 0 makes _doTargetHurt hit only the target; above 0 it damages every unit found in
    /// that radius.
    /// </summary>
    public float damageRadius {
        get { return attr.DamageRadius / 100f; }
    }

    /// <summary>
    /// Sends the ship back to the arsenal whose building id is stored in data.bid; if that building
    /// is missing or not an arsenal nothing happens, and the pending wander and return timers stay
    /// scheduled.
    /// </summary>
    public void gotoArsenal() {
        SBuildingArsenal d = null;
        SBuilding b = SIsland.self.getBuildingByBID(this.data.bid);
        if (b != null && b is SBuildingArsenal) {
            d = b as SBuildingArsenal;
            // Both wander and return timers are dropped so neither fires again while the ship is
            // heading home.
            CancelInvoke("doWander");
            CancelInvoke("gotoArsenal");
            if (attr.IsFlying) {
                reposition.stop();
                Vector3 tp = d._door.position;
                if (!isPause) {
                    reposition.enabled = true;
                }
                if (aiPath != null) {
                    aiPath.stopPathFinding();
                }
                // A flying unit first flies to within 1.5 of the door position, and
                // onArrivedDockyardSky then takes it the rest of the way.
                reposition.repositionNow(tp, 1.5f, null, onArrivedDockyardSky, offset, MyReposition.RepsositionType.move);
            }
            else {
                if (reposition != null) {
                    reposition.stop();
                }
                aiPath.stopPathFinding();
                // The ground path ends within 0.5 of the door and calls onArrivedDockyard on
                // arrival.
                aiPath.endReachedDistance = 0.5f;
                aiPath.init(null, null, onArrivedDockyard);
                aiPath.startPathFinding(d._door);
                aiPath.canMove = true;
                aiPath.canSearch = true;
                aiPath.doRepeatTrySearchPath();
            }

        }
    }

    /// <summary>
    /// Second leg of the flying return: looks the arsenal up again and closes to 0.5 of its door
    /// before despawning.
    /// </summary>
    private void onArrivedDockyardSky(object obj) {
        SBuildingArsenal d = null;
        SBuilding b = SIsland.self.getBuildingByBID(this.data.bid);
        if (b != null && b is SBuildingArsenal) {
            d = b as SBuildingArsenal;
            if (!isPause) {
                reposition.enabled = true;
            }
            if (aiPath != null) {
                aiPath.stopPathFinding();
            }
            reposition.repositionNow(d.door, 0.5f, null, onArrivedDockyard, offset, MyReposition.RepsositionType.move);
        }
    }

    /// <summary>
    /// Removes the ship from the island list, resets it, gives it back to the pool and hides it, in
    /// that order, so the pool gets a clean instance.
    /// </summary>
    private void onArrivedDockyard(object obj) {
        SIsland.self.ships.Remove(this);
        this.clean();
        WarUnitPool.returnShip(this);
        NGUITools.SetActive(this.gameObject, false);
    }

    public DBWarUnit attr;
    public DBIslandUnit data;
    public DBBullet bulletData;

    public void init(DBIslandUnit data, bool isWander = true) {
        init(data, true, isWander);
    }

    /// <summary>
    /// Type 1000 is passed on for every unit set up from island data.
    /// </summary>
    public void init(DBIslandUnit data, bool isOffense, bool isWander) {
        this.data = data;
        this.isWander = isWander;
        this.init(1000, data.gid, data.lev, isOffense);
    }

    /// <summary>
    /// Resets target and offset, loads stats and sets up movement, mode behaviour, shadow and pause
    /// state. attr is read from DBCFWarUnit after _init, so a gid and level pair with no config row
    /// leaves the later steps without stats.
    /// </summary>
    public override void init(int type, int gid, int lev, bool isOffense) {
        target = null;
        // Each unit gets a small random offset of about −0.1 to 0.1 on x and z, so units heading
        // for the same point don't stack exactly.
        this.randomX = NumEx.NextInt(-40, 40) / 400f;
        this.randomY = NumEx.NextInt(-40, 40) / 400f;
        offset = new Vector3(randomX, 0, randomY);
        mbody.transform.localPosition = Vector3.zero;
        mbody.transform.localEulerAngles = Vector3.zero;
        this.type = type;
        this.gid = gid;
        this.lev = lev;
        this.isOffense = isOffense;
        _init();
        attr = DBCFWarUnit.getbyGIDAndLev(this.gid, this.lev);
        bulletData = DBCFBullet.getbyID(attr.Bullets);
        // Starts at full health as given by Hitpoints, which subclasses may override.
        this.currHP = this.Hitpoints();
        setTail(0);
        if (reposition != null) {
            reposition.isMoveNow = false;
            reposition.speed = this.speed;
            reposition.offset = this.offset;
            reposition.stop();
        }
        if (!attr.IsFlying) {
            if (GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback) {
                // In fight or playback, offensive units that are not sailors hide their shadow;
                // every other case shows it.
                if (!(this is SSailor) && this.isOffense) {
                    if (shadow != null)
                        NGUITools.SetActive(this.shadow, false);
                }
                else {
                    if (shadow != null)
                        NGUITools.SetActive(this.shadow, true);
                }
            }
            else {
                if (shadow != null)
                    NGUITools.SetActive(this.shadow, true);
            }

            if (aiPath != null) {
                aiPath.init(null, onMove, onArrive);
                aiPath.speed = this.speed;
                // A ground unit stops pathing once within attack range, or within 0.5 when its
                // range is zero or less.
                aiPath.endReachedDistance = attackRange <= 0 ? 0.5f : attackRange;
                aiPath.offsetPos = offset;
            }
            mbody.localPosition = Vector3.zero;
        }
        else {
            if (aiPath != null) {
                aiPath.enabled = false;
            }
            // Flying units keep their root on the ground and raise only the body mesh by 6 units.
            mbody.localPosition = Vector3.up * 6f;
        }

        // Battle modes face the headquarters and search at once; normal and visit modes wander or
        // hold still; arena mode only sets facing by side.
        if (GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback) {
            this.state = State.idle;
            this.lookAtHeadBuilding();
            this.doSearchTarget();
        }
        else if (GlVar.gameMode == GameMode.normal || GlVar.gameMode == GameMode.visit) {
            this.state = State.idle;
            if (isWander) {
                doWander();
                // A wandering ship schedules its return to the arsenal 30 to 60 seconds later.
                int t = NumEx.NextInt(30, 60);
                if (isShip) {
                    Invoke("gotoArsenal", t);
                }
            }
            else {
                // Non-wandering units stop every pending or running movement so they stay where
                // they were placed.
                CancelInvoke("wanderFly");
                if (reposition != null) {
                    this.reposition.stop();
                }
                if (aiPath != null) {
                    aiPath.stopWander();
                    aiPath.stopPathFinding();
                }
            }
        }
        else if (GlVar.gameMode == GameMode.arena) {
            if (this.isOffense) {
                this.transform.localEulerAngles = new Vector3(0f, -90f, 0f);
            }
            else {
                this.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
            }
        }
        else {
            this.state = State.idle;
        }
        // The shadow material marks the side; this line requires a shadow object even though
        // earlier steps check it for null.
        if (isOffense) {
            this.shadow.renderer.material = Cfg.self.s_BlackShadow;
        }
        else {
            this.shadow.renderer.material = Cfg.self.s_RedShadow;
        }
        // Units created while a battle is paused start paused, so they don't move ahead of the
        // others.
        if (GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback) {
            if (FBattle.self.isPause) {
                this.pause();
            }
            else {
                this.regain();
            }
        }
        else {
            this.regain();
        }

        // Sailors are made and hidden here and only released later by sailorLanding.
        if (canLandSailor)
            initSailor();
    }

    private void lookAtHeadBuilding() {
        if (SIsland.self.headquarters != null) {
            Vector3 dir = SIsland.self.headquarters.transform.position - this.transform.position;
            Utl.RotateTowards(this.transform, dir);
        }
    }

    /// <summary>
    /// Flying units roam between random island points; heroes wander on ground terrain and all
    /// others on deep sea.
    /// </summary>
    public virtual void doWander() {
        if (attr.IsFlying) {
            this.doWanderFly();
        }
        else {
            if (isHero) {
                aiPath.wander(SGrid4Terrain.TerrainType.ground);
            }
            else {
                aiPath.wander(SGrid4Terrain.TerrainType.deepSea);
            }
        }
    }

    /// <summary>
    /// Arrival callback for doWanderFly; picks the next destination after a random 1 to 4 second
    /// pause, which keeps wandering looping.
    /// </summary>
    private void wanderFly(object obj = null) {
        Invoke("doWanderFly", NumEx.NextInt(1, 4));
    }

    /// <summary>
    /// Flies to a random island destination and, once within 1, calls wanderFly, which schedules
    /// this again.
    /// </summary>
    public void doWanderFly() {
        Vector3 pos = SIsland.self.ChooseRandomDestination();
        if (!isPause) {
            reposition.enabled = true;
        }
        if (aiPath != null) {
            aiPath.stopPathFinding();
        }

        reposition.repositionNow(pos, 1, null, wanderFly, offset, MyReposition.RepsositionType.move);
    }

    /// <summary>
    /// Per-step movement callback. In attack state it drops a dead target and searches again, stops
    /// early when the target is in range, and otherwise re-checks for a nearer unit that may
    /// already be in range.
    /// </summary>
    public virtual void onMove(object obj) {
        if (isDead) {
            aiPath.stopPathFinding();
            reposition.stop();
            return;
        }
        if (!attr.IsFlying) {
            setTail(0.3f);
        }
        if (this.state == State.attack) {
            if (this.target == null || target.isDead) {
                aiPath.stopPathFinding();
                reposition.stop();
                doSearchTarget();
                return;
            }

            if (attr != null) {
                if (inAttackRange(target)) {
                    onArrive(null);
                }
                else {
                    // When the deadline in currRefreshTargetTime has passed, it is pushed half a
                    // second ahead and the nearest unit re-queried, so the lookup doesn't run on
                    // every move step.
                    if (currRefreshTargetTime - DateEx.nowMS() < 0) {
                        currRefreshTargetTime = (DateTime.Now.AddSeconds(0.5f).ToFileTime() / 10000);
                        if (this.gid == 1008) {
                            m_currNearestUnit = FPublic.getNearestUnit(this, SGrid4Terrain.TerrainType.ground);
                        }
                        else if (this.gid == 1023) {
                            m_currNearestUnit = FPublic.getNearestRepairUnit(this);
                        }
                        else {
                            m_currNearestUnit = FPublic.getNearestUnit(this, SGrid4Terrain.TerrainType.none);
                        }
                    }
                    // If a unit met on the way is already in range, it replaces the target
                    // directly, skipping setTarget so no new movement starts, and the attack
                    // begins.
                    if (inAttackRange(m_currNearestUnit)) {
                        m_NearestUnit = m_currNearestUnit;
                        if (this.m_target != null && !this.m_target.isDead) {
                            this.m_target.onRelaseTarget(this);
                        }
                        this.m_target = m_NearestUnit;
                        onArrive(null);
                    }
                }
            }
        }
    }
    public bool isArriveTarget = false;

    /// <summary>
    /// Stops both movers, marks arrival, and fires only in attack state; _doAttack checks
    /// isArriveTarget before each shot.
    /// </summary>
    public virtual void onArrive(object obj) {
        if (!aiPath.TargetReached) {
            aiPath.stopPathFinding();
            aiPath.TargetReached = true;
        }
        if (reposition != null) {
            reposition.stop();
        }
        isArriveTarget = true;
        if (this.state == State.attack) {
            this.doAttack();
        }
        setTail(0);
    }

    public void setTail(float speed = 0) {
    }

    public float randomX = 0;
    public float randomY = 0;

    public GameObject shadow;

    [HideInInspector]
    public Vector3 offset = Vector3.zero;
    private long currRefreshTargetTime;
    private bool isWander = true;

    public LayerMask raycastMask = 8192;
    [HideInInspector]
    public RaycastHit hitInfor;
    [HideInInspector]
    public Vector3 rayDir = Vector3.zero;
    public ArrayList unitsInScan = new ArrayList();

    /// <summary>
    /// Entry point for finding a target. It does nothing in normal mode, while dead, while already
    /// searching or landing sailors, or while a live non-wall target is held, so a wall target can
    /// still be swapped for a better one.
    /// </summary>
    public override void doSearchTarget() {
        if (GlVar.gameMode == GameMode.normal) {
            return;
        }
        if (isDead || (target != null && !target.isDead && !target.isWall) || state == State.pathFinding || isdoLandingSailor) {
            return;
        }

        isArriveTarget = false;
        // Any attack loop still running is stopped so it can't fire at the old target during the
        // search.
        StopCoroutine("_doAttack");
        oldPos = transform.position;
        _doSearchTarget();
        // Clears the shared rescan flag three seconds later.
        Invoke("resetScanFlag", 3);
    }
    private Vector3 oldPos = Vector3.zero;
    /// <summary>
    /// Static, so all ships share it: at most one graph rescan is started until resetScanFlag
    /// clears it.
    /// </summary>
    public static bool isAstarScan = false;
    /// <summary>
    /// Runs two seconds after a search starts. If the unit is still in pathFinding state and has
    /// moved less than 0.2 since the search, it rescans the A* graph and searches again.
    /// </summary>
    private void checkAStarState() {
        if (isAstarScan) {
            return;
        }
        isAstarScan = true;
        if (this.state == State.pathFinding) {
            if ((transform.position - oldPos).magnitude < 0.2f) {
                AstarPath.active.Scan();
                this.doSearchTarget();
                Debug.LogError("AstarPath.active.Scan AstarPath.active.Scan");
            }
        }
        Invoke("resetScanFlag", 3);
    }
    private void resetScanFlag() {
        isAstarScan = false;
    }
    public virtual void onBeginSearchTarget() {
        
    }
    public virtual void onEndSearchTarget() { 
        
    }
    /// <summary>
    /// Resets search state, gathers candidates within SCANRange, takes the first one or else the
    /// nearest unit overall, then hands over to pathFinding. Heroes skip the stuck-movement check.
    /// </summary>
    public virtual void _doSearchTarget() {
        CancelInvoke("checkAStarState");
        if (!isHero) {
            Invoke("checkAStarState", 2f);
        }
        StopCoroutine("_doAttack");
        this.tempTarget = null;
        this.mPathLen = 0;
        this.indexScan = 0;
        state = State.pathFinding;
        unitsInScan.Clear();
        onBeginSearchTarget();
        if (gid == 1008) {
            unitsInScan = FPublic.getUnitsInScan(this, SCANRange, SGrid4Terrain.TerrainType.ground);
        }
        else if (gid == 1023) {
            // For gid 1023 no scan list is built, so the nearest repair unit below is always used.
            unitsInScan = null;
        }
        else {
            unitsInScan = FPublic.getUnitsInScan(this, SCANRange, SGrid4Terrain.TerrainType.none);
        }
        if (this.unitsInScan == null || unitsInScan.Count == 0) {
            if (gid == 1008) {
                m_NearestUnit = FPublic.getNearestUnit(this, SGrid4Terrain.TerrainType.ground);
            }
            else if (gid == 1023) {
                m_NearestUnit = FPublic.getNearestRepairUnit(this);
            }
            else {
                m_NearestUnit = FPublic.getNearestUnit(this, SGrid4Terrain.TerrainType.none);
            }
            this.m_currNearestUnit = m_NearestUnit;

        }
        else {
            // The first entry in the scan list is taken as the target; its order comes from
            // FPublic.getUnitsInScan.
            m_NearestUnit = (SUnit)unitsInScan[0];
            this.m_currNearestUnit = m_NearestUnit;
        }
        pathFinding();
    }

    /// <summary>
    /// Attacks at once if the chosen unit is in range; else flying units head straight for it and
    /// ground units go through getNearstPath. With no candidate the unit goes idle and leaves the
    /// battle.
    /// </summary>
    public void pathFinding() {
        if (m_NearestUnit != null) {
            if (inAttackRange(m_NearestUnit)) {
                state = State.attack;
                if (this.m_target != null && !this.m_target.isDead) {
                    this.m_target.onRelaseTarget(this);
                }
                // Stores m_currNearestUnit, which _doSearchTarget set equal to m_NearestUnit just
                // before this call.
                this.m_target = m_currNearestUnit;
                onArrive(null);
            }
            else {
                if (attr.IsFlying) {
                    state = State.attack;
                    this.target = m_NearestUnit;
                }
                else {
                    getNearstPath();
                }
            }
        }
        else {
            state = State.idle;
            target = null;
            aiPath.stopPathFinding();
            if (reposition != null) {
                this.reposition.stop();
            }
            // Leaving is deferred by 0.1 seconds instead of happening inside the search call.
            Invoke("quitBattle", 0.1f);
        }
    }

    public bool inAttackRange(SUnit iTarget) {
        return inAttackRange(iTarget, this.attackRange2(iTarget));
    }

    /// <summary>
    /// Distance is measured on the x–z plane only, so height doesn't count; a flying unit counts as
    /// in range directly above its target.
    /// </summary>
    public bool inAttackRange(SUnit iTarget, float dis) {
        if (iTarget == null) {
            return false;
        }
        Vector2 pos = new Vector2(this.transform.position.x, this.transform.position.z);
        Vector2 tpos = new Vector2(iTarget.transform.position.x, iTarget.transform.position.z);
        return (Vector2.Distance(pos, tpos) <= dis);
    }

    /// <summary>
    /// Same planar test, measured from a given transform instead of this unit.
    /// </summary>
    public bool inAttackRange(Transform attacker, SUnit iTarget) {
        if (iTarget == null) {
            return false;
        }
        Vector2 pos = new Vector2(attacker.position.x, attacker.position.z);
        Vector2 tpos = new Vector2(iTarget.transform.position.x, iTarget.transform.position.z);
        return (Vector2.Distance(pos, tpos) <= this.attackRange2(iTarget));
    }

    public bool inScan(SUnit unit) {
        if (unit == null) {
            return false;
        }
        Vector2 pos = new Vector2(transform.position.x, transform.position.z);
        Vector2 tpos = new Vector2(unit.transform.position.x, unit.transform.position.z);
        return (Vector2.Distance(pos, tpos) <= SCANRange);
    }

    /// <summary>
    /// Sums planar segment lengths starting from the unit's own position; e.g. a unit at (0,0) with
    /// points (3,4) and (3,10) gives 5 + 6 = 11.
    /// </summary>
    public float pathLen(List<Vector3> points) {
        float len = 0;
        Vector2 lastPoint = new Vector2(transform.position.x, transform.position.z);
        for (int i = 0; i < points.Count; i++) {
            Vector2 tPoint = new Vector2(points[i].x, points[i].z);
            len += Vector2.Distance(lastPoint, tPoint);
            lastPoint = tPoint;
        }
        return len;


    }

    /// <summary>
    /// Casts a ray toward the chosen unit, shortened by half its size; e.g. 10 units away from a
    /// size-4 building the ray covers 8. If an obstacle is hit, the path planner decides via
    /// canReachTarget or cannotReachTarget; if not, the unit moves straight in.
    /// </summary>
    private void getNearstPath() {
        Vector3 dir = m_NearestUnit.transform.position - this.transform.position;
        int size = 1;
        if (m_NearestUnit.isBuilding) {
            size = ((SBuilding)m_NearestUnit).size;
        }
        float dis = Vector3.Distance(m_NearestUnit.transform.position, this.transform.position) - size / 2.0f;
        if (Physics.Raycast(this.transform.position, dir, out hitInfor, dis, Cfg.self.s_ObstructLayer)) {
            // Movement is held until the reachability check answers.
            aiPath.canMove = false;
            aiPath.canReach(m_NearestUnit.transform.position, this.attackRange, canReachTarget, cannotReachTarget);
        }
        else {
            state = State.attack;
            // The target is set without AI movement because the repositionNow call below does the
            // moving.
            this.setTarget(m_NearestUnit, false);
            if (aiPath != null) {
                aiPath.stopPathFinding();
            }

            Vector3 tp = getAttackPoint(m_NearestUnit);
            reposition.repositionNow(tp, this.attackRange, onMove, onArrive, offset, MyReposition.RepsositionType.move);
        }
    }

    /// <summary>
    /// Ships are aimed at directly, as are units that are not SUnitScene; buildings and other scene
    /// units use their attack point nearest to this unit.
    /// </summary>
    public Vector3 getAttackPoint(SUnit u) {
        if (u.isShip) {
            return u.transform.position;
        }
        SUnitScene s = u as SUnitScene;
        if (s == null) {
            return u.transform.position;
        }
        return FPublic.getNearstPoint(this, s.attackPoints);
    }

    /// <summary>
    /// Path-search callback that defers to the parameterless overload through Invoke, so the
    /// handling runs from Unity's Invoke rather than inside the path callback.
    /// </summary>
    public virtual void canReachTarget(Pathfinding.Path p) {
        Invoke("canReachTarget", 0);
    }
    private int pathFindingAllTimes = 0;
    /// <summary>
    /// Repeats the obstacle ray toward the nearest unit; if it hits a wall that wall becomes the
    /// target, otherwise a fresh search starts.
    /// </summary>
    public void searchWall() {
        Vector3 dir = m_NearestUnit.transform.position - this.transform.position;
        int size = 1;
        if (m_NearestUnit.isBuilding) {
            size = ((SBuilding)m_NearestUnit).size;
        }
        float dis = Vector3.Distance(m_NearestUnit.transform.position, this.transform.position) - size / 2.0f;
        if (Physics.Raycast(this.transform.position, dir, out hitInfor, dis, Cfg.self.s_ObstructLayer)) {
            SWall w = hitInfor.transform.GetComponent<SWall>();
            if (w != null) {
                state = State.attack;
                target = w;
            }
            else {
                doSearchTarget();
            }
        }
        else {
            doSearchTarget();
        }
    }

    /// <summary>
    /// Reachable case: if the candidate still lives, the unit targets it and lets the path follower
    /// move; if not, it searches again.
    /// </summary>
    private void canReachTarget() {
        if (m_NearestUnit != null && !m_NearestUnit.isDead) {
            if (reposition != null) {
                reposition.stop();
            }
            state = State.attack;
            setTarget(m_NearestUnit, false);
            aiPath.canMove = true;
        }
        else {
            target = null;
            this._doSearchTarget();
        }
    }

    /// <summary>
    /// Same deferral pattern as canReachTarget.
    /// </summary>
    private void cannotReachTarget(Pathfinding.Path p) {
        Invoke("cannotReachTarget", 0);
    }

    /// <summary>
    /// Unreachable case: takes the end of the computed path, or the current position if there is
    /// none, and attacks the nearest wall to it so the way can be cleared; with no wall it attacks
    /// the candidate anyway.
    /// </summary>
    private void cannotReachTarget() {
        indexScan++;
        Vector3 tgotoPoint = transform.position;
        if (aiPath.path != null && aiPath.path.vectorPath != null && aiPath.path.vectorPath.Count > 0) {
            tgotoPoint = aiPath.path.vectorPath[aiPath.path.vectorPath.Count - 1];
        }
        if (m_NearestUnit != null && !m_NearestUnit.isDead) {
            SUnit wall = FPublic.getNearestWall(tgotoPoint, m_NearestUnit.gameObject);
            if (wall != null) {
                state = State.attack;
                target = wall;
            }
            else {
                if (!m_NearestUnit.isDead) {
                    state = State.attack;
                    target = m_NearestUnit;
                }
                else {
                    target = null;
                    this._doSearchTarget();
                }
            }
        }
        else {
            this._doSearchTarget();
        }
    }

    /// <summary>
    /// Called when no target is found. Defenders go idle and search again after one second;
    /// attackers, while the defending side still lives, show a message, are marked dead and are
    /// removed from the battle.
    /// </summary>
    public void quitBattle() {
        if (isDefense) {
            state = State.idle;
            target = null;
            Invoke("doSearchTarget", 1);
            return;
        }
        // When the defense is gone, the attacker stays as it is.
        if (!FBattle.self.defense.isLived()) {
            return;
        }
        if (!GlVar.newGuidMode && this.gid != 1016) {
            string msg = Utl.getLocString("CannotFindTarget");
            msg = msg.Replace("@Name@", Utl.getLocString(this.attr.NameKey));
            NAlertTxt.add(msg, Color.red);
        }
        // Setting isDead makes the guards in onMove, doSearchTarget and onHurt ignore this unit
        // from now on.
        isDead = true;

        aiPath.stopPathFinding();
        if (reposition != null) {
            this.reposition.stop();
        }
        state = State.idle;
        if (target != null) {
            target.onRelaseTarget(this);
        }
        target = null;
        hiddenLifeBar();
        setTail(0);
        // Drops every pending Invoke on this unit, including search and wander timers.
        CancelInvoke();
        SEffect.play("EffectDeploy", this.transform.position);
        FBattle.self.someOneDead(this);
        NGUITools.SetActive(this.gameObject, false);
        
    }
    private void notifyQuitBattle() {
    }
    public override void onBeTarget(SUnit unit) {

    }

    /// <summary>
    /// Restarting, not stacking: any running attack loop is stopped before a new one starts.
    /// </summary>
    public override void doAttack() {
        StopCoroutine("_doAttack");
        this.StartCoroutine("_doAttack");
    }

    /// <summary>
    /// One attack cycle. It gives up and searches again if the target is gone, the state changed,
    /// arrival wasn't reached, or the target is more than attackRange + 2 away. Otherwise it waits
    /// out the cooldown or fires, then starts itself again.
    /// </summary>
    public IEnumerator _doAttack() {
        if ((isDead) || GlVar.gameMode == GameMode.normal) {
            yield return null;
        }
        else if (target == null || target.isDead || state != State.attack || !isArriveTarget || !inAttackRange(target, attackRange + 2)) {
            target = null;
            doSearchTarget();
            yield return null;

        }
        else {
            // nextAttackTime is in milliseconds, so the remaining time is turned into seconds
            // before waiting.
            if (nextAttackTime - Utl.nowMS() > 0) {
                yield return new WaitForSeconds((nextAttackTime - Utl.nowMS()) / 1000.0f);
                StartCoroutine("_doAttack");
            }
            else {
                if (attr != null) {

                    // Ticks divided by 10000 gives milliseconds, matching the Utl.nowMS comparison
                    // above.
                    nextAttackTime = Utl.now().AddSeconds(AttackSpeed()).Ticks / 10000;
                    // Damage is not applied here; the cannon calls finishAttack when the shot
                    // lands.
                    cannon.fire(transform, target.transform, bulletData, finishAttack, true);
                    Utl.playSound(attr.AttackEffect, 0.5f, 3);
                    yield return new WaitForSeconds(AttackSpeed());
                    StartCoroutine("_doAttack");
                }
                else {
                    yield return null;
                    state = State.idle;
                    target = null;
                    doSearchTarget();
                }
            }
        }
    }

    int addAttackSpeed = 0;
    /// <summary>
    /// AttackSpeedMS over 1000 gives the delay between shots in seconds.
    /// </summary>
    public virtual float AttackSpeed() {
        return attr.AttackSpeedMS / 1000f * (1 - addAttackSpeed);
    }

    /// <summary>
    /// Base damage plus the Violent percent bonus, plus an alliance bonus rounded up, with separate
    /// factors for attackers and defenders. E.g. Damage 100, addAttackDamage 50 and factor 0.1 give
    /// (int)150 + 10 = 160.
    /// </summary>
    public virtual int Damage() {
        if (isOffense) {
            int allianceDadd = Mathf.CeilToInt(attr.Damage * GlVar.allianceAttakcAdd);
            return (int)(attr.Damage * (1 + addAttackDamage / 100f)) + allianceDadd;
        }
        else {
            int allianceDadd = Mathf.CeilToInt(attr.Damage * GlVar.allianceAttackAddTarget);
            return (int)(attr.Damage * (1 + addAttackDamage / 100f)) + allianceDadd;
        }
    }

    /// <summary>
    /// obj carries the instance id of the transform that was fired at; a shot landing after the
    /// target changed is ignored.
    /// </summary>
    public void finishAttack(object obj) {
        if (isDead || target == null || target.isDead || (int)obj != target.transform.GetInstanceID()) {
            return;
        }
        if (target != null && !target.isDead) {
            _doTargetHurt();
        }
        else {
            doSearchTarget();
        }
    }
    /// <summary>
    /// Splash damage recomputes damage for each unit in radius and scales it for the preferred
    /// target type; single-target damage scales only the target.
    /// </summary>
    public virtual void _doTargetHurt() {
        int dm = Damage();
        if (damageRadius > 0) {
            ArrayList us = FPublic.getUnitsInRadius(this, target, damageRadius, true);
            foreach (SUnit u in us) {
                dm = Damage();
                if (u.type == attr.PreferedTargetType) {
                    dm *= attr.PreferedTargetDamageMod;
                }
                u.onHurt(dm);
                u.onRelaseTarget(this);
            }
        }
        else {
            if (target.type == attr.PreferedTargetType) {
                dm *= attr.PreferedTargetDamageMod;
            }
            else {
                dm = Damage();
            }
            target.onHurt(dm);
        }


    }

    public virtual int Hitpoints() {
        return attr.Hitpoints;
    }

    /// <summary>
    /// Negative hurt heals, but health is capped at Hitpoints; reaching zero or below calls onDead.
    /// </summary>
    public override void onHurt(int hurt) {
        if (isDead || attr == null) {
            return;
        }
        currHP -= hurt;
        currHP = (currHP > Hitpoints()) ? Hitpoints() : currHP;
        if (GlVar.gameMode != GameMode.arena) {
            // Outside arena mode, the life bar is updated only if it exists.
            if (lifeBar != null)
                lifeBar.show(currHP / (float)Hitpoints(), null);
        }
        if (currHP <= 0) {
            onDead();
        }
    }

    public long nextAttackTime = 0;

    private int iSound = 0;
    /// <summary>
    /// Guards against dying twice when several hits land together.
    /// </summary>
    public override void onDead() {
        if (isDead) {
            return;
        }
        doDead();
    }

    /// <summary>
    /// Stops movement, releases the target, hides the life bar, then plays the death handling in
    /// IamDead.
    /// </summary>
    public void doDead() {
        isDead = true;
        aiPath.stopPathFinding();
        if (reposition != null) {
            this.reposition.stop();
        }
        state = State.idle;
        if (target != null) {
            target.onRelaseTarget(this);
        }
        target = null;
        hiddenLifeBar();
        this.IamDead();
    }

    /// <summary>
    /// Most units play an explosion and a four-step sound sequence before being removed;
    /// self-exploding units and config type 1001 are removed at once.
    /// </summary>
    public virtual void IamDead() {
        setTail(0);
        if (!attr.SelfExplode && attr.Type != 1001) {
            SEffect.play("BombShip", mbody.transform.position);
            playDeadSund();
        }
        else {
            CancelInvoke();
            NGUITools.SetActive(this.gameObject, false);
            FBattle.self.someOneDead(this);
        }
    }

    /// <summary>
    /// Each call plays one sound and schedules the next 0.2 seconds later; the fourth hides the
    /// unit and reports the death. clean sets iSound back to zero for reuse.
    /// </summary>
    private void playDeadSund() {
        switch (iSound) {
            case 0: {
                    Utl.playSound("aif/heavy_die_01");
                    iSound++;
                    Invoke("playDeadSund", 0.2f);
                    break;
                }
            case 1: {
                    Utl.playSound("aif/heavy_die_03");
                    iSound++;
                    Invoke("playDeadSund", 0.2f);
                    break;
                }
            case 2: {
                    Utl.playSound("aif/heavy_die_04");
                    iSound++;
                    Invoke("playDeadSund", 0.2f);
                    break;
                }
            case 3: {
                    Utl.playSound("aif/heavy_die_02");
                    iSound++;
                    CancelInvoke();
                    NGUITools.SetActive(this.gameObject, false);
                    FBattle.self.someOneDead(this);
                    break;
                }
        }
    }

    private void finishDeath(ActiveAnimation aa) {
        if (isDead) {
            NGUITools.SetActive(this.gameObject, false);
        }
    }

    int addMoveSpeed = 0;
    int addAttackDamage = 0;
    int stayTime = 0;

    bool isViolent = false;

    /// <summary>
    /// Resets buffs, flags, movement and timers before and after base.clean, and returns any
    /// sailors still aboard to the pool under the building root.
    /// </summary>
    public override void clean() {
        isWander = true;
        isdoLandingSailor = false;
        addMoveSpeed = 0;
        addAttackSpeed = 0;
        addAttackDamage = 0;
        isArriveTarget = false;
        base.clean();
        target = null;
        aiPath.stopPathFinding();
        aiPath.stopWander();
        if (reposition != null) {
            this.reposition.stop();
        }
        iSound = 0;
        nextAttackTime = 0;
        for (int i = 0; i < sailorList.Count; i++) {
            SShip s = sailorList[i] as SShip;
            s.clean();
            WarUnitPool.returnShip(s);
            s.transform.parent = Cfg.self.s_buildingRoot;
            NGUITools.SetActive(s.gameObject, false);
        }
        sailorList.Clear();
        isFinishLandingSailor = false;
        isViolent = false;
        hideStateBar();
    }
    /// <summary>
    /// Each release restarts a three-second timer, so the life bar hides three seconds after the
    /// last release.
    /// </summary>
    public override void onRelaseTarget(SUnit unit) {
        CancelInvoke("hiddenLifeBar");
        Invoke("hiddenLifeBar", 3);
    }

    /// <summary>
    /// Freezes both movers before the base pause; regain reverses it.
    /// </summary>
    public override void pause() {
        if (aiPath != null) {
            aiPath.pause();
        }
        if (reposition != null) {
            reposition.enabled = false;
        }
        base.pause();
    }

    public override void regain(bool doSearch = false) {
        if (aiPath != null) {
            aiPath.regain();
        }
        if (reposition != null) {
            reposition.enabled = true;
        }
        base.regain(doSearch);
    }

    /// <summary>
    /// Applies a timed buff only when none is active; a second call during the buff is ignored. The
    /// new speed is pushed to whichever mover the unit uses, and stayTime is in milliseconds, so
    /// 5000 lasts 5 seconds.
    /// </summary>
    public void Violent(int addMoveSpeed, int addAttackSpeed, int addAttackDamage, int stayTime) {
        if (isViolent) {
            return;
        }
        isViolent = true;
        this.addMoveSpeed = addMoveSpeed;
        this.addAttackDamage = addAttackDamage;
        if (attr.IsFlying) {
            if (reposition != null) {
                reposition.speed = this.speed;
            }
        }
        else {
            aiPath.speed = this.speed;
        }

        if (this is SSailor) {
            ((SSailor)this).role.setSpeedAdd(this.addMoveSpeed);
        }
        setMatViolent();
        CancelInvoke("finishViolent");
        Invoke("finishViolent", stayTime / 1000.0f);
    }

    /// <summary>
    /// Clears all bonuses and pushes the base speed back to the mover and, for sailors, to their
    /// role.
    /// </summary>
    private void finishViolent() {
        isViolent = false;
        addMoveSpeed = 0;
        addAttackSpeed = 0;
        addAttackDamage = 0;
        if (attr.IsFlying) {
            if (reposition != null) {
                reposition.speed = this.speed;
            }
        }
        else {
            aiPath.speed = this.speed;
        }

        if (this is SSailor) {
            ((SSailor)this).role.setSpeedAdd(0);
        }
        setMatToon();
    }

    private ArrayList sailorList = new ArrayList();

    /// <summary>
    /// Borrows SolderNum sailors of gid 1008 from the pool (at least one), parents them to the ship
    /// and keeps them hidden until landing.
    /// </summary>
    public void initSailor() {
        int len = attr.SolderNum <= 0 ? 1 : attr.SolderNum;
        for (int i = 0; i < len; i++) {
            SSailor sailor = WarUnitPool.borrowShip(1008) as SSailor;
            if (sailor != null) {
                sailor.role.setAction(SRoleAction.Action.idel);
                sailor.transform.parent = transform;
                sailor.init(1008, isOffense);
                sailor.transform.localPosition = Vector3.zero;
                sailorList.Add(sailor);
                NGUITools.SetActive(sailor.gameObject, false);
            }
        }
    }

    [HideInInspector]
    public bool isFinishLandingSailor = false;
    public bool canLandSailor = false;
    public bool isdoLandingSailor = false;
    /// <summary>
    /// Releases every carried sailor onto the island with 0.1-second staggered delays (the third
    /// leaves after 0.2 s) and adds them to the offense's waiting list.
    /// </summary>
    public void sailorLanding() {
        if (!canLandSailor) {
            isdoLandingSailor = false;
            return;
        }
        lock (sailorList) {
            for (int i = 0; i < sailorList.Count; i++) {
                SSailor s = sailorList[i] as SSailor;
                s.transform.parent = Cfg.self.s_buildingRoot;
                NGUITools.SetActive(s.gameObject, true);
                s.deShip(OnSailorDeship, i * 0.1f);
                FBattle.self.offense.watingSailor.Add(s);
            }
            this.isFinishLandingSailor = true;
            sailorList.Clear();
            // Units of SShipLand leave the battle after landing; other ships back off to sea.
            if (this is SShipLand) {
                isDead = true;
                Invoke("quitBattle", 0.2f);
            }
            else {
                // Moves 2.5 units further out along the line from the island centre through the
                // ship's position.
                Vector3 tp = transform.position - Cfg.self.s_IslandCenter.transform.position;
                Vector3 tgoto = (transform.position + tp.normalized * 2.5f);
                if (aiPath != null) {
                    aiPath.stopPathFinding();
                }
                reposition.repositionNow(tgoto, 0.5f, null, finishMoveToSea);
            }

        }
    }

    /// <summary>
    /// After moving out, clears the landing flag that was blocking doSearchTarget and starts
    /// searching again.
    /// </summary>
    private void finishMoveToSea(object obj) {
        this.isdoLandingSailor = false;
        state = State.idle;
        m_target = null;
        this.doSearchTarget();
    }

    private void OnSailorDeship(object obj) {
    }

    private SBuildingState stateBar = null;
    /// <summary>
    /// Creates the bar on first use under the HUD anchor; its collider is enabled only when a click
    /// callback is given.
    /// </summary>
    public void showStateBar(string msg, Color color, DelegateWithParam onClickCB) {
        if (stateBar == null) {
            stateBar = SBuildingState.instance(HUDtextAnchor.transform, Vector3.zero);
        }
        if (onClickCB == null) {
            stateBar.boxCollider.enabled = false;
        }
        else {
            stateBar.boxCollider.enabled = true;
        }
        stateBar.show(msg, color, onClickCB);
    }

    /// <summary>
    /// Hides the bar and drops the reference, so the next showStateBar call makes a new one.
    /// </summary>
    public void hideStateBar() {
        if (stateBar != null) {
            stateBar.hide();
            stateBar = null;
        }
    }
}
