/*
 * Holds a Java class name constant and a static instance slot.
 */
using UnityEngine;
using Norbeto;

public class PlfAiyouxi : MonoBehaviour {
	private const string JavaClassName = "com.norbeto.chl.ChlAiyouxi";
	public static PlfAiyouxi self;

}
