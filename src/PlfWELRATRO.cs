/*
 * Holds a Java class name and a login SDK flag; the constructor stores itself in self.
 */
using UnityEngine;
using Norbeto;

public class PlfWELRATRO : MonoBehaviour {
	private const string JavaClassName = "com.norbeto.chl.ChlFA";

	public static PlfWELRATRO self;
	public bool isUseLoginSDK = true;

	public PlfWELRATRO ()
	{
		self = this;
	}

}
