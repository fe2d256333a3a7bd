// Stands in for Unity's Procedural Examples script LightningBolt.
using UnityEngine;

/// <summary>
/// A lightning bolt from its object to target. Nothing is drawn under the stand-in.
/// </summary>
public class LightningBolt : MonoBehaviour
{
	public Transform target;
}
