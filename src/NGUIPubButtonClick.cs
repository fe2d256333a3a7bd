/*
 * Click handler configured in the inspector: it can send a named message to a receiver, then push
 * a panel onto the top-panel stack and pop the current top panel.
 */
using UnityEngine;

public class NGUIPubButtonClick : UIEventListener {

	public GameObject eventReceiver;
	public string functionName = string.Empty;
	public string argument;
	public NAbsPanel showPanel;
	public NAbsPanel hidePanel;
	
	void OnClick ()
	{
		// The message goes out only in play mode with a receiver and a method name; a receiver
		// without that method raises no error.
		if (!string.IsNullOrEmpty(functionName) && Application.isPlaying && eventReceiver != null) { 
			if (argument == null)
			{
				eventReceiver.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
			}else{
				eventReceiver.SendMessage(functionName, argument, SendMessageOptions.DontRequireReceiver);	
			}
		}
		if (showPanel!=null){
			NPanelManager.showTopPanel(showPanel);	
		}
		// hidePanel works only as a switch: hideTopPanel pops whatever is on top, which need not
		// be this panel.
		if (hidePanel!=null){
			NPanelManager.hideTopPanel();
		}
	}
		
}
