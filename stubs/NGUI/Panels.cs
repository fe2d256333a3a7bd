// Stands in for NGUI 2.x's panels and cameras: UIPanel, UIDraggablePanel, UIDragPanelContents,
// UIDraggableCamera, UIViewport and UICamera. They hold their state; nothing is drawn and no input
// comes in but what is sent to objects by SendMessage.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	/// <summary>
	/// Widgets that don't move need no update each frame.
	/// </summary>
	public bool widgetsAreStatic;

	/// <summary>
	/// Rebuilds what the panel draws. Nothing is drawn here, so there is nothing to rebuild.
	/// </summary>
	public void Refresh()
	{
	}

	/// <summary>
	/// Brings the panel's widgets up to date for drawing (public in the project's copy). Nothing is
	/// drawn here.
	/// </summary>
	public void UpdateWidgets()
	{
	}
}

public class UIDraggablePanel : MonoBehaviour
{
	// Where the panel stood before it was first scrolled.
	Vector3 mStart;
	bool mHasStart;

	void Start()
	{
		remember();
	}

	/// <summary>
	/// Scrolls back to where the panel started (the project's copy had it).
	/// </summary>
	public void resetPosition()
	{
		remember();
		transform.localPosition = mStart;
	}

	/// <summary>
	/// Scrolls by the offset, in the panel's parent space.
	/// </summary>
	public void MoveRelative(Vector3 relative)
	{
		remember();
		transform.localPosition += relative;
	}

	void remember()
	{
		if (!mHasStart)
		{
			mStart = transform.localPosition;
			mHasStart = true;
		}
	}
}

public class UIDragPanelContents : MonoBehaviour
{
	/// <summary>
	/// The panel a drag scrolls; the first one among the parents when not set.
	/// </summary>
	public UIDraggablePanel draggablePanel;

	/// <summary>
	/// Starts or ends a drag (public in the project's copy). The panel follows each OnDrag and has
	/// no momentum to start or stop, so there is nothing to do.
	/// </summary>
	public void OnPress(bool pressed)
	{
	}

	/// <summary>
	/// Scrolls the panel by the drag (public in the project's copy).
	/// </summary>
	public void OnDrag(Vector2 delta)
	{
		if (draggablePanel == null)
		{
			draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		}
		if (draggablePanel != null)
		{
			draggablePanel.MoveRelative(delta);
		}
	}
}

/// <summary>
/// Drags a camera over a scrolled view. The game's scripts only hold a reference to it.
/// </summary>
public class UIDraggableCamera : MonoBehaviour
{
}

/// <summary>
/// Fits a camera's view between two corner objects.
/// </summary>
public class UIViewport : MonoBehaviour
{
	public Transform topLeft;
	public Transform bottomRight;

	/// <summary>
	/// The camera's size when the view fills the screen.
	/// </summary>
	public float fullSize = 1f;
}

/// <summary>
/// Sends the input events of a camera's view to the objects hit.
/// </summary>
public class UICamera : MonoBehaviour
{
	/// <summary>
	/// The layers whose objects take events from this camera.
	/// </summary>
	public LayerMask eventReceiverMask = -1;
}
