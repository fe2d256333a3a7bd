/*
 * Looks up building rows in DBCFBuildingData.datas by linear scan, matching on ID, on GID with
 * level, on GID alone, or on Type; getMaxLev derives a group's top level from getbyGID. Each
 * lookup runs DBCFBuildingData.init before reading the list, two of them only when isInited is
 * false.
 */
using System;
using System.Collections;

public class DBCFBuilding
{
    public DBCFBuilding()
    {
    }

    public static DBBuilding getbyID(int id)
    {
        DBCFBuildingData.init();
        DBBuilding item = null;
        // Returns the first row with a matching ID, so a later row with the same ID is never
        // reached; null if none matches.
        for (int i = 0; i < DBCFBuildingData.datas.Count; i++)
        {
            item = (DBBuilding)DBCFBuildingData.datas[i];
            if (item.ID == id)
            {
                return item;
            }

        }
        return null;
    }

    public static DBBuilding getbyGIDAndLev(int gid, int lev)
    {
        DBCFBuildingData.init();
        DBBuilding item = null;
        for (int i = 0; i < DBCFBuildingData.datas.Count; i++)
        {
            item = (DBBuilding)DBCFBuildingData.datas[i];
            // Both GID and Lev must match; the first such row wins.
            if (item.GID == gid && item.Lev == lev)
            {
                return item;
            }

        }
        return null;
    }

    public static ArrayList getbyGID(int gid)
    {
        if (!DBCFBuildingData.isInited)
        {
            DBCFBuildingData.init();
        }

        ArrayList retList = new ArrayList();
        for (int i = 0; i < DBCFBuildingData.datas.Count; i++)
        {
            DBBuilding item = (DBBuilding)DBCFBuildingData.datas[i];
            if (item.GID == gid)
            {
                retList.Add(item);
            }
        }
        return retList;
    }

    public static int getMaxLev(int gid)
    {
        if (!DBCFBuildingData.isInited)
        {
            DBCFBuildingData.init();
        }

        ArrayList temp = getbyGID(gid);
        // An unknown group yields 0, the same result as a group whose levels are all 0 or below,
        // since ret starts at 0.
        if (temp.Count == 0)
        {
            return 0;
        }
        int ret = 0;
        foreach (DBBuilding item in temp)
        {
            // Example: levels 1, 3, 2 give ret 1, then 3, then 3, so the result is 3.
            ret = (item.Lev > ret) ? item.Lev : ret;
        }
        return ret;
    }

    public static ArrayList getlistByType(int type)
    {
        DBCFBuildingData.init();
        ArrayList retList = new ArrayList();
        for (int i = 0; i < DBCFBuildingData.datas.Count; i++)
        {
            DBBuilding item = (DBBuilding)DBCFBuildingData.datas[i];
            if (item.Type == type)
            {
                retList.Add(item);
            }
        }
        return retList;
    }
}
