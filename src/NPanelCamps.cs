/*
 * A camp-choice panel with three camp ids. Both refreshPanel and OnSelectCamps go through
 * showCamps, which sets the feature sprite, places and flips the info box, and loads the localized
 * name and description for that id. campsID holds the last selection. OK closes this panel and
 * opens the main panel, and the back key does not hide it.
 */
using UnityEngine;

public class NPanelCamps : NAbsPanel
{
	
	/// <summary>
	/// The camp shown when the panel refreshes before any selection has been made.
	/// </summary>
	private int campsID = 2;
	
	public Transform PanelSelected;
	
	
	public UISprite Sprite_feature;
	public Transform CampsInfor;
	public Transform CampsInforBack;
	public UILabel LabelCampsDesc;
	public UILabel LabelCampsName;
	//PlayerName
	public UIInput InputUserName;
	
	public NPanelCamps()
	{
	}
	
	public static NPanelCamps self()
	{
		return NPanelManager.getPanel("PanelCamps") as NPanelCamps;
	}
	
	public override void refreshPanel()
	{
		showCamps(campsID);
	}
	
	private void showCamps(int cid)
	{
		switch (cid) {
		case 1:
			Utl.setSpriteFit(Sprite_feature, "buildingIcon_DestroyerRocket_1");
			Vector3 vvv = new Vector3(93.9f, 0, 0);
			CampsInfor.localPosition = vvv;
			
			vvv = new Vector3(0.0f, 0f, 0f);
			CampsInforBack.localEulerAngles = vvv;
			
			break;
		case 2:
			Utl.setSpriteFit(Sprite_feature, "ShipIcon_GhostPirates_1");
			vvv = new Vector3(93.9f, 0, 0);
			CampsInfor.localPosition = vvv;
			
			vvv = new Vector3(0.0f, 0f, 0f);
			CampsInforBack.localEulerAngles = vvv;
			break;
		case 3:
			Utl.setSpriteFit(Sprite_feature, "ShipIcon_KingFlagShip_1");
			// Camp 3 moves the info box to the left and turns its backing 180° about Y. Camps 1
			// and 2 share the right-hand spot with no rotation.
			vvv = new Vector3(-440.8f, 0, 0);
			CampsInfor.localPosition = vvv;
			
			vvv = new Vector3(0.0f, 180f, 0f);
			CampsInforBack.localEulerAngles = vvv;
			
			break;
		}
		
		// Keys are built from the id, for example "Camps2" and "CampsDesc2". An id outside 1–3
		// changes only these texts.
		LabelCampsName.text = Utl.getLocString("Camps" + cid);
		LabelCampsDesc.text = Utl.getLocString("CampsDesc" + cid);
	}
	
	public override void procNetwork( NAbsPanel.OnNetWorkData data )
	{
	}
	
	private void OnClickButtonOK()
	{
		NPanelManager.hideTopPanel();
		NPanelManager.showTopPanel(NPanelMain.self());
	}
	
	public override bool hideSelfOnKeyBack()
	{
		return false;
	}
	
	private void OnSelectCamps(GameObject go)
	{
		Vector3 v = Vector3.zero;
		v = go.transform.parent.localPosition;
		v.z+=1;
		PanelSelected.localPosition = v;
		// The clicked object's name is parsed as the camp id, so the selection buttons must be
		// named by their id.
		campsID = NumEx.stringToInt(go.name);
		
		showCamps(campsID);
	}
	
}
