/*
 * Base for handlers of a transform dropped onto a collider.
 */
using UnityEngine;

public abstract class MyDragDropContainer : MonoBehaviour
{
	public abstract void OnDropProc(Transform obj,Collider collider);
}
