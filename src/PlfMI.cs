/*
 * Holds a Java class name, static instance slot, orientation flag, and app ID and key.
 */
using UnityEngine;
using Norbeto;

public class PlfMI : MonoBehaviour {
    private const string JavaClassName = "com.norbeto.chl.ChlMi";
    public static PlfMI self;
    public bool isScreenHorizontal;
    public string appid = string.Empty;
    public string appkey = string.Empty;
}
