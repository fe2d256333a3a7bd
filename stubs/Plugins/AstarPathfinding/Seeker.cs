// Stands in for the A* Pathfinding Project's Seeker component (asks the pathfinder for paths).
using UnityEngine;
using Pathfinding;

/// <summary>
/// Asks the scene's pathfinder for paths for its object.
/// </summary>
public class Seeker : MonoBehaviour
{
	/// <summary>
	/// Queues a path from start to end; callback receives it once it is finished.
	/// </summary>
	public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
	{
		Path p = new Path(start, end, callback);
		AstarPath.StartPath(p);
		return p;
	}
}
