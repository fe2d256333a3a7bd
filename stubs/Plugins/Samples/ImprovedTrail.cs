// Stands in for the ImprovedTrail trail-renderer effect script.
using UnityEngine;

/// <summary>
/// A fading trail behind its object; alpha is its opacity. Nothing is drawn under the stand-in.
/// </summary>
public class ImprovedTrail : MonoBehaviour
{
	public float alpha = 1f;
}
