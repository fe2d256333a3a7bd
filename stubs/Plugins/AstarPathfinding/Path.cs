// Stands in for the A* Pathfinding Project's Pathfinding.Path (a path request and its result).
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	/// <summary>
	/// A path from a start point to an end point. vectorPath holds the waypoints once the
	/// pathfinder has finished it; callback receives it then.
	/// </summary>
	public class Path
	{
		public List<Vector3> vectorPath = new List<Vector3>();
		public Vector3 startPoint;
		public Vector3 endPoint;
		public OnPathDelegate callback;

		public Path(Vector3 start, Vector3 end, OnPathDelegate callback)
		{
			startPoint = start;
			endPoint = end;
			this.callback = callback;
		}
	}
}
