/*
 * Extends the NGUI button message so a click can also hide or show a top panel and close the guide
 * mask, and forwards drag deltas to the target.
 */
using UnityEngine;

[AddComponentMenu("NGUI/My Button Message")]
public class MyButtonMessage : UIButtonMessage
{
	UIButtonMessage super;
	public bool hideTopPanel=false;
	public NAbsPanel showTopPanel=null;
	public string OnDragCallback = "OnDragCallback";

	void Start () {
		if (super != null) return;
		super = this;
	}

	void OnClick() {
		Start();
		super.OnClick();

		if (hideTopPanel) {
			NPanelManager.hideTopPanel();
		}

		if (showTopPanel!=null) {
			NPanelManager.showTopPanel(showTopPanel);
		}
		if (!GlVar.newGuidMode) {
			if (NPanelGuidMask.self.isActive) {
				// The guide mask stays open when the clicked object is named "Leakage".
				if (!gameObject.name.Equals("Leakage")) {
					NPanelGuidMask.self.hidePanel();
				}
			}
		}
	}

	void OnDrag (Vector2 delta)
	{
		// Sent with DontRequireReceiver, so a target without that method is skipped.
		if (target != null && !string.IsNullOrEmpty(OnDragCallback))
			target.SendMessage(OnDragCallback, delta, UnityEngine.SendMessageOptions.DontRequireReceiver);
	}

}
