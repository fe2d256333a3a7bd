using UnityEngine;

/// <summary>
/// Sails round its route for ever, facing the way it goes: the merchant ships the player raids
/// and the birds over the island.
/// </summary>
public class MyTradeShip : MonoBehaviour
{
	public MyTradeRoute route;
	/// <summary>
	/// World units a second along the route.
	/// </summary>
	public float maxSpeed = 1f;
	/// <summary>
	/// How much of a round is done, from 0 up to 1; set to spread ships along the route.
	/// </summary>
	public float finishPercent = 0f;

	void Update()
	{
		float length = route.length;
		if (length <= 0f)
		{
			return;
		}
		finishPercent += maxSpeed * Time.deltaTime / length;
		finishPercent -= Mathf.Floor(finishPercent);
		Vector3 dir;
		transform.position = route.getPoint(finishPercent, out dir);
		dir.y = 0f;
		if (dir.sqrMagnitude > 0f)
		{
			transform.rotation = Quaternion.LookRotation(dir);
		}
	}
}
