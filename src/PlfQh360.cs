/*
 * Holds payment settings: Java class name, access token, notify URI, exchange rate and app name,
 * all as strings.
 */
using UnityEngine;

public class PlfQh360 : MonoBehaviour {
	private const string JavaClassName = "com.norbeto.chl.ChlQh360";
    public static PlfQh360 self;

    public string accessToken = string.Empty;
	public string notifyUri = "http://203.0.113.10:10000/payQH360";
    public string exchangeRate = "16";  // 兑换金额 金额/此数额
    public string appName = "海岛大作战";


}
