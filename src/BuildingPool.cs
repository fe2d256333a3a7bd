/*
 * Hands out and takes back pooled scene objects so buildings, walls, decorations and markers are
 * reused instead of cloned again from prefabs. Ordinary buildings get one UnitScenePool per gid,
 * created lazily and kept in a shared static table. Walls, decorations and markers each use a
 * fixed static pool whose createObject clones one prefab. Borrowing and returning a building both
 * look up its pool by gid, so an object must go back under the gid it was borrowed with.
 * Decorations have their own borrow and return pair, which routes by gid to the flag or statue
 * pool.
 */
using System.Collections;
using UnityEngine;

public class BuildingPool {
    /// <summary>
    /// Maps a building gid, boxed as an int, to its UnitScenePool; an entry is created on the first
    /// borrow or return for that gid and is never removed.
    /// </summary>
    public static Hashtable buiddingPoolMap = new Hashtable();
	
	public static WallLev1Pool wallLev1Pool = new WallLev1Pool();
	public static WallLev2Pool wallLev2Pool = new WallLev2Pool();
	public static WallLev3Pool wallLev3Pool = new WallLev3Pool();
	public static WallLev4Pool wallLev4Pool = new WallLev4Pool();
	public static WallLev5Pool wallLev5Pool = new WallLev5Pool();	
	public static WallLev6Pool wallLev6Pool = new WallLev6Pool();
	public static WallLevxPool wallLevxPool = new WallLevxPool();
    public static DecorationFlagPool flagPool = new DecorationFlagPool();
    public static DecorationStatuePool statuePool = new DecorationStatuePool();
    public static BuildingFloorPool floorPool = new BuildingFloorPool();
    public static BuildingShadowPool shadowPool = new BuildingShadowPool();
    public static BuildingShadowPool2 shadowPool2 = new BuildingShadowPool2();
	public static RepairStatePool repairPool=new RepairStatePool();
	
	
    public static SBuilding borrowObj(DBBuilding attr) {
        // A Type 6 object comes from flagPool or statuePool, which returnDecoration refills; every
        // other type is pooled by gid and goes back through returnObj.
        if (attr.Type == 6) {
            return borrowDecoration(attr.GID);//装饰品的生命周期不同
        }else
		    return borrowObj(attr.GID);                   
    }

    /// <summary>
    /// The gid doubles as the prefab name, so for gid 101 the pool clones
    /// "prefab/scene/buildings/101" when it has nothing idle.
    /// </summary>
    public static SBuilding borrowObj(int gid) {
        object o = buiddingPoolMap[gid];
        UnitScenePool pool = null;
        SBuilding obj = null;
        // A missing entry is created here, so the first borrow for any gid needs no setup.
        if (o == null) {
            pool = new UnitScenePool();
            buiddingPoolMap[gid] = pool;
        } else {
            pool = o as UnitScenePool;
        }
        obj = pool.borrowObject(gid.ToString());
        return obj;
    }
	public static GameObject borrowWall(int lev) {
		GameObject obj = null;
        obj=wallLevxPool.borrowObject();
		return obj;
	}
	
    public static void returnObj(SBuilding b) {
        if(b == null) return;
        object o = buiddingPoolMap[b.gid];
        UnitScenePool pool = null;
        // The pool is also created on return, so an object can be returned for a gid never
        // borrowed here; it then waits for the next borrow of that gid.
        if (o == null) {
            pool = new UnitScenePool();
            buiddingPoolMap[b.gid] = pool;
        } else {
            pool = o as UnitScenePool;
        }
        pool.returnObject(b);      
    }
	public static void returnWall(int lev, GameObject go) {
        wallLevxPool.returnObject(go);
	}

    public static SDecoration borrowDecoration(int gid) {
        // Gids 9001 to 9005 share the flag prefab and 9006 uses the statue prefab; any other gid
        // gives null, so callers have to check the result.
        switch (gid) {
            case 9001:
            case 9002:
            case 9003:
            case 9004:
            case 9005:
                // The flag and statue pools ignore the key and always clone their one fixed
                // prefab.
                return flagPool.borrowObject(string.Empty);
            case 9006:
                return statuePool.borrowObject(string.Empty);

        }
        return null;
    }
    public static void returnDecoration(SDecoration dec) {
        // Routes by the gid on the decoration's data, matching borrowDecoration; an object with
        // any other gid is put back into no pool.
        switch (dec.data.gid) {
            case 9001:
            case 9002:
            case 9003:
            case 9004:
            case 9005:
                flagPool.returnObject(dec);
                break;
            case 9006:
                statuePool.returnObject(dec);
                break;

        }
    }
}

