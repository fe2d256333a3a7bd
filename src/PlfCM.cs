/*
 * Holds a Java class name, a static instance slot, and app credentials.
 */
using UnityEngine;
using Norbeto;

public class PlfCM : MonoBehaviour {
	private const string JavaClassName = "com.norbeto.chl.ChlCM";

	public static PlfCM self;
	public string appid = string.Empty;
	public string appkey = string.Empty;
}
