using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sails the explore ship while enabled: straight ahead, turning toward the side of the screen the
/// player holds. A coin the ship comes within reach of is collected, once each time it comes
/// within reach, and a hill within reach ahead stops the ship until it turns away.
/// </summary>
public class ShipController : MonoBehaviour
{
	/// <summary>
	/// World units a second.
	/// </summary>
	public float speed = 8f;
	/// <summary>
	/// Degrees a second.
	/// </summary>
	public float turnSpeed = 90f;
	public float reach = 2f;

	private List<SCellGold> goldsInReach = new List<SCellGold>();
	private List<SCellGold> lastGoldsInReach = new List<SCellGold>();

	void Update()
	{
		if (Input.GetMouseButton(0))
		{
			float side = Input.mousePosition.x < Screen.width / 2f ? -1f : 1f;
			transform.eulerAngles += new Vector3(0f, side * turnSpeed * Time.deltaTime, 0f);
		}
		Vector3 next = transform.position + transform.forward * (speed * Time.deltaTime);
		if (!isHillAt(next))
		{
			transform.position = next;
		}
		collectGolds();
	}

	bool isHillAt(Vector3 pos)
	{
		Transform hills = SExpCfg.self.hillsRoot.transform;
		for (int i = 0; i < hills.childCount; i++)
		{
			Transform hill = hills.GetChild(i);
			if (hill.gameObject.activeSelf && flatDistance(hill.position, pos) <= reach)
			{
				return true;
			}
		}
		return false;
	}

	void collectGolds()
	{
		List<SCellGold> tmp = lastGoldsInReach;
		lastGoldsInReach = goldsInReach;
		goldsInReach = tmp;
		goldsInReach.Clear();
		Transform golds = SExpCfg.self.goldsRoot.transform;
		for (int i = 0; i < golds.childCount; i++)
		{
			SCellGold gold = golds.GetChild(i).GetComponent<SCellGold>();
			if (gold != null && gold.gameObject.activeSelf && flatDistance(gold.transform.position, transform.position) <= reach)
			{
				goldsInReach.Add(gold);
				if (!lastGoldsInReach.Contains(gold))
				{
					gold.collectGold();
				}
			}
		}
	}

	static float flatDistance(Vector3 a, Vector3 b)
	{
		return Vector2.Distance(new Vector2(a.x, a.z), new Vector2(b.x, b.z));
	}
}
