using UnityEngine;

/// <summary>
/// The explore mini-game's settings and its pools of coins and hills.
/// </summary>
public static class GLExpvar
{
	/// <summary>
	/// Coins laid along one curve; collecting as many lays a new curve.
	/// </summary>
	public static int maxGoldNum = 10;
	/// <summary>
	/// Gold one coin is worth.
	/// </summary>
	public static int goldRate = 10;
	/// <summary>
	/// Curves laid when a hunt starts, taking the three shapes in turn.
	/// </summary>
	public static int maxGoldTimes = 3;
	/// <summary>
	/// A hill farther than this from the ship is moved back near it. It must be more than the 90 a
	/// moved hill may be put at, or the hill would be moved again at once.
	/// </summary>
	public static float maxDis = 100f;

	public static CellGoldPool cellGoldPool = new CellGoldPool();
	public static CellHillPool cellHillPool = new CellHillPool();

	public class CellGoldPool : AbstractObjectPool<SCellGold>
	{
		public override SCellGold createObject(string key = null)
		{
			GameObject go = Utl.cloneRes("prefab/scene/explore/CellGold");
			return go.GetComponent<SCellGold>();
		}
	}

	public class CellHillPool : AbstractObjectPool<SCellHill>
	{
		public override SCellHill createObject(string key = null)
		{
			GameObject go = Utl.cloneRes("prefab/scene/explore/CellHill");
			return go.GetComponent<SCellHill>();
		}
	}
}
