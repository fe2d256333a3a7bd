/*
 * Extends IABAndroidEventListener with a Java class name, static instance slot, and public key
 * string.
 */
using Norbeto;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class PlfGooglePlay : IABAndroidEventListener
{
    private const string JavaClassName = "com.norbeto.iab.MainActivityWithIAB";
    public static PlfGooglePlay self;
    public string publicKey = string.Empty;
}
