/*
 * Holds one projectile record. Its three integer columns, ID, Speed and Height, are stored as
 * Utl.int2Bio byte arrays and converted back on each read, and the remaining columns are plain
 * strings and bools. ToMap and parse convert the record to and from a Hashtable under the same
 * case-sensitive keys.
 */
using System.Collections;
/**
* 炮弹数据表
*/
public class DBBullet {
    public string Name;
    public string Describe;
    /// <summary>
    /// Declaration order has no effect on ToMap or parse, which work by key.
    /// </summary>
    private byte[] _ID;
    public string Resouce;
    private byte[] _Speed;
    private byte[] _Height;
    public string OnHitRes;
    public bool Rotate;
    public bool LockTarget;
    public string SoundEff;

    /**
    * 
    * @return id
    */
    public int ID{
        get { return Utl.bio2Int(_ID);}
        set { _ID = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 速度
    */
    public int Speed{
        get { return Utl.bio2Int(_Speed);}
        set { _Speed = Utl.int2Bio(value);}
    }

    /**
    * 
    * @return 飞行高度
    */
    public int Height{
        get { return Utl.bio2Int(_Height);}
        set { _Height = Utl.int2Bio(value);}
    }

    /**
    * 生成map对象
    * @return Hashtable对象
    */
    public Hashtable ToMap()
    {
        // Each call returns a new table, and the integers are boxed as int to match the casts in
        // parse.
        Hashtable ret = new Hashtable();
            ret["Name"] = Name;
            ret["Describe"] = Describe;
            ret["ID"] = ID;
            ret["Resouce"] = Resouce;
            ret["Speed"] = Speed;
            ret["Height"] = Height;
            ret["OnHitRes"] = OnHitRes;
            ret["Rotate"] = Rotate;
            ret["LockTarget"] = LockTarget;
            ret["SoundEff"] = SoundEff;
        return ret;
    }

    /**
    * 解析map对象
    * @return DBBullet对象
    */
    public static DBBullet parse(Hashtable map)
    {
        // "ID", "Speed", "Height", "Rotate" and "LockTarget" must be present with exactly the
        // boxed types int and bool, or the unboxing casts throw. Missing string keys only leave
        // their fields null.
        if (map == null) {
            return null;
        }
        DBBullet ret = new DBBullet();
            ret.Name = (string)map["Name"];
            ret.Describe = (string)map["Describe"];
            ret.ID = (int)map["ID"];
            ret.Resouce = (string)map["Resouce"];
            ret.Speed = (int)map["Speed"];
            ret.Height = (int)map["Height"];
            ret.OnHitRes = (string)map["OnHitRes"];
            ret.Rotate = (bool)map["Rotate"];
            ret.LockTarget = (bool)map["LockTarget"];
            ret.SoundEff = (string)map["SoundEff"];
        return ret;
    }
}
