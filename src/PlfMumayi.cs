/*
 * Holds a static instance slot, a debug flag, a game name and key.
 */
using UnityEngine;

public class PlfMumayi : MonoBehaviour {
	public static PlfMumayi self;
    public bool _debugMode = false;
    public string gameName = string.Empty;
    public string _appkey = string.Empty;
}
