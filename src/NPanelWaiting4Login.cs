/*
 * Counts down a login wait in seconds, redrawing the label each second and hiding the top panel
 * once it reaches zero.
 */
using UnityEngine;

public class NPanelWaiting4Login : NAbsPanel {
	public const string pName = "PanelWaiting4Login";
	public UILabel LabelCooldown;

	long waitingS;

	public static NPanelWaiting4Login self() {
		return NPanelManager.getPanel(pName) as NPanelWaiting4Login;
	}

	public void init(long waitingS) {
		this.waitingS = waitingS;
	}

	public override void refreshPanel() {
		// Stops any running countdown, so a second refresh does not start a parallel chain of
		// ticks.
		CancelInvoke("cooldown");
		cooldown();
	}

	void cooldown() {
		if (waitingS > 0) {
			// The value is multiplied by 1000 to give milliseconds to the formatter.
			LabelCooldown.text = DateEx.ToTime2(waitingS * 1000);
			--waitingS;
			Invoke("cooldown", 1);
		} else {
			NPanelManager.hideTopPanel();
		}
	}

	public override void procNetwork(OnNetWorkData data) {
		
	}
	public override bool hideSelfOnKeyBack() {
		return false;
	}
}
