/// <summary>
/// Reads tip records from DBCFTipsData after calling its init, either by ID, returning the first
/// match or null, or at random, using NumEx.NextInt(0, count) as the list index.
/// </summary>
public class DBCFTips
{
    public DBCFTips()
    {
    }
    public static DBTips getbyID(int ID)
    {
        DBCFTipsData.init();

        int count = DBCFTipsData.datas.Count;
        for (int i = 0; i < count; i++)
        {
            DBTips dbg = (DBTips)DBCFTipsData.datas[i];
            if (dbg.ID == ID)
            {
                return dbg;
            }
        }

        return null;
    }
    public static DBTips getRandom()
    {
        DBCFTipsData.init();

        int count = DBCFTipsData.datas.Count;
        int r = NumEx.NextInt(0, count);
        return (DBTips)DBCFTipsData.datas[r];
    }
}
