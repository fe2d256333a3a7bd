using UnityEngine;

/// <summary>
/// The screen-wide touch area that moves the island camera: a one-finger drag pans the camera's
/// look-at target over the ground, two fingers pinch to zoom and twist to turn it. The camera
/// follows the target from SmoothFollow's distance, which is the zoom. Disabled (enabled false) it
/// ignores touches; canMove, canScale and canRotation switch each gesture.
/// </summary>
public class MyUIDragObject : MonoBehaviour
{
	public static MyUIDragObject self;

	public bool canMove = true;
	public bool canScale = true;
	public bool canRotation = true;
	/// <summary>
	/// Asked before each pan with the zoom, the move and the target; false refuses the move.
	/// </summary>
	public CanMoveDelaget canMoveDelegate;

	/// <summary>
	/// World units moved per screen pixel, per unit of camera distance.
	/// </summary>
	public float moveSpeed = 0.002f;
	/// <summary>
	/// Camera distance change per pixel of pinch.
	/// </summary>
	public float scaleSpeed = 0.05f;
	public float minDistance = 20f;
	public float maxDistance = 70f;

	public MyUIDragObject()
	{
		self = this;
	}

	/// <summary>
	/// The ground follows the finger: the target moves against the drag, along the ground plane
	/// as the camera sees it.
	/// </summary>
	void OnDrag(Vector2 delta)
	{
		if (!enabled || !canMove || Input.touchCount > 1)
		{
			return;
		}
		Transform target = Cfg.self.s_CameraLookAtTarget.transform;
		SmoothFollow sf = Cfg.self.s_MainCamera.GetComponent<SmoothFollow>();
		Vector3 right = target.right;
		right.y = 0;
		Vector3 forward = target.forward;
		forward.y = 0;
		Vector3 toPos = -(right.normalized * delta.x + forward.normalized * delta.y) * moveSpeed * sf.distance;
		if (canMoveDelegate == null || canMoveDelegate(sf.distance, toPos, target))
		{
			target.position += toPos;
		}
	}

	void Update()
	{
		if (Input.touchCount != 2)
		{
			return;
		}
		Touch t0 = Input.GetTouch(0);
		Touch t1 = Input.GetTouch(1);
		Vector2 from = (t1.position - t1.deltaPosition) - (t0.position - t0.deltaPosition);
		Vector2 to = t1.position - t0.position;
		if (canScale)
		{
			procScaler((from.magnitude - to.magnitude) * scaleSpeed);
		}
		if (canRotation)
		{
			float turn = (Mathf.Atan2(from.y, from.x) - Mathf.Atan2(to.y, to.x)) * Mathf.Rad2Deg;
			Cfg.self.s_CameraLookAtTarget.transform.localEulerAngles += new Vector3(0, turn, 0);
		}
	}

	/// <summary>
	/// Moves the camera delta farther (negative: nearer), kept within minDistance..maxDistance;
	/// procScaler(0) only brings a distance set elsewhere back into that range.
	/// </summary>
	public void procScaler(float delta)
	{
		SmoothFollow sf = Cfg.self.s_MainCamera.GetComponent<SmoothFollow>();
		float d = Mathf.Clamp(sf.distance + delta, minDistance, maxDistance);
		sf.distance = d;
		sf.height = d;
	}
}
