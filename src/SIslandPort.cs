/*
 * Shows and hides an island port together with its separate shadow object, and can hide the ship
 * for 1.5 seconds before bringing it back.
 */
using UnityEngine;

public class SIslandPort : MonoBehaviour
{
	public Transform pointStart;
	public Transform pointEnd;
	public Transform ship;
	public GameObject shadow;
	private Transform tr;
	public Transform transform{
		get{ 
			if(tr == null) tr = gameObject.transform; 
			return tr;
		}
	}
	
	public void hidShip(){
		NGUITools.SetActive((ship.gameObject), false);
		// Invoke finds reShowShip by name, so renaming that method stops the ship from
		// reappearing.
		Invoke("reShowShip", 1.5f);
	}
	void reShowShip(){
		NGUITools.SetActive((ship.gameObject), true);
	}
	
	public void hideSelf(){
		NGUITools.SetActive(gameObject, false);
		NGUITools.SetActive(shadow, false);
	}
	public void showSelf(){

		NGUITools.SetActive(gameObject, true);
		NGUITools.SetActive(shadow, true);
	}
}
