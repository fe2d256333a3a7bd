/*
 * Queries DBCFTalkingData's static list, calling its init first so the records exist. getbyID
 * returns the first match or null; getbyTypeAndGid keeps every record whose four fields all match,
 * or returns an empty list.
 */
using System.Collections;
public class DBCFTalking
{
    public DBCFTalking()
    {
    }
    public static DBTalking getbyID(int ID)
    {
        DBCFTalkingData.init();

        for (int i = 0; i < DBCFTalkingData.datas.Count; i++)
        {
            DBTalking dbg = (DBTalking)DBCFTalkingData.datas[i];
            if (dbg.ID == ID)
            {
                return dbg;
            }
        }
        return null;
    }
    public static ArrayList getbyTypeAndGid(int lev, int bid, int npcid, int beforeOrAfter)
    {
        DBCFTalkingData.init();
        ArrayList res = new ArrayList();
        for (int i = 0; i < DBCFTalkingData.datas.Count; i++)
        {
            DBTalking dbg = (DBTalking)DBCFTalkingData.datas[i];
            // Example: lev 0, bid 0, npcid 0 and beforeOrAfter 0 return IDs 1 to 13 in insertion
            // order.
            if (dbg.Lev == lev && dbg.BuildID == bid && dbg.RaidID1 == npcid && dbg.RaidID2 == beforeOrAfter)
            {
                res.Add(dbg);
            }
        }
        return res;
    }
}
