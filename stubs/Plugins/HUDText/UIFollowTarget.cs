// Stands in for the HUDText plug-in's UIFollowTarget (with the setTarget/setCamera calls of the
// project's copy).
using UnityEngine;

/// <summary>
/// Keeps a UI object over the screen spot of a target seen by the game camera.
/// </summary>
public class UIFollowTarget : MonoBehaviour
{
	public Transform target;
	public Camera gameCamera;
	public Camera uiCamera;
	private Vector3 offset;

	/// <summary>
	/// Follows target, offset by offset in world space.
	/// </summary>
	public void setTarget(Transform target, Vector3 offset)
	{
		this.target = target;
		this.offset = offset;
	}

	public void setCamera(Camera gameCamera, Camera uiCamera)
	{
		this.gameCamera = gameCamera;
		this.uiCamera = uiCamera;
	}

	public void Update()
	{
		if (target == null || gameCamera == null || uiCamera == null)
		{
			return;
		}
		Vector3 pos = gameCamera.WorldToViewportPoint(target.position + offset);
		pos = uiCamera.ViewportToWorldPoint(pos);
		pos.z = 0f;
		transform.position = pos;
	}
}
