using UnityEngine;

/// <summary>
/// Moves its object straight to a point, where no path is needed: flying units, balloons, traps,
/// units stepping ashore and panels sliding in. onMove is called every frame on the way and
/// onArrive once the object is within range of the point; both get this mover. It moves only
/// while enabled, so disabling it pauses the move.
/// </summary>
public class MyReposition : MonoBehaviour
{
	public enum RepsositionType
	{
		/// <summary>
		/// Turns to face the way it goes on the ground plane.
		/// </summary>
		move = 0,
		/// <summary>
		/// Keeps its facing, as when rising straight up.
		/// </summary>
		up = 1,
	}

	/// <summary>
	/// Units a second.
	/// </summary>
	public float speed = 1f;
	/// <summary>
	/// Added to the point, so units sent to one point don't end on one spot; the short
	/// repositionNow uses the one last given.
	/// </summary>
	public Vector3 offset = Vector3.zero;
	/// <summary>
	/// Where the current move ends, offset included.
	/// </summary>
	public Vector3 mToPos;
	public bool isMoveNow = false;

	private float range;
	private DelegateWithParam onMove;
	private DelegateWithParam onArrive;
	private RepsositionType type;
	private bool isWorld = true;

	public void repositionNow(Vector3 toPos, float range, DelegateWithParam onMove, DelegateWithParam onArrive)
	{
		repositionNow(toPos, range, onMove, onArrive, offset, RepsositionType.move);
	}

	/// <summary>
	/// isWorld false moves in the parent's space without turning, as a panel slides into place.
	/// </summary>
	public void repositionNow(Vector3 toPos, float range, DelegateWithParam onMove, DelegateWithParam onArrive, Vector3 offset, RepsositionType type, bool isWorld = true)
	{
		this.offset = offset;
		mToPos = toPos + offset;
		this.range = range;
		this.onMove = onMove;
		this.onArrive = onArrive;
		this.type = type;
		this.isWorld = isWorld;
		isMoveNow = true;
	}

	/// <summary>
	/// Moves all the way to the point, then calls onArrive.
	/// </summary>
	public void repositionNow(Vector3 toPos, DelegateWithParam onArrive, Vector3 offset, RepsositionType type, bool isWorld)
	{
		repositionNow(toPos, 0f, null, onArrive, offset, type, isWorld);
	}

	/// <summary>
	/// Ends the move without calling onArrive.
	/// </summary>
	public void stop()
	{
		isMoveNow = false;
		onMove = null;
		onArrive = null;
	}

	void Update()
	{
		if (!isMoveNow)
		{
			return;
		}
		Vector3 pos = isWorld ? transform.position : transform.localPosition;
		Vector3 way = mToPos - pos;
		float dis = way.magnitude;
		float step = speed * Time.deltaTime;
		pos = dis > step ? pos + way * (step / dis) : mToPos;
		if (isWorld)
		{
			transform.position = pos;
			way.y = 0f;
			if (type == RepsositionType.move && way.sqrMagnitude > 0f)
			{
				transform.rotation = Quaternion.LookRotation(way);
			}
		}
		else
		{
			transform.localPosition = pos;
		}

		if (Vector3.Distance(pos, mToPos) <= range)
		{
			// Cleared first, as the callback often sends the object on again.
			DelegateWithParam arrive = onArrive;
			stop();
			if (arrive != null)
			{
				arrive(this);
			}
		}
		else if (onMove != null)
		{
			onMove(this);
		}
	}
}
