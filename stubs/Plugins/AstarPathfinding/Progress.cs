// Stands in for the A* Pathfinding Project's Pathfinding.Progress (named by OnScanStatus only).
namespace Pathfinding
{
	/// <summary>
	/// The progress of a graph scan. The straight-line stand-in has no scan to report on.
	/// </summary>
	public struct Progress
	{
	}
}
