/*
 * Shows or hides the second and third bird groups according to the showAllEffect setting.
 */
using UnityEngine;

public class SBirdes : MonoBehaviour {
	public GameObject birde1;
	public GameObject birde2;
	public GameObject birde3;

	public static SBirdes self;
	public SBirdes() {
		self = this;
	}

	/// <summary>
	/// The first bird group is never changed here.
	/// </summary>
	public void init(){
		if (Cfg.self.showAllEffect) {
			NGUITools.SetActive (birde2, true);
			NGUITools.SetActive (birde3, true);
		}else{
			NGUITools.SetActive (birde2, false);
			NGUITools.SetActive (birde3, false);
		}
	}
}
