/*
 * Holds a Java class name, static instance slot, and string settings for company, game and pay
 * callback.
 */
using UnityEngine;
using Norbeto;

public class PlfWO : MonoBehaviour {
	private const string JavaClassName = "com.norbeto.chl.ChlWO";

	public static PlfWO self;
	public string appid = string.Empty;
	public string cpCode;
	public string cpid;
	public string company;
	public string phone;
	public string game;
	public string payCallbackUrl;



}
