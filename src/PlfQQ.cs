using UnityEngine;
using Norbeto;
using System.Security.Cryptography;

#if UNITY_IPHONE
#endif

public class PlfQQ : MonoBehaviour {
	private const string JavaClassName = "com.norbeto.chl.ChlQQ";

	public static PlfQQ self;
	public bool isTestMode = false;
	public string appid = string.Empty;
	public string appkey = string.Empty;
	private string pay_token = string.Empty;

}
