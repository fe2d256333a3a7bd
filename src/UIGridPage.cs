using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A row of pages, one cellWidth apart, that turns one page at a time. The page views are the
/// UIDragPageContents children; they are reused, so a few views serve any number of pages: the
/// page in view gets refreshCurrent, the pages beside it get init so they show while dragging.
/// </summary>
public class UIGridPage : MonoBehaviour
{
	public float cellWidth = 800f;
	/// <summary>
	/// A drag longer than this share of a page turns the page when released.
	/// </summary>
	public float turnRate = 0.15f;
	public int currCell;

	private ArrayList data;
	private float dragX;

	/// <summary>
	/// data holds one entry per page; index is the page shown first.
	/// </summary>
	public void init(ArrayList data, int index)
	{
		this.data = data;
		moveTo(index);
	}

	/// <summary>
	/// cell is clamped to the pages there are, and currCell follows it.
	/// </summary>
	public void moveTo(int cell)
	{
		currCell = Mathf.Clamp(cell, 0, data.Count - 1);
		List<UIDragPageContents> views = new List<UIDragPageContents>();
		for (int i = 0; i < transform.childCount; i++)
		{
			UIDragPageContents v = transform.GetChild(i).GetComponent<UIDragPageContents>();
			if (v != null)
			{
				views.Add(v);
			}
		}
		// The page in view is set last, so with fewer than three views it keeps the shared view.
		int[] order = { currCell - 1, currCell + 1, currCell };
		for (int i = 0; i < order.Length && views.Count > 0; i++)
		{
			int page = order[i];
			if (page < 0 || page >= data.Count)
			{
				continue;
			}
			UIDragPageContents view = views[page % views.Count];
			view.transform.localPosition = new Vector3(page * cellWidth, 0, 0);
			if (page == currCell)
			{
				view.refreshCurrent(page, data[page]);
			}
			else
			{
				view.init(data[page]);
			}
		}
		Vector3 pos = transform.localPosition;
		pos.x = -currCell * cellWidth;
		transform.localPosition = pos;
	}

	public void onPress(bool pressed)
	{
		if (pressed)
		{
			dragX = 0;
			return;
		}
		if (dragX < -cellWidth * turnRate)
		{
			moveTo(currCell + 1);
		}
		else if (dragX > cellWidth * turnRate)
		{
			moveTo(currCell - 1);
		}
		else
		{
			moveTo(currCell);
		}
	}

	/// <summary>
	/// The row follows the finger sideways until the release.
	/// </summary>
	public void onDrag(Vector2 delta)
	{
		dragX += delta.x;
		transform.localPosition += new Vector3(delta.x, 0, 0);
	}
}
