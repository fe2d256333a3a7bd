/*
 * Lists the player's fight reports and acts on the server's replies about them. refreshPanel
 * clears the new-mail flag and fills a scrollable grid from GlVar.fightReports, with one
 * NCellFightReport per mail. A hit-back reply loads the enemy island in fight mode. A replay reply
 * hands the recorded actions, battle length and heroes to FBattle and loads the enemy island in
 * playback mode. hidePanel hides the shared scroll view.
 */
using UnityEngine;
using System.Collections;
using ServiceClientBuilder;

public class NPanelFightMail : NAbsPanel
{
    public static string PName = "PanelFightMail";

    public UIGrid tableMail;
    public Transform mailVewTopLeft;
    public Transform mailVewBottomRight;
    public Transform content1;
    /// <summary>
    /// Cleared on each refresh; when set, a successful hit back marks this mail with isHitBack.
    /// </summary>
    public NAttMail selectedAttMail;

    public static NPanelFightMail self()
    {
        return NPanelManager.getPanel(PName) as NPanelFightMail;
    }

    public override void refreshPanel()
    {
        selectedAttMail = null;
        GlVar.isGetNewFightMail = false;

        showContent();
    }

    public override void hidePanel()
    {
        base.hidePanel();

        hideContent();
    }

    public override void procNetwork(OnNetWorkData data)
    {
        if (data.succ == 0)
        {
            NHotWheel.hide();
            switch (data.interfaceName)
            {
                case "onHitBack":
                    GlVar.gameMode = GameMode.fight;
                    NPanelWaiting.self().init(GlVar.targetUser, GlVar.targetIslandInfor, FBattle.Type.pvp, 0, true);
                    NPanelManager.showTopPanel(NPanelWaiting.self());
                    // Only the mail remembered in selectedAttMail is marked.
                    if (selectedAttMail != null)
                        selectedAttMail.isHitBack = true;
                    break;
                case "onReplayAttMail":
                    // The reply carries the attack actions at [0], the battle length at [1] and,
                    // optionally, the heroes at [2]. Playback starts only when there is at least
                    // one action; otherwise nothing happens.
                    ArrayList arrayData = (ArrayList)data.obj;
                    NAttackInfos attackInfos = (NAttackInfos)arrayData[0];
                    if (attackInfos != null && attackInfos.infos != null && attackInfos.infos.Count > 0)
                    {
                        GlVar.gameMode = GameMode.playback;
                        FBattle.self.attackInfors = attackInfos.infos;
                        FBattle.self.longOfBattle = (long)(arrayData[1]);
                        if (arrayData.Count > 2)
                            FBattle.self.setOffHero4Replay((ArrayList)arrayData[2]);
                        else
                            FBattle.self.offHeros4Replay = new Hashtable();

                        NPanelWaiting.self().init(GlVar.targetUser, GlVar.targetIslandInfor, FBattle.Type.pvp, 0, false);
                        NPanelManager.showTopPanel(NPanelWaiting.self());
                    }
                    break;
                case "onGetAttMails":
                    refreshPanel();
                    break;
            }
        }
        else
        {
            NHotWheel.hide();
        }
    }

    private void hideContent()
    {

        NView4Scroll.self.hide();
    }

    private void showContent()
    {
        // The scroll view is registered with the grid and its corner transforms, and repositionNow
        // makes the grid lay out the new cells.
        resetList(tableMail, Utl.loadGobj("prefab/ui/cell/cellFightReport"), GlVar.fightReports, typeof(NCellFightReport), initCellFightReport);
        NView4Scroll.self.show(PName, tableMail.gameObject, mailVewTopLeft, mailVewBottomRight);
        tableMail.repositionNow = true;
    }

    private void initCellFightReport(GameObject go, object obj)
    {
        NCellFightReport cell = go.GetComponent<NCellFightReport>();
        cell.init(this, (NAttMail)obj);
    }
}
