/*
 * Runs a dock building that trains ships from the queue in featureData.creatingShips and shows the
 * trained ships as one docked model per unit type under portRoot. creatingShip is a one-second
 * tick that reschedules itself. It turns the time elapsed since startCooldownTime into finished
 * units, limited by the housing cap attr.Space, and reports them to the server. creatingShipImm
 * finishes queued units at once for crystal. Finished units go through createShip into
 * needCreateShips, and doCreateShip drains that queue every two seconds into refreshShip.
 * refreshShip adds to a type's docked model or creates it. clean returns every docked model to the
 * pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class SBuildingArsenal : SBuildingDockyard
{
    /// <summary>
    /// Its children are the stop points for docked models; getFreeStopPoint addresses them by child
    /// index.
    /// </summary>
    public UnityEngine.Transform portRoot;
    /// <summary>
    /// Maps a unit gid to the single docked SShip that shows that type; refreshShip adds to that
    /// model's count instead of spawning a second model.
    /// </summary>
    Hashtable shipStop = new Hashtable();
    /// <summary>
    /// Maps a portRoot child index to itself once a docked model has taken that stop point; it is
    /// cleared only in clean.
    /// </summary>
    Hashtable shipStopState = new Hashtable();
    /// <summary>
    /// Totals, by gid, the units finished in one creatingShip tick so the server gets one record
    /// per type; it is cleared at the start and end of each tick.
    /// </summary>
    Hashtable finishedMap = new Hashtable();

    bool needSave = false;
    /// <summary>
    /// Seconds of build time not yet spent in the current tick; after the loop it holds the
    /// progress on the front unit, which the life bar uses.
    /// </summary>
    int costTime = 0;

    [UnityEngine.HideInInspector]
    public int allCostTime;
    public SBuildingArsenal()
    {
    }
    #region init
    public override void init(int type, int gid, int lev, bool isOffense)
    {
        // CancelInvoke runs before base.init, so the wander timer the base schedules survives,
        // while any earlier tick of this building is dropped.
        CancelInvoke();
        base.init(type, gid, lev, isOffense);
        if (GlVar.gameMode == GameMode.normal || GlVar.gameMode == GameMode.visit)
        {
            initShips();
        }

        if (GlVar.gameMode == GameMode.normal || GlVar.gameMode == GameMode.visit)
        {
            // The training tick starts two seconds after init unless the building is in the army
            // or cave-jam state.
            if (data.state != (int)STATE.stateArmy && data.state != (int)STATE.stateCaveJam)
                Invoke("creatingShip", 2f);
        }
        setAttackTargetFlag();
    }

    /// <summary>
    /// Entries with zero or negative counts get no docked model.
    /// </summary>
    public void initShips()
    {
        int n = ships.Count;
        DBIslandUnit info = null;
        for (int i = 0; i < n; i++)
        {
            info = (DBIslandUnit)ships[i];
            if (info.num <= 0)
                continue;
            refreshShip(info.gid, info.bid, info.num);
        }
    }

    #region ship's static MGR.

    /// <summary>
    /// The first call for a gid borrows a model, places it on a free stop point and stores it in
    /// shipStop. Later calls only add num to that model's count, so one model stands for all housed
    /// units of its type.
    /// </summary>
    public void refreshShip(int gid, int bid, int num)
    {
        object obj = shipStop[gid];
        SShip ship = null;
        UnityEngine.Transform tran = null;
        if (obj == null)
        {
            tran = getFreeStopPoint();
            ship = instanceShip(gid, 1, bid, num);
            ship.CancelInvoke();
            ship.transform.parent = portRoot;
            UnityEngine.Vector3 h = UnityEngine.Vector3.zero;
            // Flying units have their body raised 0.75 above the stop point; other units sit at
            // its height.
            if (ship.attr.IsFlying)
            {
                h.y = 0.75f;
            }
            else
            {
                h.y = 0;
            }
            ship.transform.localPosition = tran.localPosition;
            ship.mbody.localPosition = h;
            ship.transform.localScale = UnityEngine.Vector3.one;
            ship.transform.localEulerAngles = tran.localEulerAngles;
            shipStop[gid] = ship;
        }
        else
        {
            ship = (SShip)obj;
            ship.data.num += num;
        }
    }
    /// <summary>
    /// Returns the first portRoot child not yet marked in shipStopState and marks it; once every
    /// child is taken, later types share child 0.
    /// </summary>
    private UnityEngine.Transform getFreeStopPoint()
    {
        int n = portRoot.childCount;
        for (int i = 0; i < n; i++)
        {
            if (shipStopState[i] == null)
            {
                shipStopState[i] = i;
                return portRoot.GetChild(i);
            }
        }
        shipStopState[0] = 0;
        return portRoot.GetChild(0);
    }
    /// <summary>
    /// Gets a model from WarUnitPool and initialises it with a fresh unlocked island record of the
    /// given count; clean later returns it to the pool.
    /// </summary>
    public SShip instanceShip(int gid, int lev, int bid, int num)
    {
        SShip sunit = WarUnitPool.borrowShip(gid, lev);
        sunit.transform.localScale = UnityEngine.Vector3.one;
        DBIslandUnit info = new DBIslandUnit();
        info.type = EntityType.island;
        info.gid = gid;
        info.lev = lev;
        info.bid = bid;
        info.isLock = false;
        info.num = num;
        sunit.gid = gid;
        NGUITools.SetActive(sunit.gameObject, true);
        sunit.init(info, false);
        return sunit;
    }
    #endregion

    /// <summary>
    /// Sets the building's air and ground flags to the OR of those flags over every stored unit
    /// type at its current tech level. It stops early once both are true; with no stored ships both
    /// end false.
    /// </summary>
    void setAttackTargetFlag()
    {
        ArrayList ships1 = new ArrayList();
        ships1.AddRange(ships);
        int n = ships1.Count;
        DBIslandUnit info = null;
        DBWarUnit wb = null;
        bool canAir = false;
        bool canGround = false;
        for (int i = 0; i < n; i++)
        {
            info = ships1[i] as DBIslandUnit;
            wb = DBCFWarUnit.getbyGIDAndLev(info.gid, DBUtl.shipTechLev(info.gid));
            if (wb.AirTargets)
                canAir = true;
            if (wb.GroundTargets)
                canGround = true;
            if (canAir && canGround)
                break;
        }
        attr.AirTargets = canAir;
        attr.GroundTargets = canGround;
    }
    #endregion

    public DBBuildingFeatureArsenal featureData
    {
        // On first read this creates a feature record with an empty queue, so reads through this
        // getter never see a null record.
        get
        {
            if (data.buildingFeatures == null)
            {
                DBBuildingFeatureArsenal t = new DBBuildingFeatureArsenal();
                t.creatingShips = new ArrayList();
                data.buildingFeatures = t;
            }
            return (DBBuildingFeatureArsenal)data.buildingFeatures;
        }
        set
        {
            data.buildingFeatures = value;
        }
    }

    /// <param name="s">second</param>
    public void startCooldown(long s)
    {
        // Stamps finishCooldownTime with the current time and stores the duration, switches to the
        // cooldown state and runs a training tick at once.
        featureData.finishCooldownTime = Utl.nowMS();
        featureData.totalCooldownSec = s;
        DBUtl.refreshIslandInfor(data);


        data.state = (int)STATE.stateCooldown;
        creatingShip();
    }

    #region create ships.

    /// <summary>
    /// Instant training for gems: takes queued ships one at a time until the next one would exceed
    /// attr.Space, then prices the build time that is left of them.
    /// </summary>
    public void creatingShipImm()
    {
        long timeS = 0;
        DBWarUnit warUnit = null;
        ArrayList newShips = new ArrayList();
        // Counting starts from the space that housed ships already use, so only units that still
        // fit are bought.
        int hadSpace = hadShipsSpace();
        bool giveUp = false;
        foreach (DBIslandUnit ship1 in featureData.creatingShips)
        {
            if (giveUp)
                break;
            warUnit = DBCFWarUnit.getbyGIDAndLev(ship1.gid, ship1.lev);
            // Each unit is priced and cloned on its own. Example: Space 20, 14 used, three queued
            // units of size 2 at 30 s each: the totals reach 16, 18 and 20, and all fit because
            // only exceeding 20 stops the loop, so timeS is 90.
            for (int i = 1; i <= ship1.num; i++)
            {
                hadSpace += warUnit.SpaceSize;
                if (hadSpace > attr.Space)
                {
                    giveUp = true;
                    break;
                }
                timeS += warUnit.BuildTimeS;
                DBIslandUnit ship = DBIslandUnit.parse(ship1.ToMap());
                ship.num = 1;
                newShips.Add(ship);
            }
        }
        // Charges only time not yet spent: with timeS 90 and allCostTime 10, gems are priced for
        // 80 seconds. While the event config is active, any nonzero price is replaced by its flat
        // armyBoosting value.
        int gem = DBUtl.timeToGems((int)(timeS - allCostTime));
        if (gem > 0 && MapEx.getBool(GlVar.FAEventCfg, "isActive"))
        {
            gem = MapEx.getInt(GlVar.FAEventCfg, "armyBoosting");
        }
        // With too little crystal the shop opens and nothing is trained or charged.
        if (gem > GlVar.userInfor.crystal)
        {//gem is not enough.
            NPanelShop2.self().init("1");
            NPanelManager.showTopPanel(NPanelShop2.self());
            NAlertTxt.add(Utl.getLocString("CrystalNotEnough"), UnityEngine.Color.red);
            return;
        }
        _creatingShipImm(newShips, gem);
        newShips.Clear();
        newShips = null;
    }
    /// <summary>
    /// Trains each one-unit entry and subtracts it from the first queue entry with the same gid.
    /// Emptied entries are dropped afterwards. Crystal is deducted and the server told only after
    /// the whole list is processed.
    /// </summary>
    void _creatingShipImm(Object obj, int gem)
    {
        ArrayList newShips = (ArrayList)obj;
        ServiceClientBuilder.NProductes n = new ServiceClientBuilder.NProductes();
        n.army_productings = new ArrayList();
        int n1 = newShips.Count;
        lock (featureData.creatingShips)
        {
            for (int i = 0; i < n1; i++)
            {
                DBIslandUnit ship = newShips[i] as DBIslandUnit;
                if (ship == null || ship.num <= 0)
                    continue;
                DBWarUnit wb = DBCFWarUnit.getbyGIDAndLev(ship.gid, ship.lev);
                if (wb == null)
                    continue;

                ship.bid = data.bid;
                createShip(ship, ship.num);

                // Each one-unit entry becomes its own server record, so several units of one type
                // produce several records.
                ServiceClientBuilder.NProducte p = new ServiceClientBuilder.NProducte();
                p.building_id = data.bid;
                p.gid = ship.gid;
                p.num = ship.num;
                n.army_productings.Add(p);


                DBUtl.refreshIslandInfor(ship);

                for (int j = 0; j < featureData.creatingShips.Count; j++)
                {
                    DBIslandUnit ship2 = featureData.creatingShips[j] as DBIslandUnit;
                    if (ship2.gid == ship.gid)
                    {
                        ship2.num -= ship.num;
                        break;
                    }
                }
            }

            // Rebuilding the list after the loop keeps indexes stable while entries are still
            // being matched by gid.
            ArrayList newList = new ArrayList();
            for (int j = 0; j < featureData.creatingShips.Count; j++)
            {
                DBIslandUnit ship2 = featureData.creatingShips[j] as DBIslandUnit;
                if (ship2.num > 0)
                    newList.Add(ship2);
            }

            featureData.creatingShips.Clear();
            featureData.creatingShips.AddRange(newList);
            newList.Clear();
            newList = null;
        }
        DBUtl.refreshIslandInfor(data);
        if (NPanelManager.topPanel.name.Equals("PanelArsenalTotal"))
            NPanelArsenalTotal.self().onFinishCreateShip();

        GlVar.userInfor.crystal -= gem;
        DBUtl.saveUser(GlVar.userInfor);
        Net.fastFinishProductArmy(data.bid, gem, n);
        n.army_productings.Clear();
        n.army_productings = null;
        n = null;

        // Restarts the timer for the next queued unit from now, since the time counted before the
        // purchase was part of the price.
        featureData.startCooldownTime = Utl.nowMS();

    }

    /// <summary>
    /// Sums SpaceSize times count over stored ships at each type's current tech level; types with
    /// no config add nothing.
    /// </summary>
    public int hadShipsSpace()
    {
        int n = ships.Count;
        int hadSpace = 0;
        DBIslandUnit info = null;
        DBWarUnit wb = null;
        for (int i = 0; i < n; i++)
        {
            info = ships[i] as DBIslandUnit;
            wb = DBCFWarUnit.getbyGIDAndLev(info.gid, DBUtl.shipTechLev(info.gid));
            if (wb != null)
                hadSpace += wb.SpaceSize * info.num;
        }
        return hadSpace;
    }

    /// <summary>
    /// Returns false for a broken building. With an empty queue it is true while housing is below
    /// attr.Space; otherwise it is true only if the front unit fits. For example, 18 of 20 used
    /// allows a size-2 unit but not a size-3 unit.
    /// </summary>
    public bool canCreatingShip()
    {

        if (data.state == (int)STATE.stateBroken)
            return false;
        if (featureData.creatingShips.Count == 0)
        {//没有需要建造的船了。
            if (hadShipsSpace() >= attr.Space)
            {//当前船数已达到上限
                return false;
            }
            else
                return true;

        }
        else
        {
            DBIslandUnit first = featureData.creatingShips[0] as DBIslandUnit;
            DBWarUnit wb = DBCFWarUnit.getbyGIDAndLev(first.gid, DBUtl.shipTechLev(first.gid));
            if (wb == null) return false;

            int hadSpace = hadShipsSpace();
            if (hadSpace + wb.SpaceSize > attr.Space)
            {//当前船数已达到上限
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Applies the same fit test on the front unit as canCreatingShip, but returns false on an
    /// empty queue and skips the broken check.
    /// </summary>
    public bool needCreatingShip()
    {
        // 没有需要建造的船了。
        if (featureData.creatingShips.Count == 0)
            return false;

        DBIslandUnit first = featureData.creatingShips[0] as DBIslandUnit;
        DBWarUnit wb = DBCFWarUnit.getbyGIDAndLev(first.gid, DBUtl.shipTechLev(first.gid));
        if (wb == null)
            return false;

        int hadSpace = hadShipsSpace();
        if (hadSpace + wb.SpaceSize > attr.Space)
        {//当前船数已达到上限
            return false;
        }

        return true;
    }
    /// <summary>
    /// Returns how many of n units of gid fit in the remaining housing. Example: 16 used, Space 20,
    /// size 3, n 5: one unit gives 19 and two give 22, so it returns 1; n of 0 returns 0.
    /// </summary>
    int getCanCreateShipNum(int gid, int n)
    {
        int hadSpace = hadShipsSpace();
        DBWarUnit wb = DBCFWarUnit.getbyGIDAndLev(gid, DBUtl.shipTechLev(gid));
        int i = 1;

        for (i = 1; i <= n; i++)
        {
            if (hadSpace + wb.SpaceSize * i > attr.Space)
            {//当前船数已达到上限
                break;
            }
        }
        return i - 1;
    }
    //自动建造船舶
    public void creatingShip()
    {
        // finishedMap is emptied first so totals from an earlier tick are never sent again.
        finishedMap.Clear();
        // Skips when a tick is already pending, so direct calls from startCooldown or
        // onFinishRepair do not start a second one-second chain.
        if (IsInvoking("creatingShip")) return;
        if (featureData == null || featureData.creatingShips == null || featureData.creatingShips.Count <= 0)
        {
            hideFull();
            hiddenLifeBar();
            return;
        }

        // When housing is full the full marker is shown and the tick stops; only another direct
        // call resumes it.
        if (!canCreatingShip())
        {
            hiddenLifeBar();
            showFull();
            CancelInvoke("creatingShip");
            return;
        }

        // 没有需要建造的船了。
        if (!needCreatingShip())
        {
            hiddenLifeBar();
            CancelInvoke("creatingShip");
            return;
        }

        lock (featureData.creatingShips)
        {
            if (featureData == null || featureData.creatingShips == null || featureData.creatingShips.Count <= 0)
            {
                CancelInvoke("creatingShip");
                hiddenLifeBar();
                return;
            }


            needSave = false;
            // The whole seconds elapsed since startCooldownTime are the build time available this
            // tick.
            costTime = (int)((Utl.nowMS() - featureData.startCooldownTime) / 1000);
            allCostTime = costTime;
            // Every pass reads index 0 because nothing is removed until after the loop. So one
            // tick trains only from the front entry, and later passes see its count at zero and
            // skip.
            for (int i = featureData.creatingShips.Count, j = 0; j < i; j++)
            {
                DBIslandUnit ship = featureData.creatingShips[0] as DBIslandUnit;
                if (ship == null || ship.num <= 0)
                    continue;
                DBWarUnit warUnit = DBCFWarUnit.getbyGIDAndLev(ship.gid, ship.lev);
                if (warUnit == null)
                    continue;
                // Example: 75 s elapsed, BuildTimeS 30 and five queued give n of 2, which is then
                // capped by the queued count and the free housing.
                int n = costTime / warUnit.BuildTimeS;
                n = n > ship.num ? ship.num : n;
                n = getCanCreateShipNum(ship.gid, n);
                if (n >= 1)
                {
                    ship.num -= n;
                    DBIslandUnit newShip = new DBIslandUnit();
                    newShip.type = EntityType.island;
                    newShip.gid = ship.gid;
                    newShip.lev = ship.lev;
                    newShip.bid = data.bid;
                    newShip.num = n;

                    createShip(newShip, n);
                    // Advancing startCooldownTime by exactly the time used keeps the leftover: in
                    // the example 60 s is consumed and 15 s carries over to the next tick.
                    costTime -= warUnit.BuildTimeS * n;
                    featureData.startCooldownTime += warUnit.BuildTimeS * n * 1000;
                    DBUtl.refreshIslandInfor(newShip);

                    DBIslandUnit finished = finishedMap[ship.gid] as DBIslandUnit;
                    if (finished == null) finished = new DBIslandUnit();
                    newShip.type = EntityType.island;
                    finished.gid = ship.gid;
                    finished.bid = data.bid;
                    finished.num += n;
                    finishedMap[ship.gid] = finished;
                    needSave = true;

                    if (costTime <= 0)
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
            }
         
            if (needSave)
            {
                ArrayList newList = new ArrayList();
                for (int j = 0; j < featureData.creatingShips.Count; j++)
                {
                    DBIslandUnit ship2 = featureData.creatingShips[j] as DBIslandUnit;
                    if (ship2.num > 0)
                        newList.Add(ship2);
                }
                featureData.creatingShips.Clear();
                featureData.creatingShips.AddRange(newList);
                newList.Clear();
                newList = null;

                if (NPanelManager.topPanel.name.Equals("PanelArsenalTotal") && NPanelArsenalTotal.currPage.arsenal == this)
                    NPanelArsenalTotal.self().onFinishCreateShip();
            }

            if (featureData.creatingShips.Count > 0)
            {
                DBIslandUnit ship = featureData.creatingShips[0] as DBIslandUnit;
                DBWarUnit warUnit = DBCFWarUnit.getbyGIDAndLev(ship.gid, ship.lev);
                if (warUnit != null)
                {
                    // Shows the front unit's remaining time and fill from the leftover costTime:
                    // 15 s spent of 30 gives 15 s left and a fill of 0.5.
                    lifeBar.label.text = DateEx.ToTime((warUnit.BuildTimeS - costTime) * 1000);
                    float per = (float)costTime / (float)warUnit.BuildTimeS;
                    lifeBar.show(1f - per, DBUtl.getShipIcon(warUnit));
                }
            }
            else
            {
                hiddenLifeBar();
            }

            if (needSave)
                DBUtl.refreshIslandInfor(data);
            // Reschedules itself every second while anything is queued.
            if (featureData.creatingShips.Count > 0)
                Invoke("creatingShip", 1f);

            //网络通知

            if (finishedMap.Count > 0)
            {
                // Sends one record per type finished this tick, with the counts summed in
                // finishedMap.
                ServiceClientBuilder.NProductes p1 = new ServiceClientBuilder.NProductes();

                p1.army_productings = new ArrayList();
                foreach (System.Collections.DictionaryEntry e in finishedMap)
                {
                    DBIslandUnit value = e.Value as DBIslandUnit;
                    ServiceClientBuilder.NProducte n = new ServiceClientBuilder.NProducte();
                    n.building_id = value.bid;
                    n.gid = value.gid;
                    n.num = value.num;

                    p1.army_productings.Add(n);

                }
                Net.finishProduceArmy(data.bid, p1);
                p1.army_productings.Clear();
                p1.army_productings = null;
                p1 = null;
            }

            //OK,不用再重置了.  再创个HASH太雷。
            finishedMap.Clear();
        }
    }
    #endregion

    /// <summary>
    /// Clears the cooldown fields and returns the building to the normal state; it does not restart
    /// the training tick.
    /// </summary>
    public void finishCooldown()
    {
        hiddenLifeBar();
        CancelInvoke("cooldown");
        featureData.finishCooldownTime = 0;
        featureData.totalCooldownSec = 0;
        DBUtl.refreshIslandInfor(data);
        data.state = (int)STATE.stateNormal;
    }

    #region create ships
    /// <summary>
    /// Holds finished units waiting to be added to docked models; doCreateShip drains it.
    /// </summary>
    System.Collections.Generic.Queue<DBIslandUnit> needCreateShips = new System.Collections.Generic.Queue<DBIslandUnit>();
    public void createShip(DBIslandUnit data, int num)
    {
        //按造船场的兵站顺序，从左到右依次发兵
        if (num <= 0) return;
        // Records num for the task tracker, then splits num into entries of a units each plus a
        // remainder entry; with a at 1 that is num one-unit entries and no remainder.
        DBPrefsTask.addShip(data.gid, num);
        int a = 1;
        int n = (int)(num / a);
        for (int i = 0; i < n; i++)
        {
            DBIslandUnit info = new DBIslandUnit();
            info.type = EntityType.island;
            info.gid = data.gid;
            info.lev = data.lev;
            info.bid = data.bid;
            info.isLock = false;
            info.num = a;

            needCreateShips.Enqueue(info);
        }
        int remain = num % a;
        if (remain > 0)
        {
            DBIslandUnit info = new DBIslandUnit();
            info.type = EntityType.island;
            info.gid = data.gid;
            info.lev = data.lev;
            info.bid = data.bid;
            info.isLock = false;
            info.num = remain;
            needCreateShips.Enqueue(info);

        }

        doCreateShip();

    }
    bool isCreatingShip = false;

    /// <summary>
    /// Takes one entry per call, adds it to its type's docked model and calls itself again after
    /// two seconds, so units appear one at a time. The sound plays when the last queued entry is
    /// taken, and the chain stops once the queue is empty.
    /// </summary>
    public void doCreateShip()
    {
        if (isCreatingShip)
            return;
        if (needCreateShips.Count <= 0)
        {
            isCreatingShip = false;
            return;
        }

        DBIslandUnit info = needCreateShips.Dequeue();
        if (info == null)
        {
            isCreatingShip = false;
            return;
        }
        refreshShip(info.gid, info.bid, info.num);

        if (needCreateShips.Count < 1)
            Utl.playSound("aif/training_finished_03", 1, 2);
        Invoke("doCreateShip", 2f);
    }
    #endregion

    /// <summary>
    /// Each docked model goes back to WarUnitPool, is moved under the island, reset and hidden.
    /// Both stop maps are then cleared so the next init places models afresh.
    /// </summary>
    public override void clean()
    {
        base.clean();
        needCreateShips.Clear();
        isCreatingShip = false;
        hideFull();
        SShip sunit = null;
        foreach (System.Collections.DictionaryEntry en in shipStop)
        {
            sunit = (SShip)en.Value;
            WarUnitPool.returnShip(sunit);

            sunit.transform.parent = SIsland.self.transform;
            sunit.transform.localScale = UnityEngine.Vector3.one;

            sunit.clean();
            NGUITools.SetActive(sunit.gameObject, false);
        }

        shipStop.Clear();
        shipStopState.Clear();
    }

    /// <summary>
    /// Counts housing used by stored ships plus everything still queued, both at current tech
    /// level, so it can exceed hadShipsSpace.
    /// </summary>
    public int usedTroopHousing
    {
        get
        {
            int n = ships.Count;
            int hadSpace = 0;
            DBIslandUnit info = null;
            DBWarUnit wb = null;
            for (int i = 0; i < n; i++)
            {
                info = ships[i] as DBIslandUnit;
                wb = DBCFWarUnit.getbyGIDAndLev(info.gid, DBUtl.shipTechLev(info.gid));
                if (wb != null)
                    hadSpace += wb.SpaceSize * info.num;
            }

            ArrayList newShips = new ArrayList();
            newShips.AddRange(featureData.creatingShips);
            for (int i = 0; i < newShips.Count; i++)
            {
                info = newShips[i] as DBIslandUnit;
                wb = DBCFWarUnit.getbyGIDAndLev(info.gid, DBUtl.shipTechLev(info.gid));
                hadSpace += wb.SpaceSize * info.num;
            }

            newShips.Clear();
            newShips = null;
            return hadSpace;
        }
    }
    public override bool canUpgrade()
    {
        // Upgrading also requires an empty training queue.
        if (base.canUpgrade() && featureData.creatingShips != null && featureData.creatingShips.Count <= 0)
        {
            return true;
        }
        return false;
    }

    SBuildingState buildingState = null;

    public override void onFinishRepair()
    {
        base.onFinishRepair();
        // Restarts the training tick after repair, since the tick stops while the building is
        // broken.
        creatingShip();
    }
    public override void shipWander()
    {
        base.shipWander();
    }

    public void showFull()
    {
        // Creates the marker once, 1.5 units above the HUD anchor, and reuses it until hideFull
        // drops it.
        if (buildingState == null)
        {
            buildingState = SBuildingState.instance(HUDtextAnchor.transform, UnityEngine.Vector3.up * 1.5f);
        }
        buildingState.show(Utl.getLocString("Promt"), UnityEngine.Color.yellow);
    }
    public void hideFull()
    {
        if (buildingState != null)
        {
            buildingState.hide();
        }
        buildingState = null;
    }
}
