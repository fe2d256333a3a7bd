/*
 * Base for buildings that house ships. Stored ships are looked up in the island data by this
 * building's bid, and in normal or visit mode shipWander sends one of them out through the door
 * every ten seconds as a roaming model. In battle, doSearchTarget polls every two seconds until a
 * unit comes within the trigger radius, then releases a share of each stored type as defenders
 * once. clean stops all timers and rearms that one-time release.
 */
using System.Collections;
using System.Collections.Generic;

public class SBuildingDockyard : SBuilding
{
    public UnityEngine.Transform _door;
    public UnityEngine.Vector3 door
    {
        get
        {
            return _door.position;
        }
    }

    public override void doFinishUpgrade()
    {
        base.doFinishUpgrade();
    }
    #region init


    public override void init(int type, int gid, int lev, bool isOffense)
    {
        base.init(type, gid, lev, isOffense);
        if (GlVar.gameMode == GameMode.normal || GlVar.gameMode == GameMode.visit)
        {
            if (data.state != (int)STATE.stateArmy && data.state != (int)STATE.stateCaveJam)
                Invoke("shipWander", wanderTime / 2);
        }
    }
    #endregion

    const int wanderTime = 10;
    /// <summary>
    /// No ship is added while the island already has more than five roaming ships.
    /// </summary>
    const int maxWanderShip = 5;
    int indexWander = 0;
    /// <summary>
    /// Counts roaming ship models on the island with this gid; shipWander compares it with the
    /// stored count so no type roams more units than it owns.
    /// </summary>
    public int wanderShipCount(int gid)
    {
        int n = 0;
        lock (SIsland.self.ships)
        {
            for (int i = 0; i < SIsland.self.ships.Count; i++)
            {
                SShip info = SIsland.self.ships[i] as SShip;
                if (info.gid == gid)
                {
                    n++;
                }
            }
        }
        return n;
    }

    public ArrayList ships
    {
        get
        {
            return SIsland.self.data.getShipsByBID(data.bid);
        }
    }
    public virtual void shipWander()
    {
        if (GlVar.selectedBuilding == this)
        {
            Invoke("shipWander", wanderTime);
            return;
        }
        if (GlVar.gameMode == GameMode.normal || GlVar.gameMode == GameMode.visit)
        {

            if (IsInvoking("shipWander"))
                return;
            ArrayList Ships = ships;
            if (Ships == null || Ships.Count <= 0 || SIsland.self.ships.Count > maxWanderShip)
            {
                Invoke("shipWander", wanderTime);
                return;
            }

            lock (SIsland.self.data.ships)
            {

                int n = Ships.Count;

                // The index advances before use, so with two or more entries the first pick is
                // entry 1; it wraps to 0 past the end.
                indexWander++;

                if (indexWander >= n)
                    indexWander = 0;
                ArrayList tmp = new ArrayList();
                tmp.AddRange(Ships);
                DBIslandUnit su = tmp[indexWander] as DBIslandUnit;
                if (su != null && su.num > wanderShipCount(su.gid))
                {
                    SIsland.self.doCreateShip(su.gid, su.lev, su.bid, 1, door, false);
                }
                tmp.Clear();
                tmp = null;
                Invoke("shipWander", wanderTime);
            }
        }
    }
    public override void clean()
    {
        base.clean();
        CancelInvoke();
        isFinishDepartShip = false;
    }

    public override void doOnClick()
    {
        base.doOnClick();

        if (attr.TriggerRadius > 0)
        {
            Cfg.self.s_attackRangeMin.show(transform, TriggerRadius, UnityEngine.Color.green);
        }
    }

    /// <summary>
    /// attr.TriggerRadius is stored in hundredths, and half the building size is added; for
    /// example, 500 and size 3 give 6.5.
    /// </summary>
    public float TriggerRadius
    {
        get
        {
            float defrange = 0;
            if (attr != null)
            {
                defrange = attr.TriggerRadius / 100f;
            }
            return defrange + size / 2f;
        }
    }

    public bool isTriger(UnityEngine.Transform target)
    {
        if (target == null) return false;
        // A zero or negative radius counts every target as in range.
        if (attr.TriggerRadius <= 0) return true;

        // Distance is measured on the ground plane, ignoring height.
        UnityEngine.Vector2 v = new UnityEngine.Vector2(target.position.x, target.position.z);
        UnityEngine.Vector2 v1 = new UnityEngine.Vector2(transform.position.x, transform.position.z);
        float d = UnityEngine.Vector2.Distance(v, v1);
        return d <= TriggerRadius;
    }


    public float defShipsrate = 0.2f;
    bool isFinishDepartShip = false;
    public override void doSearchTarget()
    {
        if (GlVar.newGuidMode)
            return;
        // The release happens only once until clean resets the flag.
        if (isFinishDepartShip) return;
        SUnit obj = FPublic.getNearestUnit(this, SGrid4Terrain.TerrainType.none);
        if (obj != null && isTriger(obj.transform))
        {
            isFinishDepartShip = true;
            ArrayList Ships = ships;
            int n = Ships.Count;
            foreach (DBIslandUnit info in Ships)
            {
                if (info.gid == 1016) continue;
                // Deploys the ceiling of a fifth of each type by default; for example, 7 stored
                // give 2 defenders.
                float n1 = UnityEngine.Mathf.Ceil(info.num * defShipsrate);
                for (int i = 0; i < n1; i++)
                {
                    SUnit curr = FPublic.deployCharacter(info.gid, info.lev, data.bid, door, false);
                    FBattle.self.defense.ships.add(curr);
                }
            }
        }
        else
            Invoke("doSearchTarget", 2f);
    }

    public override void onFinishRepair()
    {
        base.onFinishRepair();
        Invoke("shipWander", wanderTime / 2);
    }

}
