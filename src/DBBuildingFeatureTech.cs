/*
 * Holds the tech building's current upgrade target, its finish time, and techMapShip, a table from
 * war unit GID to a value seeded with 0. Both ToMap and parse fill an empty table with every GID
 * that DBCFWarUnit lists under types 1001 and 1000, so an empty or missing table never leaves
 * either path.
 */
using System.Collections;
using ServiceClientBuilder;

public class DBBuildingFeatureTech
{
    private int _currUpTechGid; public int currUpTechGid { get { return NumEx.bio2Int(_currUpTechGid); } set { _currUpTechGid = NumEx.int2Bio(value); } }

    private long _finishUpgradeTime; public long finishUpgradeTime { get { return NumEx.bio2Long(_finishUpgradeTime); } set { _finishUpgradeTime = NumEx.Long2Bio(value); } }

    //这里防止SB策划修改表格后，老玩家需要重启才能新技能
    public Hashtable techMapShip = new Hashtable();

    public DBBuildingFeatureTech()
    {
        currUpTechGid = 0;
        finishUpgradeTime = 0L;
    }

    public Hashtable ToMap()
    {
        Hashtable obj = new Hashtable();

        // ToMap fills the live field, not a copy, and puts that same Hashtable into the result; a
        // table that already has entries is left as is.
        if (techMapShip.Count == 0)
        {
            foreach (DBWarUnit data in DBCFWarUnit.getlistByType(1001))
            {
                techMapShip[data.GID] = 0;
            }

            foreach (DBWarUnit data in DBCFWarUnit.getlistByType(1000))
            {
                techMapShip[data.GID] = 0;
            }
        }

        obj["techMapShip"] = techMapShip;
        obj["currUpTechGid"] = currUpTechGid;
        obj["finishUpgradeTime"] = finishUpgradeTime;

        return obj;
    }

    public static DBBuildingFeatureTech parse(Hashtable map)
    {
        if (map == null)
        {
            return null;
        }

        DBBuildingFeatureTech data = new DBBuildingFeatureTech();

        data.techMapShip = (Hashtable)map["techMapShip"];

        //这里防止SB策划修改表格后，老玩家需要重启才能新技能
        if (null == data.techMapShip || data.techMapShip.Count == 0)
        {
            data.techMapShip = new Hashtable();

            foreach (DBWarUnit dbData in DBCFWarUnit.getlistByType(1001))
            {
                data.techMapShip[dbData.GID] = 0;
            }

            foreach (DBWarUnit dbData in DBCFWarUnit.getlistByType(1000))
            {
                data.techMapShip[dbData.GID] = 0;
            }
        }

        // The casts unbox directly, so stored values must be a boxed int and a boxed long; any
        // other numeric type throws InvalidCastException.
        data.currUpTechGid = (map["currUpTechGid"] == null) ? 0 : (int)map["currUpTechGid"];
        data.finishUpgradeTime = (map["finishUpgradeTime"] == null) ? 0 : (long)map["finishUpgradeTime"];

        return data;
    }
}
