/*
 * On refresh, hides the explore player object and has the parkour route create itself; the
 * constructor stores the instance in the static self field.
 */
using UnityEngine;

public class NPanelParkourMain : NAbsPanel
{

    public static NPanelParkourMain self;
    public NPanelParkourMain()
    {
        self = this;
    }

    public override void refreshPanel()
    {
        NGUITools.SetActive(SExplorePlayer.self.gameObject, false);
        SExpShipParkourRoute.self.create(5000, 20, 50);
    }

    public override void procNetwork(OnNetWorkData data)
    {
    }
}
