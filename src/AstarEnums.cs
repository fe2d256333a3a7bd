/*
 * Declares callback delegate signatures and option enums for the pathfinding code, covering path
 * states, heuristics, debug display, logging, graph update threading and thread counts.
 */
using UnityEngine;

/// <summary>
/// Takes a path and the current position and returns an array of positions.
/// </summary>
public delegate Vector3[] GetNextTargetDelegate(Pathfinding.Path p, Vector3 currentPosition);
public delegate void NodeDelegate(Pathfinding.GraphNode node);
public delegate void OnGraphDelegate(Pathfinding.NavGraph graph);
public delegate void OnPathDelegate(Pathfinding.Path p);
public delegate void OnScanDelegate(AstarPath script);
public delegate void OnScanStatus(Pathfinding.Progress progress);
public delegate void OnVoidDelegate();

public enum ConnectionType
{
	Connection = 0,
	ModifyNode = 1,
}

public enum GraphDebugMode
{
	Areas = 0,
	G = 1,
	H = 2,
	F = 3,
	Penalty = 4,
	Connections = 5,
	Tags = 6,
}

public enum GraphUpdateThreading
{
	UnityThread = 0,
	SeparateThread = 1,
	SeparateAndUnityInit = 2,
}

public enum Heuristic
{
	Manhattan = 0,
	DiagonalManhattan = 1,
	Euclidean = 2,
	None = 3,
}

public enum PathCompleteState
{
	NotCalculated = 0,
	Error = 1,
	Complete = 2,
	Partial = 3,
}

public enum PathLog
{
	None = 0,
	Normal = 1,
	Heavy = 2,
	InGame = 3,
	OnlyErrors = 4,
}

public enum PathState
{
	Created = 0,
	PathQueue = 1,
	Processing = 2,
	ReturnQueue = 3,
	Returned = 4,
}

/// <summary>
/// Negative values pick an automatic mode; zero and positive values give an explicit count, from
/// None up to Eight.
/// </summary>
public enum ThreadCount
{
	AutomaticLowLoad = -1,
	AutomaticHighLoad = -2,
	None = 0,
	One = 1,
	Two = 2,
	Three = 3,
	Four = 4,
	Five = 5,
	Six = 6,
	Seven = 7,
	Eight = 8,
}
