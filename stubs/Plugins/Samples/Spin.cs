// Stands in for the sample script Spin (with the play call of the project's copy).
using UnityEngine;

/// <summary>
/// Turns its object at a number of rotations per second per axis until it has turned the angle
/// asked for, then calls back.
/// </summary>
public class Spin : MonoBehaviour
{
	private Vector3 degreesPerSecond;
	private float degreesLeft;
	private DelegateWithParam onFinished;

	/// <summary>
	/// Starts turning by rotationsPerSecond until the object has turned by angle (degrees).
	/// </summary>
	public void play(Vector3 rotationsPerSecond, Vector3 angle, DelegateWithParam onFinished)
	{
		degreesPerSecond = rotationsPerSecond * 360f;
		degreesLeft = angle.magnitude;
		this.onFinished = onFinished;
	}

	void Update()
	{
		if (degreesLeft <= 0 || degreesPerSecond == Vector3.zero)
		{
			return;
		}
		Vector3 step = degreesPerSecond * Time.deltaTime;
		if (step.magnitude >= degreesLeft)
		{
			step = step.normalized * degreesLeft;
		}
		degreesLeft -= step.magnitude;
		transform.Rotate(step);
		if (degreesLeft <= 0 && onFinished != null)
		{
			onFinished(this);
		}
	}
}
