/*
 * Holds one global instance that shows a scroll viewport bounded by two corner transforms,
 * together with its table, scaled to the UI zoom.
 */
using UnityEngine;

public class NView4Scroll : MonoBehaviour{
	public static NView4Scroll self = null;
	public UIViewport viewPort;
	public UIDraggableCamera draggabelCamera;
	
	GameObject table;
	string panelName = string.Empty;

	public NView4Scroll() {
		// Each new instance replaces self.
		self = this;
	}

	void Start() {
		// fullSize is the inverse of the zoom, so a zoom of 2 gives 0.5. A zoom of zero or less
		// falls back to 1, which avoids dividing by zero.
		if (NZoomedUI.zoomValue > 0) {
			viewPort.fullSize = 1f/NZoomedUI.zoomValue;
		} else {
			viewPort.fullSize=1;
		}
	}
	
	public void show(string panelName, GameObject table, Transform topLeft, Transform bottomRight) {
		if (NZoomedUI.zoomValue > 0) {
			viewPort.fullSize = 1f/NZoomedUI.zoomValue;
		} else {
			viewPort.fullSize=1;
		}

		this.table = table;
		this.panelName = panelName;
		viewPort.topLeft = topLeft;
		viewPort.bottomRight = bottomRight;
		NGUITools.SetActive(viewPort.gameObject, true);
		NGUITools.SetActive(table, true);
	}

	public void hide() {
		NGUITools.SetActive(viewPort.gameObject, false);
		NGUITools.SetActive(table, false);
	}


}
