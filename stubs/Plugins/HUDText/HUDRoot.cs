// Stands in for the HUDText plug-in's HUDRoot (the root object HUD elements are put under).
using UnityEngine;

/// <summary>
/// Makes its object the root that HUD text and bars are parented to.
/// </summary>
public class HUDRoot : MonoBehaviour
{
	public static GameObject go;

	void Awake()
	{
		go = gameObject;
	}
}
