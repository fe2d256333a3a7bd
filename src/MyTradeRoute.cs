using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A closed route of straight legs through its key nodes, sailed by MyTradeShip (merchant ships,
/// birds). The nodes are offsets from the route's own position, in order; the last leg runs back
/// to the first node.
/// </summary>
public class MyTradeRoute : MonoBehaviour
{
	public List<Vector3> KeyTradeRouteNodes = new List<Vector3>();
	/// <summary>
	/// Set when the key nodes have changed: the legs are measured again before the route is next
	/// sailed.
	/// </summary>
	public bool mRebuild = true;

	private List<Vector3> undoNodes;
	// The route's length up to each key node, and its whole length last.
	private List<float> lengths = new List<float>();

	/// <summary>
	/// Keeps the key nodes as they are, to come back if a change leaves too few for a route.
	/// </summary>
	public void UndoAdd()
	{
		undoNodes = new List<Vector3>(KeyTradeRouteNodes);
	}

	/// <summary>
	/// Takes the changed key nodes as the route; with fewer than two there is no route, and the
	/// nodes kept by UndoAdd come back.
	/// </summary>
	public void resetKeyTradeRouteNodes()
	{
		if (KeyTradeRouteNodes.Count < 2 && undoNodes != null)
		{
			KeyTradeRouteNodes.Clear();
			KeyTradeRouteNodes.AddRange(undoNodes);
		}
		mRebuild = true;
	}

	/// <summary>
	/// The whole length in world units; 0 when there is no route.
	/// </summary>
	public float length
	{
		get
		{
			rebuild();
			return lengths.Count > 1 ? lengths[lengths.Count - 1] : 0f;
		}
	}

	/// <summary>
	/// The world point at the share of the route given (0 the first node, 1 round to it again),
	/// and the way the route runs there. Only for a route of some length.
	/// </summary>
	public Vector3 getPoint(float percent, out Vector3 dir)
	{
		float at = percent * length;
		int count = KeyTradeRouteNodes.Count;
		int i = 0;
		while (i < count - 1 && lengths[i + 1] <= at)
		{
			i++;
		}
		Vector3 from = KeyTradeRouteNodes[i];
		Vector3 to = KeyTradeRouteNodes[(i + 1) % count];
		float leg = lengths[i + 1] - lengths[i];
		dir = to - from;
		return transform.position + (leg > 0f ? from + dir * ((at - lengths[i]) / leg) : from);
	}

	void rebuild()
	{
		if (!mRebuild)
		{
			return;
		}
		mRebuild = false;
		lengths.Clear();
		int count = KeyTradeRouteNodes.Count;
		if (count < 2)
		{
			return;
		}
		float len = 0f;
		lengths.Add(len);
		for (int i = 0; i < count; i++)
		{
			len += Vector3.Distance(KeyTradeRouteNodes[i], KeyTradeRouteNodes[(i + 1) % count]);
			lengths.Add(len);
		}
	}
}
