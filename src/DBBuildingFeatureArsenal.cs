/*
 * Keeps an arsenal's cooldown times and the ships in production, and converts them to and from a
 * Hashtable. ToMap writes the three encoded longs and one map per ship, and parse rebuilds each
 * ship through DBIslandUnit.parse, so both sides share the same four keys.
 */
using System.Collections;
using ServiceClientBuilder;

public class DBBuildingFeatureArsenal
{
    private long _startCooldownTime; public long startCooldownTime { get { return NumEx.bio2Long(_startCooldownTime); } set { _startCooldownTime = NumEx.Long2Bio(value); } }
    private long _finishCooldownTime; public long finishCooldownTime { get { return NumEx.bio2Long(_finishCooldownTime); } set { _finishCooldownTime = NumEx.Long2Bio(value); } }
    private long _totalCooldownSec; public long totalCooldownSec { get { return NumEx.bio2Long(_totalCooldownSec); } set { _totalCooldownSec = NumEx.Long2Bio(value); } }

    public ArrayList creatingShips;

    /// <summary>
    /// The constructor leaves creatingShips null, while parse always assigns a list, even when the
    /// key is absent.
    /// </summary>
    public DBBuildingFeatureArsenal()
    {
        startCooldownTime = 0;
        finishCooldownTime = 0;
        totalCooldownSec = 0;
    }

    public Hashtable ToMap()
    {
        Hashtable obj = new Hashtable();
        obj["startCooldownTime"] = startCooldownTime;
        obj["finishCooldownTime"] = finishCooldownTime;
        obj["totalCooldownSec"] = totalCooldownSec;

        ArrayList objAyList = new ArrayList();
        // A null list is written as empty. Locking the list means code that locks the same object
        // cannot change it mid-loop, and each element is expected to be a DBIslandUnit for ToMap
        // to be called on it.
        if (null != creatingShips)
        {
            lock (creatingShips)
            {
                for (int i = 0; i < creatingShips.Count; ++i)
                {
                    DBIslandUnit data = creatingShips[i] as DBIslandUnit;
                    objAyList.Add(data.ToMap());
                }
            }
        }

        obj["creatingShips"] = objAyList;

        return obj;
    }

    public static DBBuildingFeatureArsenal parse(Hashtable map)
    {
        DBBuildingFeatureArsenal ret = new DBBuildingFeatureArsenal();
        ret.startCooldownTime = MapEx.getLong(map, "startCooldownTime");
        ret.finishCooldownTime = MapEx.getLong(map, "finishCooldownTime");
        ret.totalCooldownSec = MapEx.getLong(map, "totalCooldownSec");

        ret.creatingShips = new ArrayList();
        ArrayList ayList = MapEx.getList(map, "creatingShips");
        if (null != ayList)
        {
            for (int i = 0; i < ayList.Count; ++i)
            {
                ret.creatingShips.Add(DBIslandUnit.parse((Hashtable)ayList[i]));
            }
        }

        return ret;
    }
}
