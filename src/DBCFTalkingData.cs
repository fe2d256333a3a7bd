/*
 * Holds the talking records in a static list that init fills in code on its first call. A static
 * flag guards the fill so the repeated init calls from DBCFTalking add nothing twice. Both list
 * and flag are public, so other code can replace or reset them. Each record sets an ID, four
 * numeric match fields, an icon name and a content key.
 */
using System.Collections;
public class DBCFTalkingData
{
    public DBCFTalkingData()
    {
    }

    /// <summary>
    /// Entries are stored as object, so every reader casts them back to DBTalking.
    /// </summary>
    public static ArrayList datas = new ArrayList();

    /// <summary>
    /// If this is reset to false without clearing datas, the next init appends a second copy of
    /// every record.
    /// </summary>
    public static bool isInited = false;
    public static void init()
    {
        if (isInited)
        {
            return;
        }
        DBTalking dbg = null;
        // A new instance per block keeps each added entry a separate object while the one variable
        // is reused.
        dbg = new DBTalking();
        // IDs 1 to 13 all hold zero in Lev, BuildID, RaidID1 and RaidID2, so a query with four
        // zeros returns all thirteen in insertion order.
        dbg.ID = 1;
        dbg.Lev = 0;
        dbg.BuildID = 0;
        dbg.RaidID1 = 0;
        dbg.RaidID2 = 0;
        dbg.RoleIcon = "person01";
        dbg.ContentKey = "new1";
        datas.Add(dbg);
        dbg = new DBTalking();
        dbg.ID = 2;
        dbg.Lev = 0;
        dbg.BuildID = 0;
        dbg.RaidID1 = 0;
        dbg.RaidID2 = 0;
        dbg.RoleIcon = "person02";
        dbg.ContentKey = "new2";
        datas.Add(dbg);
        dbg = new DBTalking();
        dbg.ID = 3;
        dbg.Lev = 0;
        dbg.BuildID = 0;
        dbg.RaidID1 = 0;
        dbg.RaidID2 = 0;
        dbg.RoleIcon = "person03";
        dbg.ContentKey = "new3";
        datas.Add(dbg);
        dbg = new DBTalking();
        dbg.ID = 4;
        dbg.Lev = 0;
        dbg.BuildID = 0;
        dbg.RaidID1 = 0;
        dbg.RaidID2 = 0;
        dbg.RoleIcon = "person01";
        dbg.ContentKey = "new4";
        datas.Add(dbg);
        dbg = new DBTalking();
        dbg.ID = 5;
        dbg.Lev = 0;
        dbg.BuildID = 0;
        dbg.RaidID1 = 0;
        dbg.RaidID2 = 0;
        dbg.RoleIcon = "person02";
        dbg.ContentKey = "new5";
        datas.Add(dbg);
        dbg = new DBTalking();
        dbg.ID = 6;
        dbg.Lev = 0;
        dbg.BuildID = 0;
        dbg.RaidID1 = 0;
        dbg.RaidID2 = 0;
        dbg.RoleIcon = "person01";
        dbg.ContentKey = "new6";
        datas.Add(dbg);
        dbg = new DBTalking();
        dbg.ID = 7;
        dbg.Lev = 0;
        dbg.BuildID = 0;
        dbg.RaidID1 = 0;
        dbg.RaidID2 = 0;
        dbg.RoleIcon = "person01";
        dbg.ContentKey = "new7";
        datas.Add(dbg);
        dbg = new DBTalking();
        dbg.ID = 8;
        dbg.Lev = 0;
        dbg.BuildID = 0;
        dbg.RaidID1 = 0;
        dbg.RaidID2 = 0;
        dbg.RoleIcon = "person02";
        dbg.ContentKey = "new8";
        datas.Add(dbg);
        dbg = new DBTalking();
        dbg.ID = 9;
        dbg.Lev = 0;
        dbg.BuildID = 0;
        dbg.RaidID1 = 0;
        dbg.RaidID2 = 0;
        dbg.RoleIcon = "person01";
        dbg.ContentKey = "new9";
        datas.Add(dbg);
        dbg = new DBTalking();
        dbg.ID = 10;
        dbg.Lev = 0;
        dbg.BuildID = 0;
        dbg.RaidID1 = 0;
        dbg.RaidID2 = 0;
        dbg.RoleIcon = "person02";
        dbg.ContentKey = "new10";
        datas.Add(dbg);
        dbg = new DBTalking();
        dbg.ID = 11;
        dbg.Lev = 0;
        dbg.BuildID = 0;
        dbg.RaidID1 = 0;
        dbg.RaidID2 = 0;
        dbg.RoleIcon = "person01";
        dbg.ContentKey = "new11";
        datas.Add(dbg);
        dbg = new DBTalking();
        dbg.ID = 12;
        dbg.Lev = 0;
        dbg.BuildID = 0;
        dbg.RaidID1 = 0;
        dbg.RaidID2 = 0;
        dbg.RoleIcon = "person02";
        dbg.ContentKey = "new12";
        datas.Add(dbg);
        dbg = new DBTalking();
        dbg.ID = 13;
        dbg.Lev = 0;
        dbg.BuildID = 0;
        dbg.RaidID1 = 0;
        dbg.RaidID2 = 0;
        dbg.RoleIcon = "person02";
        dbg.ContentKey = "new13";
        datas.Add(dbg);
        dbg = new DBTalking();
        // IDs jump from 13 to 18; lookups match on the value, not the position, so the gap has no
        // effect.
        dbg.ID = 18;
        dbg.Lev = 1;
        dbg.BuildID = 1001;
        dbg.RaidID1 = 0;
        dbg.RaidID2 = 0;
        dbg.RoleIcon = "person01 ";
        dbg.ContentKey = "build1";
        datas.Add(dbg);
        // Set last, so the guard only closes once every record is in the list.
        isInited = true;
    }
}
