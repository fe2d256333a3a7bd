using UnityEngine;

/// <summary>
/// Sits on the object a list scrolls by moving (its draggable panel, or the grid itself) and
/// scrolls it so that a given cell comes to that object's origin at rest, the middle of the view.
/// </summary>
public class UIMoveToCell : MonoBehaviour
{
	private Vector3 restPosition;

	void Awake()
	{
		restPosition = transform.localPosition;
	}

	/// <summary>
	/// cell is any object under this one.
	/// </summary>
	public void moveTo(GameObject cell)
	{
		Vector3 offset = Vector3.Scale(transform.InverseTransformPoint(cell.transform.position), transform.localScale);
		Vector3 pos = restPosition - offset;
		pos.z = restPosition.z;
		transform.localPosition = pos;
	}
}
