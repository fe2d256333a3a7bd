/*
 * Finds shop resource records in DBCFShopResData.datas after calling its init so the shared list
 * is loaded. getbyID returns the first record whose ID matches, or null; getbyGID collects every
 * record with that GID, giving an empty list when none match.
 */
using System.Collections;
public class DBCFShowRes
{
    public DBCFShowRes()
    {
    }
    public static DBShopRes getbyID(int id)
    {
        DBCFShopResData.init();
        DBShopRes dbg = null;
        for (int i = 0; i < DBCFShopResData.datas.Count; i++)
        {
            dbg = (DBShopRes)DBCFShopResData.datas[i];
            if (dbg.ID == id)
            {
                return dbg;
            }
        }
        return null;
    }
    public static ArrayList getbyGID(int gid)
    {
        DBCFShopResData.init();
        ArrayList results = new ArrayList();
        for (int i = 0; i < DBCFShopResData.datas.Count; i++)
        {
            DBShopRes dbg = (DBShopRes)DBCFShopResData.datas[i];
            if (dbg.GID == gid)
            {
                results.Add(dbg);
            }
        }
        return results;
    }
}
