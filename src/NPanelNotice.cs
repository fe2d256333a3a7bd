/*
 * Shows a text notice: init stores the message, refreshPanel puts it in the label, adds a collider
 * and repositions the table, and close hides the panel.
 */
using UnityEngine;

public class NPanelNotice : NAbsPanel {
	public const string pName = "PanelNotice";
	public static NPanelNotice self;
	
	public UILabel lbContent;
	public GameObject msgRoot;
	public UITable tabel;
	private string data = string.Empty;	
	
	public NPanelNotice () {
		self = this;
	}
	
	public void init(string msg){
		this.data = msg;
	}
	
	public override void refreshPanel(){
		this.lbContent.text = this.data;
		NGUITools.AddWidgetCollider(msgRoot);
		tabel.Reposition();
	}
	
	public override void procNetwork(OnNetWorkData data){
		
	}

	private void OnClickClose(){
		this.hidePanel ();
	}

}
