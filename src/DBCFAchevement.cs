/*
 * Static lookups over the entries in DBCFAchevementData.datas. Each method initializes that data,
 * then scans it in stored order and returns one entry or a new ArrayList. Type 1 entries feed the
 * deduplicated list and the successor lookup, while Type 2 entries are filtered against the island
 * headquarters level.
 */
using System;
using System.Collections;

public class DBCFAchevement
{
    public DBCFAchevement()
    {
    }

    #region
    /// <summary>
    /// Returns the first entry whose id matches, or null when none does. Unlike getbyType, it calls
    /// init without checking isInited.
    /// </summary>
    public static DBAchevement getbyID(int id)
    {
        DBCFAchevementData.init();
        DBAchevement data = null;
        int count = DBCFAchevementData.datas.Count;
        for (int i = 0; i < count; i++)
        {
            data = (DBAchevement)DBCFAchevementData.datas[i];
            if (data.id == id)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns a new list, which is empty when no entry has the given Type.
    /// </summary>
    public static ArrayList getbyType(int type)
    {
        if (!DBCFAchevementData.isInited)
        {
            DBCFAchevementData.init();
        }
        int count = DBCFAchevementData.datas.Count;
        DBAchevement data;
        ArrayList temps = new ArrayList();
        for (int i = 0; i < count; i++)
        {
            data = (DBAchevement)DBCFAchevementData.datas[i];
            // Entries whose Type differs from the requested one are skipped.
            if (data.Type != type) continue;
            if (data.Type == type)
            {
                temps.Add(data);
            }
        }
        return temps;
    }

    /// <summary>
    /// Keeps only the first Type 1 entry for each NameKey. For example, NameKeys A, A, B yield the
    /// first A and B.
    /// </summary>
    public static ArrayList getCurrList()
    {
        DBCFAchevementData.init();
        Hashtable hs = new Hashtable( );
        int count = DBCFAchevementData.datas.Count;
        ArrayList temps = new ArrayList();
        DBAchevement data = null;
        for (int i = 0; i < count; i++)
        {
            data = (DBAchevement)DBCFAchevementData.datas[i];
            if (data.Type != 1) continue;
            if (hs[data.NameKey] != null) continue; 
            hs[data.NameKey] = data.NameKey;
            temps.Add(data);
        }
        hs.Clear();
        hs = null;
        return temps;
    }

    /// <summary>
    /// Returns the first Type 1 entry in list order with the same GID and a larger id. For example,
    /// with gid 3 and id 10, stored ids 12 then 11 give 12.
    /// </summary>
    public static DBAchevement getNext(int gid, int id)
    {
        DBCFAchevementData.init();
        DBAchevement data = null;
        int count = DBCFAchevementData.datas.Count;
        for (int i = 0; i < count; i++)
        {
            data = (DBAchevement)DBCFAchevementData.datas[i];
            if (data.Type != 1)
            {
                continue;
            }
            if (data.GID == gid && data.id > id)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Collects Type 2 entries, some of which are gated by headquarters level.
    /// </summary>
    public static ArrayList getAllTasks()
    {
        DBCFAchevementData.init();
        DBAchevement data = null;
        ArrayList temps = new ArrayList();
        int count = DBCFAchevementData.datas.Count;
        for (int i = 0; i < count; i++)
        {
            data = (DBAchevement)DBCFAchevementData.datas[i];
            if (data.Type != 2)
            {
                continue;
            }
            //--检测是否为主岛领主府专属任务
            if (data.GID ==13 && data.NeedBuildingLev > GlVar.islandInfor.Headquarters.lev)
            {
                continue;
            }
            // GIDs 15 to 17 need an exact match. At level 5, only NeedBuildingLev 5 is kept.
            if ((data.GID == 15 || data.GID == 16 || data.GID == 17) && data.NeedBuildingLev!=GlVar.islandInfor.Headquarters.lev)
            {
                continue;
            }
            temps.Add(data);
        }
        return temps;
    }
    #endregion
}
