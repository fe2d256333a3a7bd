// Stands in for the A* Pathfinding Project's AstarPath component (the scene's pathfinder).
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

/// <summary>
/// The scene's pathfinder. There are no graphs: a path runs straight from its start to its end
/// and is handed back through its callback in the next Update, as the pathfinder hands back the
/// paths it has finished.
/// </summary>
public class AstarPath : MonoBehaviour
{
	/// <summary>
	/// The pathfinder of the scene, set when it wakes.
	/// </summary>
	public static AstarPath active;

	private Queue<Path> pathQueue = new Queue<Path>();

	void Awake()
	{
		active = this;
	}

	/// <summary>
	/// Queues a path on the scene's pathfinder.
	/// </summary>
	public static void StartPath(Path p)
	{
		active.pathQueue.Enqueue(p);
	}

	/// <summary>
	/// Rebuilds the graphs. The straight-line stand-in has none, so there is nothing to scan.
	/// </summary>
	public void Scan()
	{
	}

	/// <summary>
	/// Refreshes the graphs inside the bounds. The straight-line stand-in has none to refresh.
	/// </summary>
	public void UpdateGraphs(Bounds bounds)
	{
	}

	void Update()
	{
		// Only the paths queued before this frame are finished; paths that callbacks ask for wait
		// for the next frame.
		int count = pathQueue.Count;
		for (int i = 0; i < count; i++)
		{
			Path p = pathQueue.Dequeue();
			p.vectorPath.Add(p.startPoint);
			p.vectorPath.Add(p.endPoint);
			if (p.callback != null)
			{
				p.callback(p);
			}
		}
	}
}
