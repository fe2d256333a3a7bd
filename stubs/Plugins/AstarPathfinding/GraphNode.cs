// Stands in for the A* Pathfinding Project's Pathfinding.GraphNode (named by NodeDelegate only).
namespace Pathfinding
{
	/// <summary>
	/// A node of a graph. The straight-line stand-in builds no graphs, so none is ever made.
	/// </summary>
	public class GraphNode
	{
	}
}
