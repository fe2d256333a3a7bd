/*
 * Plain data row for one level, with ToMap and parse converting it to and from a Hashtable keyed
 * by field name.
 */
using System.Collections;

public class DBLevCfg
{
    public int ID;
    public int Lev;
    public int NeedGold;
    public int ObsNum;
    public int TimeLimitM;
    public int ShipId;
    public int NextShipId;

    //需要新属性请在此新增



    public Hashtable ToMap()
    {
        Hashtable data = new Hashtable();
        data["ID"] = this.ID;
        data["Lev"] = this.Lev;
        data["NeedGold"] = this.NeedGold;
        data["ObsNum"] = this.ObsNum;
        data["TimeLimitM"] = this.TimeLimitM;
        data["ShipId"] = this.ShipId;
        data["NextShipId"] = this.NextShipId;


        return data;
    }

    /// <summary>
    /// Returns null for a null map; otherwise each value is unboxed with (int), so a missing key or
    /// a value that is not a boxed int throws instead of falling back to a default.
    /// </summary>
    public static DBLevCfg parse(Hashtable map)
    {
        if (map == null)
            return null;
        DBLevCfg data = new DBLevCfg()
        {
            ID = (int)map["ID"],
            Lev = (int)map["Lev"],
            NeedGold = (int)map["NeedGold"],
            ObsNum = (int)map["ObsNum"],
            TimeLimitM = (int)map["TimeLimitM"],
            ShipId = (int)map["ShipId"],
            NextShipId = (int)map["NextShipId"],

            //需要新属性请在此新增


        };
        return data;
    }
}
