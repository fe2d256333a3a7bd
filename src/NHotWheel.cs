/*
 * Waiting indicator with two spinning sprites and a message label, reached through the static
 * self. show and hide go through NPanelManager's queues, while showImm and hideImm call the panel
 * directly. refreshPanel places it at z -350 and schedules an automatic hide after 30 seconds,
 * which hidePanel cancels.
 */
using UnityEngine;
 
public class NHotWheel : NAbsPanel {
	
    
    public UISprite hotwheel1;
	public UISprite hotwheel2;
	public static NHotWheel self;
	/*显示关闭等待框的文字上显示的文字*/
	public UILabel lbMsg  ;
	string  msg;
	
	// Use this for initialization
	public NHotWheel()
	{
		// NPanelPublic.reset also reassigns self when that object is enabled.
		self = this;
	}
	
    public override void refreshPanel()
    {
		
		Vector3 pos = new Vector3(0,0,-350);
        this.transform.localPosition = pos;
		lbMsg.text = msg ;
		// Timeout: the panel hides itself after 30 seconds if nothing else hides it first.
		Invoke("hidePanel",30);
    }
	
	public override void procNetwork(NAbsPanel.OnNetWorkData data){
		
		
	}
    
    // Update is called once per frame
    void Update()
    { 
        // The sprites turn in opposite directions, the first twice as fast.
        hotwheel1.transform.Rotate(Vector3.back, -200 * Time.deltaTime);
        hotwheel2.transform.Rotate(Vector3.back, 100 * Time.deltaTime);    
    }
	
    new public static void showImm(){
		self.msg = Utl.getLocString("ToDealWith");
		self.showPanel();
	}
	
    public static void show()
	{
		show(Utl.getLocString("ToDealWith"));
	}
	
	public static void show(string msg)
	{
		self.msg = msg;
		NPanelManager.showPanel(self);
	}
	
	public static void hideImm(){
		self.hidePanel();
	}
	
    public static void hide()
    {
		NPanelManager.hidePanel(self);
    }
	
    public override void hidePanel()
    {
		base.hidePanel();
		// Drops the pending 30-second hide so it cannot fire during a later showing.
		base.CancelInvoke();
    }
	
}
