// Stands in for the Norbeto store billing plug-in's Norbeto.IABAndroidEventListener.
using UnityEngine;

namespace Norbeto
{
	/// <summary>
	/// Listens for the Android store's billing events. There is no store on this platform, so it
	/// never reports a purchase.
	/// </summary>
	public class IABAndroidEventListener : MonoBehaviour
	{
	}
}
