/*
 * Answers a click with a "FunctionNotOpen" alert; each new instance stores itself in the static
 * self.
 */
using UnityEngine;

public class SMonsterDoor : UIEventListener {
	public static SMonsterDoor self ;
	
	public SMonsterDoor(){
		self = this;
	}
	void OnClick()
	{
		NAlertTxt.add(Utl.getLocString("FunctionNotOpen"),Color.red,1);
	}
}
