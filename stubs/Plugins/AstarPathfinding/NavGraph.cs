// Stands in for the A* Pathfinding Project's Pathfinding.NavGraph (named by OnGraphDelegate only).
namespace Pathfinding
{
	/// <summary>
	/// A navigation graph. The straight-line stand-in builds none.
	/// </summary>
	public class NavGraph
	{
	}
}
