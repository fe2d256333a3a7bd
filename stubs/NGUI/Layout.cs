// Stands in for NGUI 2.x's UIGrid and UITable: they lay their children out in rows and columns once
// started, on Reposition() and on the Update after repositionNow is set.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	/// <summary>
	/// Horizontal fills a row before the next one starts below; Vertical fills a column before the
	/// next one starts to the right.
	/// </summary>
	public Arrangement arrangement = Arrangement.Horizontal;

	/// <summary>
	/// Cells in a row (or column) before the next one starts; 0 puts them all in one.
	/// </summary>
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	/// <summary>
	/// Orders the children by name before laying them out.
	/// </summary>
	public bool sorted;

	/// <summary>
	/// Leaves inactive children out of the layout.
	/// </summary>
	public bool hideInactive = true;

	/// <summary>
	/// Set to lay the grid out on its next Update.
	/// </summary>
	public bool repositionNow;

	bool mStarted;

	/// <summary>
	/// Public in the project's copy: the grid waits for Start again before it lays out.
	/// </summary>
	public void Awake()
	{
		mStarted = false;
	}

	/// <summary>
	/// Lays the grid out (public in the project's copy).
	/// </summary>
	public void Start()
	{
		mStarted = true;
		Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>
	/// Puts cell i of each line at i cell widths right (or heights down) of the grid's origin; a
	/// child keeps its z. Before Start this only asks for a layout on the next Update.
	/// </summary>
	public void Reposition()
	{
		if (!mStarted)
		{
			repositionNow = true;
			return;
		}
		int x = 0;
		int y = 0;
		foreach (Transform t in layoutChildren(transform, sorted, hideInactive))
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ?
				new Vector3(cellWidth * x, -cellHeight * y, z) :
				new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}

	/// <summary>
	/// Scrolls the draggable panel the grid sits in back to its start (the project's copy had it).
	/// </summary>
	public void resetPosition()
	{
		UIDraggablePanel.resetPosition(gameObject);
	}

	/// <summary>
	/// The children to lay out, in order.
	/// </summary>
	internal static List<Transform> layoutChildren(Transform parent, bool sorted, bool hideInactive)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < parent.childCount; ++i)
		{
			Transform t = parent.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf)
			{
				list.Add(t);
			}
		}
		if (sorted)
		{
			list.Sort(delegate(Transform a, Transform b) { return string.Compare(a.name, b.name); });
		}
		return list;
	}
}

public class UITable : MonoBehaviour
{
	/// <summary>
	/// Children in a row before the next row starts; 0 puts them all in one row.
	/// </summary>
	public int columns = 1;

	/// <summary>
	/// Orders the children by name before laying them out.
	/// </summary>
	public bool sorted;

	/// <summary>
	/// Leaves inactive children out of the layout.
	/// </summary>
	public bool hideInactive = true;

	/// <summary>
	/// Set to lay the table out on its next Update.
	/// </summary>
	public bool repositionNow;

	bool mStarted;

	/// <summary>
	/// Lays the table out (public in the project's copy).
	/// </summary>
	public void Start()
	{
		mStarted = true;
		Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>
	/// Sizes each child by the widgets it holds and packs them from the table's origin rightward and
	/// downward: a column is as wide as its widest child, a row as tall as its tallest, and each child
	/// sits at the top left of its cell. Before Start this only asks for a layout on the next Update.
	/// </summary>
	public void Reposition()
	{
		if (!mStarted)
		{
			repositionNow = true;
			return;
		}
		List<Transform> list = UIGrid.layoutChildren(transform, sorted, hideInactive);
		int cols = columns > 0 ? columns : Mathf.Max(list.Count, 1);
		Bounds[] bounds = new Bounds[list.Count];
		float[] widths = new float[cols];
		float[] heights = new float[(list.Count + cols - 1) / cols];
		for (int i = 0; i < list.Count; ++i)
		{
			bounds[i] = NGUIMath.CalculateRelativeWidgetBounds(transform, list[i]);
			widths[i % cols] = Mathf.Max(widths[i % cols], bounds[i].size.x);
			heights[i / cols] = Mathf.Max(heights[i / cols], bounds[i].size.y);
		}
		float x = 0f;
		float y = 0f;
		for (int i = 0; i < list.Count; ++i)
		{
			Vector3 pos = list[i].localPosition;
			list[i].localPosition = new Vector3(x + pos.x - bounds[i].min.x, y + pos.y - bounds[i].max.y, pos.z);
			x += widths[i % cols];
			if (i % cols == cols - 1)
			{
				x = 0f;
				y -= heights[i / cols];
			}
		}
	}

	/// <summary>
	/// Scrolls the draggable panel the table sits in back to its start (the project's copy had it).
	/// </summary>
	public void resetPosition()
	{
		UIDraggablePanel.resetPosition(gameObject);
	}
}
