/*
 * Drag-and-drop container whose drop handler deliberately does nothing.
 */
using UnityEngine;

public class GridSurface : MyDragDropContainer
{
	public GridSurface()
	{
	}

	public override void OnDropProc(Transform obj, Collider collider)
	{
	}
}
