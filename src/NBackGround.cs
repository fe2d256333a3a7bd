/*
 * On Awake, divides the object's x and y scale by NZoomedUI.zoomValue and sets its z scale to 0.
 */
using UnityEngine;

public class NBackGround : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		Vector3 scale = this.transform.localScale;
		Vector3 nscale = scale*NZoomedUI.zoomValue;
		// The offset is (zoom - 1) / zoom, so the result is scale / zoom; zoom 2 with scale 1
		// gives nscale 2, offset 0.5 and final 0.5.
		float offsetScaleX= (nscale.x - scale.x)/nscale.x;
		float offsetScaleY= (nscale.y - scale.y)/nscale.y;
		Vector3 finalScale =new Vector3(scale.x*(1-offsetScaleX),scale.y*(1-offsetScaleY),0); 
		this.transform.localScale = finalScale;
	}
}
