/*
 * Demo click handlers hide the top panel or show a demo panel found by name, which plays its
 * effects on show and hide.
 */
using UnityEngine;
using AnimationOrTween;
public class UIEffectDemo : MonoBehaviour {

	void OnClickHide ()
	{
		NPanelManager.hideTopPanel();

		
	}
	
	void OnClickShow () 
	{
		NPanelManager.showTopPanel(
			UIPanelDemo.self()
			);
	}
	
}
public class UIPanelDemo : NAbsPanel {

	public static UIPanelDemo self()
	{
		// Gives null if the lookup finds no panel or a panel of another type.
		return NPanelManager.getPanel("PanelDemo") as UIPanelDemo ; 
	}
	public override void refreshPanel()
	{
		
	}
	public override void procNetwork(NAbsPanel.OnNetWorkData data)
	{
		
	}
	public override void hidePanel()
	{
		hideWithEffect(false);
	}
	public override void showPanel(){
		showWithEffect();
	}
}
