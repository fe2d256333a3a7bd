/*
 * Start and result panel for the exploring mode. Refreshing it ends any round through
 * SExplorePlayer.end, and the play button brings the main explore panel to the top. Exit loads the
 * island and returns to the main panel, and init only records the result type.
 */
using UnityEngine;

public class UIPExploreStart : NAbsPanel
{

    public GameObject PanelResult;
    public UISprite SpriteResult;

    public UILabel LabelNeedGold;

    public UISprite Sprite_nextShipIcon;

    private Type type;

    public enum Type
    {
        noResult,
        retSuccess,      //胜利
        retFail,
    }

    public static UIPExploreStart self()
    {
        return (UIPExploreStart)NPanelManager.getPanel("PanelExploreStart");
    }

    public override void hidePanel()
    {
        base.hidePanel();
    }

    public override void procNetwork(NAbsPanel.OnNetWorkData data)
    {

    }

    private AsyncOperation async;

    public override void refreshPanel()
    {
        // end disables steering and resets gold and the countdown to the current level's limit.
        SExplorePlayer.self.end();
    }

    public void init(Type type)
    {
        this.type = type;

    }

    public override void showPanel()
    {
        base.showPanel();
    }

    void OnClickButtonPlay(GameObject go)
    {
        NPanelManager.showTopPanel(UIPExploreMain.self());
    }

    void OnClickFunction()
    {
        
    }

    void OnClickButtonExit()
    {
        NHotWheel.show();
        Utl.chgGameMode(GameMode.normal);
        SIsland.self.init(GlVar.islandInfor, new DelegateWithNoneParam(finishLoad), FBattle.Type.none);
    }

    void finishLoad()
    {
        NHotWheel.hide();
        NPanelManager.showTopPanel(NPanelMain.self());
    }
}
