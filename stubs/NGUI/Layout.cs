// Stands in for NGUI 2.x's UIGrid and UITable: they lay their active children out, the grid in a row
// and the table in a column, once started, on Reposition() and on the Update after repositionNow is set.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the grid and the table share: when they lay out, in which order, and scrolling back.
/// </summary>
public abstract class UILayout : MonoBehaviour
{
	/// <summary>
	/// Orders the children by name before laying them out.
	/// </summary>
	public bool sorted;

	/// <summary>
	/// Set to lay out on the next Update.
	/// </summary>
	public bool repositionNow;

	protected bool mStarted;

	/// <summary>
	/// Lays out (public in the project's copy).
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
	/// Lays the active children out, in order. Before Start this only asks for a layout on the
	/// next Update.
	/// </summary>
	public void Reposition()
	{
		if (!mStarted)
		{
			repositionNow = true;
			return;
		}
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf)
			{
				list.Add(t);
			}
		}
		if (sorted)
		{
			list.Sort(delegate(Transform a, Transform b) { return string.Compare(a.name, b.name); });
		}
		layout(list);
	}

	protected abstract void layout(List<Transform> children);

	/// <summary>
	/// Scrolls the draggable panel it sits in back to its start, if there is one (the project's
	/// copy had it).
	/// </summary>
	public void resetPosition()
	{
		UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if (drag != null)
		{
			drag.resetPosition();
		}
	}
}

public class UIGrid : UILayout
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	/// <summary>
	/// Public in the project's copy: the grid waits for Start again before it lays out.
	/// </summary>
	public void Awake()
	{
		mStarted = false;
	}

	/// <summary>
	/// Puts cell i at i cell widths right of the grid's origin; a child keeps its z.
	/// </summary>
	protected override void layout(List<Transform> children)
	{
		for (int i = 0; i < children.Count; ++i)
		{
			children[i].localPosition = new Vector3(cellWidth * i, 0f, children[i].localPosition.z);
		}
	}
}

public class UITable : UILayout
{
	/// <summary>
	/// Sizes each child by the widgets it holds and stacks them downward from the table's origin,
	/// each as tall as it is, with its top left corner at the row's start.
	/// </summary>
	protected override void layout(List<Transform> children)
	{
		float y = 0f;
		foreach (Transform t in children)
		{
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, t);
			Vector3 pos = t.localPosition;
			t.localPosition = new Vector3(pos.x - b.min.x, y + pos.y - b.max.y, pos.z);
			y -= b.size.y;
		}
	}
}
