/*
 * Serves war unit records from DBCFWarUnitData.datas, which either that class fills itself or an
 * outside caller supplies through init(ArrayList). Every query first calls DBCFWarUnitData.init so
 * the list is ready, then scans it front to back: by ID, by GID with level, by GID alone, or by
 * Type. getMaxLev reuses the GID scan to find the highest level.
 */
using System.Collections;

/// <summary>
/// 战斗单位
/// </summary>
public class DBCFWarUnit
{
    public DBCFWarUnit()
    {
    }
    public static void init(ArrayList list)
    {
        // The supplied list is stored by reference, so the caller's later edits to it are seen by
        // every query.
        DBCFWarUnitData.isInited = true;
        DBCFWarUnitData.datas = list;
    }
    public static DBWarUnit getbyID(int id)
    {
        DBCFWarUnitData.init();

        DBWarUnit dbg = null;
        for (int i = 0; i < DBCFWarUnitData.datas.Count; i++)
        {
            dbg = (DBWarUnit)DBCFWarUnitData.datas[i];
            if (dbg.ID == id)
            {
                return dbg;
            }
        }
        return null;
    }

    public static DBWarUnit getbyGIDAndLev(int gid, int lev)
    {
        DBCFWarUnitData.init();

        DBWarUnit dbg = null;
        for (int i = 0; i < DBCFWarUnitData.datas.Count; i++)
        {
            dbg = (DBWarUnit)DBCFWarUnitData.datas[i];
            if (dbg.GID == gid && dbg.Lev == lev)
            {
                return dbg;
            }
        }
        return null;
    }

    public static ArrayList getbyGID(int gid)
    {
        DBCFWarUnitData.init();

        ArrayList res = new ArrayList();
        for (int i = 0; i < DBCFWarUnitData.datas.Count; i++)
        {
            DBWarUnit dbg = (DBWarUnit)DBCFWarUnitData.datas[i];
            if (dbg.GID == gid)
            {
                res.Add(dbg);
            }
        }
        return res;
    }

    public static int getMaxLev(int gid)
    {
        DBCFWarUnitData.init();

        ArrayList list = getbyGID(gid);
        // With no matching units the result is 0; maxLev also starts at 0, so a negative level is
        // never returned. Example: levels 1, 3 and 2 give 3.
        if (list.Count == 0)
        {
            return 0;
        }
        int maxLev = 0;
        foreach (DBWarUnit item in list)
        {
            maxLev = (item.Lev > maxLev) ? item.Lev : maxLev;
        }
        return maxLev;
    }

    public static ArrayList getlistByType(int type)
    {
        DBCFWarUnitData.init();

        ArrayList res = new ArrayList();
        for (int i = 0; i < DBCFWarUnitData.datas.Count; i++)
        {
            DBWarUnit dbg = (DBWarUnit)DBCFWarUnitData.datas[i];
            if (dbg.Type == type)
            {
                res.Add(dbg);
            }
        }
        return res;
    }
}
