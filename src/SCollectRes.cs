/*
 * Plays a pooled resource-collection animation at a position. play takes an instance from a static
 * pool chosen by type, sets its position, type and level, and starts it. When the AnimationProc
 * finishes, onFinishPlay sends the instance back to the pool matching its type and deactivates it.
 * Each pool class creates new instances by cloning one prefab path.
 */
using UnityEngine;

/// <summary>
/// 采集资源.
/// </summary>
public class SCollectRes : MonoBehaviour
{
	public string type;
	public int lev;
	public AnimationProc animProc;
	/// <summary>
	/// The pools are static, so every instance shares them for the life of the program.
	/// </summary>
	private static CollectResGold1Pool g1pool=new CollectResGold1Pool();
	private static CollectResGold2Pool g2pool=new CollectResGold2Pool();
	private static CollectResGold3Pool g3pool=new CollectResGold3Pool();
	private static CollectResGold4Pool g4pool=new CollectResGold4Pool();
	private static CollectResOil1Pool o1pool=new CollectResOil1Pool();
	private static CollectResOil2Pool o2pool=new CollectResOil2Pool();
	private static CollectResOil3Pool o3pool=new CollectResOil3Pool();
	private static CollectResOil4Pool o4pool=new CollectResOil4Pool();
	public static void play(Vector3 pos, string type, int lev)
	{
		SCollectRes a = null;
		// Clamps the level to the range 1 to 4, so 0 becomes 1 and 7 becomes 4.
		lev = lev <= 0 ? 1 : lev > 4 ? 4 : lev;
		// "g" takes from the gold pool and any other type from the oil pool; the level does not
		// affect which pool is used.
		if(type == "g")
		{
			a=g1pool.borrowObject(null);
		}
		else
		{
			a=o1pool.borrowObject(null);
		}
		a.transform.position=pos;
		a.type=type;
		a.lev=lev;
		a.doPlay();
	}
	/// <summary>
	/// The finish handler is hooked up before activation, so the callback is in place when the
	/// animation starts.
	/// </summary>
	public void doPlay(){
		animProc.onFinish = onFinishPlay;
		NGUITools.SetActive(gameObject, true);
	}
	void onFinishPlay(object obj)
	{
		// The return pool is chosen by type, so an instance goes back to the pool it came from as
		// long as type is not changed while it plays.
		if(type == "g")
		{
			g1pool.returnObject(this);
		}
		else
		{
			o1pool.returnObject(this);
		}
		NGUITools.SetActive(gameObject, false);
	}
}

/// <summary>
/// Creates new gold instances by cloning the gold prefab; the key is ignored.
/// </summary>
public class CollectResGold1Pool:AbstractObjectPool<SCollectRes>{
	public override SCollectRes createObject(string key=null){
		GameObject a=Utl.cloneRes("prefab/scene/collectRes/gold");
		return a.GetComponent<SCollectRes>();
	}
}

/// <summary>
/// Each of the following pools differs only in the prefab path it clones.
/// </summary>
public class CollectResGold2Pool:AbstractObjectPool<SCollectRes>{
	public override SCollectRes createObject(string key=null){
		GameObject a=Utl.cloneRes("prefab/scene/collectRes/gold2");
		return a.GetComponent<SCollectRes>();
	}
}
public class CollectResGold3Pool:AbstractObjectPool<SCollectRes>{
	public override SCollectRes createObject(string key=null){
		GameObject a=Utl.cloneRes("prefab/scene/collectRes/gold3");
		return a.GetComponent<SCollectRes>();
	}
}
public class CollectResGold4Pool:AbstractObjectPool<SCollectRes>{
	public override SCollectRes createObject(string key=null){
		GameObject a=Utl.cloneRes("prefab/scene/collectRes/gold4");
		return a.GetComponent<SCollectRes>();
	}
}

public class CollectResOil1Pool:AbstractObjectPool<SCollectRes>{
	public override SCollectRes createObject(string key=null){
		GameObject a=Utl.cloneRes("prefab/scene/collectRes/oil");
		return a.GetComponent<SCollectRes>();
	}
}

public class CollectResOil2Pool:AbstractObjectPool<SCollectRes>{
	public override SCollectRes createObject(string key=null){
		GameObject a=Utl.cloneRes("prefab/scene/collectRes/oil2");
		return a.GetComponent<SCollectRes>();
	}
}

public class CollectResOil3Pool:AbstractObjectPool<SCollectRes>{
	public override SCollectRes createObject(string key=null){
		GameObject a=Utl.cloneRes("prefab/scene/collectRes/oil3");
		return a.GetComponent<SCollectRes>();
	}
}

public class CollectResOil4Pool:AbstractObjectPool<SCollectRes>{
	public override SCollectRes createObject(string key=null){
		GameObject a=Utl.cloneRes("prefab/scene/collectRes/oil4");
		return a.GetComponent<SCollectRes>();
	}
}
