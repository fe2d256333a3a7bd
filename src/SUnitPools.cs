/*
 * Keeps static object pools for battle objects. Ships get one UnitShipPool per gid, created lazily
 * in a Hashtable; magic, worker, woman and port-ship objects each share a single pool. Each
 * subclass only supplies createObject, cloning a prefab from a fixed resource path. Borrowing and
 * returning come from AbstractObjectPool.
 */
using UnityEngine;
using System.Collections;

public class WarUnitPool {	
	public WarUnitPool() {
	}
	
	/// <summary>
	/// Maps an int gid to the UnitShipPool for that ship kind. An entry is added the first time
	/// that gid is borrowed or returned.
	/// </summary>
	private static Hashtable shipPoolMap = new Hashtable();
	private static MagicPool magicPool = new MagicPool();
	private static WorkerPool workerPool = new WorkerPool();
	public static WomanPool womanPool = new WomanPool();
	public static PortShipPool portShipPool = new PortShipPool();
	
	/// <summary>
	/// Looks up or creates the pool for gid and borrows with gid as text. That text is the key
	/// UnitShipPool.createObject appends to the ship prefab path.
	/// </summary>
	public static SShip borrowShip(int gid) {
		System.Object tmpObj = shipPoolMap[gid];
		UnitShipPool tmpPool = null;
		SShip tmpShip = null;
		if(tmpObj == null) {
			tmpPool = new UnitShipPool();
			shipPoolMap[gid] = tmpPool;
		} else {
			tmpPool = tmpObj as UnitShipPool;
		}
		tmpShip = tmpPool.borrowObject(gid.ToString());
		shipPoolMap[gid] = tmpPool;
		return tmpShip;
	}
	
	/// <summary>
	/// Resolves gid and lev to a config entry and borrows by that entry's GID. Returns null when no
	/// entry exists for that level.
	/// </summary>
	public static SShip borrowShip(int gid, int lev) {
		DBWarUnit dbShip = DBCFWarUnit.getbyGIDAndLev(gid, lev);
		if(dbShip != null) {
			return borrowShip(dbShip.GID);
		}
		return null;
	}

	/// <summary>
	/// Returns the ship to the pool keyed by its own gid, creating that pool if needed. A null ship
	/// is ignored.
	/// </summary>
	public static void returnShip(SShip unit) {
		if(unit == null) {
			return;
		}
		System.Object tmpObj = shipPoolMap[unit.gid];
		UnitShipPool tmpPool = null;
		if(tmpObj == null) {
			tmpPool = new UnitShipPool();
			shipPoolMap[unit.gid] = tmpPool;
		} else {
			tmpPool = tmpObj as UnitShipPool;
		}
		tmpPool.returnObject(unit);
		shipPoolMap[unit.gid] = tmpPool;
	}
	
  	/// <summary>
  	/// Magic and worker pools pass an empty key because each clones a single fixed prefab.
  	/// </summary>
  	public static SMagic borrowMagic() {
		return magicPool.borrowObject(string.Empty);
	}
	
	public static void returnMagic(SMagic magic) {
		magicPool.returnObject(magic);
	}
	
	public static SWorker borrowWorker() {
		return workerPool.borrowObject(string.Empty);
	}
	
	public static void returnWorker(SWorker worker) {
		workerPool.returnObject(worker);
	}
	
	public static void clean() {
	}
}

public class UnitShipPool : AbstractObjectPool<SShip> {
	public UnitShipPool() : base() {

	}
	
	/// <summary>
	/// key is the gid text from borrowShip and names the prefab under prefab/scene/ship/.
	/// </summary>
	public override SShip createObject(string key = null) {
		GameObject go = Utl.cloneRes("prefab/scene/ship/" + key);
		return go.GetComponent<SShip>();
	}
}

public class MagicPool : AbstractObjectPool<SMagic> {
	public MagicPool() : base() {

	}
		
	public override SMagic createObject(string key = null) {
		GameObject go = Utl.cloneRes("prefab/scene/other/Magic");
		return go.GetComponent<SMagic>();
	}
}

public class WorkerPool : AbstractObjectPool<SWorker> {
	public WorkerPool() : base() {

	}
		
	public override SWorker createObject(string key = null) {
		GameObject go = Utl.cloneRes("prefab/scene/other/Worker");
		return go.GetComponent<SWorker>();
	}
}

public class WomanPool : AbstractObjectPool<SWoman> {
	public WomanPool() : base() {

	}
		
	public override SWoman createObject(string key = null) {
		GameObject go = Utl.cloneRes("prefab/scene/other/Woman");
		return go.GetComponent<SWoman>();
	}
}

public class PortShipPool : AbstractObjectPool<GameObject> {
	public PortShipPool() : base() {

	}
		
	/// <summary>
	/// This pool hands out the cloned GameObject itself instead of a component on it.
	/// </summary>
	public override GameObject createObject(string key = null) {
		GameObject go = Utl.cloneRes("prefab/scene/other/PortShip");
		return go;
	}
}
