/*
 * Detail popup for one ranked player; init must store the NRankUser before refreshPanel puts the
 * player's name in the title. OnClickVisit sends a visit request with the player's id. A
 * successful "onViewPlayer" reply switches to visit mode, closes every panel and opens the waiting
 * panel with GlVar's target user and island. OnClickChat opens the chat panel at once, and one
 * second later opens its private chat with this player.
 */
using UnityEngine;
using ServiceClientBuilder;

public class NPanelRankingProc : NAbsPanel
{
	public const string pName = "PanelRankingProc";

	public UILabel lbTitle;

	private NRankUser data;

	public static NPanelRankingProc self()
	{
		return NPanelManager.getPanel(pName) as NPanelRankingProc;
	}

	public void init(NRankUser data)
	{
		this.data = data;
	}

	public override void refreshPanel()
	{
		this.lbTitle.text = this.data.pname;
	}

	public override void procNetwork(OnNetWorkData data)
	{
		if (data.succ == 0)
		{
			switch (data.interfaceName)
			{
				case "onViewPlayer":
	    		GlVar.gameMode = GameMode.visit;
    			NPanelManager.hideAllPanel();
    			NPanelWaiting.self().init(GlVar.targetUser, GlVar.targetIslandInfor, FBattle.Type.none,0,false);
    			NPanelManager.showTopPanel(NPanelWaiting.self());
				break;
			}
		}
	}


    private void OnClickChat()
    {
        NPanelManager.showTopPanelImm(NPanelChat.self());
        Invoke("showPrivateChat", 1f);
    }

    private void showPrivateChat()
    {
        NPanelChat.self().showPrivateChat(data.pname);
    }

	private void OnClickVisit()
	{
		NHotWheel.show();
        Net.visitPlayer(data.pid);
	}
}
