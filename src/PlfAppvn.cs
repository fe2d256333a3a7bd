/*
 * Component whose constructor stores itself in a static slot, beside two strings.
 */
using UnityEngine;

public class PlfAppvn : MonoBehaviour {
	public static PlfAppvn self;
	public string loginData;
	public string paymentData;

	public PlfAppvn ()
	{
		self = this;
	}

}
