/*
 * Each time the object is enabled, sets the static self references of the shared alert text,
 * alert, hot wheel and notice panels from its inspector fields.
 */
using UnityEngine;

public class NPanelPublic : MonoBehaviour {

	public NAlertTxt alertTxt;
	public NPanelAlert panelAlert;
	public NHotWheel hotWheel;
	public NPanelNotice panelNotice;
	
	void OnEnable(){
		reset();	
	}
	
	public void reset()
	{
		NAlertTxt.self = alertTxt;
		NPanelAlert.self = panelAlert;
		NHotWheel.self = hotWheel;
		NPanelNotice.self = panelNotice;
	}
}
