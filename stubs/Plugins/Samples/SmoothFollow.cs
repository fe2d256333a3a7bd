// Stands in for Unity's Standard Assets camera script SmoothFollow.
using UnityEngine;

/// <summary>
/// Keeps the camera distance behind and height above its target, looking at it.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;

	void LateUpdate()
	{
		if (target == null)
		{
			return;
		}
		transform.position = target.position - target.forward * distance + Vector3.up * height;
		transform.LookAt(target);
	}
}
