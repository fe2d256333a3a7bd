/*
 * The in-round panel. refreshPanel starts a round by resetting the player, topping up the hills
 * and spawning coins, then runs a one-second countdown through Invoke. The gold and time bars are
 * updated from the player's DBUsr and level row. The exit button hands control back to the island
 * scene.
 */
using UnityEngine;
using Assets.Scripts.HotFix;

public class UIPExploreMain : NAbsPanel
{
    public UISlider progressBarGold;
    public UILabel labelGold;
    public UISlider progressBarTime;
    public UILabel labelTime;

    public static UIPExploreMain self()
    {
        return (UIPExploreMain)NPanelManager.getPanel("PanelExploreMain");
    }

    public override void hidePanel()
    {
        CancelInvoke();
        base.hidePanel();
    }

    public override void procNetwork(NAbsPanel.OnNetWorkData data)
    {
    }

    private AsyncOperation async;

    public override void showPanel()
    {
        base.showPanel();
    }

    public override void refreshPanel()
    {
        SExplorePlayer.self.init();

        //给予地形一个干扰障碍物
        initHills();

        //初始化金币
        ExpUtl.initGolds();
        labelGold.text = "0/" + SExplorePlayer.self.mAttr.NeedGold;
        progressBarGold.sliderValue = 0;

        progressBarTime.sliderValue = 1;
        // Cancelling first keeps a single countdown chain when the panel is refreshed during a
        // round.
        CancelInvoke("timeCooldown");

        timeCooldown();
    }

    void initHills()
    {
        // Starts at the current child count, so only the missing hills are added; with ObsNum 20
        // and 12 children under hillsRoot, 8 are borrowed.
        for (int i = SExpCfg.self.hillsRoot.transform.childCount; i < SExplorePlayer.self.mAttr.ObsNum; i++)
        {
            SCell obj = GLExpvar.cellHillPool.borrowObject();
            int rt = NumEx.NextInt(30, 70);
            obj.transform.parent = SExpCfg.self.hillsRoot.transform;
            obj.init(ExpUtl.getArondPos(SExplorePlayer.self.transform, rt));
        }
    }

    void OnClickSwitch()
    {
    }

    public void refreshGold()
    {
        labelGold.text = SExplorePlayer.self.data.gold+"/"+SExplorePlayer.self.mAttr.NeedGold;

        // The cast to float makes the bar move in fractions; NeedGold is at least 600 in the
        // table.
        progressBarGold.sliderValue = (float)SExplorePlayer.self.data.gold / SExplorePlayer.self.mAttr.NeedGold;
    }

    void timeCooldown()
    {
        // At zero the coins are returned, the batch counter is cleared and the chain stops
        // rescheduling itself.
        if (SExplorePlayer.self.data.leftTime <= 0)
        {
            ExpUtl.cleanGolds();
            SCellGold.collectCount = 0;
            return ;
        }
        // For a 180-second limit the first call shows "180s", then leaves 179 seconds and sets the
        // bar to 179/180.
        labelTime.text = SExplorePlayer.self.data.leftTime + "s";
        SExplorePlayer.self.data.leftTime--;

        progressBarTime.sliderValue = SExplorePlayer.self.data.leftTime / (SExplorePlayer.self.mAttr.TimeLimitM * 60.0f);

        Invoke("timeCooldown", 1);
    }

    public void clean()
    {
    }

    void OnClickStopGame()
    {
        SExplorePlayer.self.pause();
        CancelInvoke("timeCooldown");
    }


    void OnClickOK()
    {

    }

    void OnClickCancel()
    {
        // Resumes by running one tick at once, which takes a second off straight away.
        timeCooldown();
        SExplorePlayer.self.rePlay();
    }

    void OnClickExit()
    {
        // The wheel stays shown until the island load calls finishLoad.
        NHotWheel.show();
        Utl.chgGameMode(GameMode.normal);
        SIsland.self.init(GlVar.islandInfor, new DelegateWithNoneParam(finishLoad),FBattle.Type.none);
    }

    void finishLoad()
    {
        NHotWheel.hide();
        NPanelManager.showTopPanel(NPanelMain.self());
    }
}
