/*
 * Holds a Java class name, a static instance slot, and app ID and secret.
 */
using Norbeto;
using UnityEngine;

public class PlfTYKJ : MonoBehaviour {
    private const string JavaClassName = "com.norbeto.chl.ChlTY";

    public static PlfTYKJ self;

    public string appid = string.Empty;
	public string appsecret = string.Empty;
}
