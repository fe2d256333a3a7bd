using UnityEngine;

/// <summary>
/// The island camera's event camera. While a finger (or the mouse button) is down it casts a ray
/// from the touch into the scene on the layers it takes events from, and keeps the hit in lastHit:
/// the ground point a building is dragged to, the spot a tap on the background means.
/// </summary>
public class MyMainCamera : UICamera
{
	public static RaycastHit lastHit;

	void Update()
	{
		Vector3 touch;
		if (Input.touchCount > 0)
		{
			touch = Input.GetTouch(0).position;
		}
		else if (Input.GetMouseButton(0))
		{
			touch = Input.mousePosition;
		}
		else
		{
			return;
		}
		Ray ray = camera.ScreenPointToRay(touch);
		RaycastHit hit;
		if (Physics.Raycast(ray.origin, ray.direction, out hit, camera.farClipPlane, eventReceiverMask))
		{
			lastHit = hit;
		}
	}
}
