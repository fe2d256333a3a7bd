// Stands in for the sample script LookAtTarget.
using UnityEngine;

/// <summary>
/// Keeps its object turned toward target.
/// </summary>
public class LookAtTarget : MonoBehaviour
{
	public Transform target;

	void LateUpdate()
	{
		if (target == null)
		{
			return;
		}
		Vector3 dir = target.position - transform.position;
		if (dir.sqrMagnitude > 0f)
		{
			transform.rotation = Quaternion.LookRotation(dir);
		}
	}
}