public class UnitScenePool : AbstractObjectPool<SBuilding> {
    /// <summary>
    /// The key is the gid text passed by borrowObj; the result is null when the cloned prefab has
    /// no SBuilding on it.
    /// </summary>
    public override SBuilding createObject(string key = null) {
        GameObject g = Utl.cloneRes("prefab/scene/buildings/"+key);
        return g.GetComponent<SBuilding>();
    }
}

/// <summary>
/// 随机城墙对象池
/// </summary>
public class WallLev1Pool : AbstractObjectPool<GameObject> {
	public override GameObject createObject(string key = null) {
		// Each wall and marker pool ignores its key and always clones the same prefab path.
		GameObject g = Utl.cloneRes("prefab/scene/buildings/WallGo/wall_1");
		return g;
	}
}


/// <summary>
/// 等级第二的随机城墙对象池
/// </summary>
public class WallLev2Pool : AbstractObjectPool<GameObject> {
	public override GameObject createObject(string key = null) {
		GameObject g=null;
		g = Utl.cloneRes("prefab/scene/buildings/WallGo/wall_2");
		return g;
	}
}

/// <summary>
/// 等级第三的随机城墙对象池
/// </summary>
public class WallLev3Pool : AbstractObjectPool<GameObject> {
	public override GameObject createObject(string key = null) {
		GameObject g=null;
		g = Utl.cloneRes("prefab/scene/buildings/WallGo/wall_3");
		return g;
	}
}

/// <summary>
/// 等级第四的随机城墙对象池
/// </summary>
public class WallLev4Pool : AbstractObjectPool<GameObject> {
	public override GameObject createObject(string key = null) {
		GameObject g=null;
		g = Utl.cloneRes("prefab/scene/buildings/WallGo/wall_4");
		return g;
	}
}

/// <summary>
/// 等级第五的随机城墙对象池
/// </summary>
public class WallLev5Pool : AbstractObjectPool<GameObject> {
	public override GameObject createObject(string key = null) {
		GameObject g=null;
		g = Utl.cloneRes("prefab/scene/buildings/WallGo/wall_5");
		return g;
	}
}

/// <summary>
/// 等级第六的随机城墙对象池
/// </summary>
public class WallLev6Pool : AbstractObjectPool<GameObject> {
	public override GameObject createObject(string key = null) {
		GameObject g=null;
		g = Utl.cloneRes("prefab/scene/buildings/WallGo/wall_6");
		return g;
	}
}

/// <summary>
/// borrowWall and returnWall both go through this pool.
/// </summary>
public class WallLevxPool : AbstractObjectPool<GameObject> {
	public override GameObject createObject(string key = null) {
		GameObject g=null;
		g = Utl.cloneRes("prefab/scene/buildings/WallGo/wall_x");
		return g;
	}
}






/// <summary>
/// 旗子对象池
/// </summary>
public class DecorationFlagPool : AbstractObjectPool<SDecoration> {
    public override SDecoration createObject(string key = null) {
        GameObject g = Utl.cloneRes("prefab/scene/buildings/DecorationFlag");
        return g.GetComponent<SDecoration>();
    }
}

/// <summary>
/// 金角兽对象池
/// </summary>
public class DecorationStatuePool : AbstractObjectPool<SDecoration> {
    public override SDecoration createObject(string key = null) {
        GameObject g = Utl.cloneRes("prefab/scene/buildings/DecorationStatue");
        return g.GetComponent<SDecoration>();
    }
}
/// <summary>
/// 建筑地板对象池
/// </summary>
public class BuildingFloorPool : AbstractObjectPool<GameObject> {
    public override GameObject createObject(string key = null) {
        GameObject g = Utl.cloneRes("prefab/scene/other/BuildingFloor");
        return g;
    }
}

//参考圈
public class BuildingShadowPool : AbstractObjectPool<GameObject> {
    public override GameObject createObject(string key = null) {
        GameObject g = Utl.cloneRes("prefab/scene/other/BuildingShadow");
        return g;
    }
}

//阴影圈
public class BuildingShadowPool2 : AbstractObjectPool<GameObject> {
    public override GameObject createObject(string key = null) {
        GameObject g = Utl.cloneRes("prefab/scene/other/BuildingShadow2"); 
        return g;
    }
}


public class RepairStatePool : AbstractObjectPool<LookAtTarget> {
    /// <summary>
    /// Hands out the LookAtTarget component of the cloned repair-status prefab rather than the
    /// GameObject.
    /// </summary>
    public override LookAtTarget createObject(string key = null) {
    GameObject g = Utl.cloneRes("prefab/scene/BuildingStatus/RepairStatu"); 
        return g.GetComponent<LookAtTarget>();
    }
}
