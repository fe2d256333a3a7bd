/*
 * Stores a resource building's encoded progress value and start time, round-tripped through a
 * two-key Hashtable.
 */
using System.Collections;
using ServiceClientBuilder;
public class DBBuildingFeatureRes
{
    private long _resProc; public long resProc { get { return NumEx.bio2Long(_resProc); } set { _resProc = NumEx.Long2Bio(value); } }

    private long _beginTime; public long beginTime { get { return NumEx.bio2Long(_beginTime); } set { _beginTime = NumEx.Long2Bio(value); } }

    public DBBuildingFeatureRes()
    {
        resProc = 0;
        beginTime = Utl.nowMS();
    }

    public Hashtable ToMap()
    {
        Hashtable obj = new Hashtable();
        obj["resProc"] = resProc;
        obj["beginTime"] = beginTime;

        return obj;
    }

    public static DBBuildingFeatureRes parse(Hashtable map)
    {
        if (map == null)
        {
            return null;
        }

        // The initializer runs after the constructor and overwrites its nowMS value. A missing
        // beginTime key falls back to the current time, while a null map returns null rather than
        // an object.
        return new DBBuildingFeatureRes()
        {
            resProc = MapEx.getLong(map, "resProc"),
            beginTime = (map["beginTime"] == null) ? Utl.nowMS() : MapEx.getLong(map, "beginTime")
        };
    }
}
