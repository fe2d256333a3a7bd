/*
 * Lists pirate NPC targets in pages and starts a player-versus-NPC fight against the one picked.
 * refreshPanel builds the pages and opens the grid. OnClickNpc records the pick and shows its
 * loot. OnClickAttack loads that NPC's island in a coroutine, and finishGetNpc turns the loaded
 * island into a fight on the waiting panel. selectedNpc is the state these steps share, and
 * refreshPanel clears it.
 */
using UnityEngine;
using System;
using System.Collections;

public class NPanelNpcPirate : NAbsPanel
{
    public const string pName = "PanelNpcPirate";
    public UIGridPage gridPage;
    public UISprite page1;
    public UISprite page2;
    public UISprite page3;

    private const int maxNpcNu = 55;
    private const int PageCellCount = 20;

    public TweenPosition tweenRes;
    public GameObject ButtonAttack;
    public UILabel LabelGold;
    public UILabel LabelOil;

    /// <summary>
    /// Pages of NPC ids, built on the first refresh and kept for later ones.
    /// </summary>
    private ArrayList list;
    private NCellNpc selectedNpc;

    public static NPanelNpcPirate self()
    {
        return NPanelManager.getPanel(pName) as NPanelNpcPirate;
    }

    public override void refreshPanel()
    {
        NGUITools.SetActive(ButtonAttack, false);
        // Clearing the pick also makes a pending finishGetNpc return without starting a fight.
        selectedNpc = null;
        tweenRes.Reset();

        if (list == null)
        {
            list = new ArrayList();
            ArrayList aal = new ArrayList();
            // Ids 1 to 55 go into pages of 20: 1–20, then 21–40, and the add after the loop puts
            // 41–55 in a third page.
            for (int n = 1; n <= maxNpcNu; n++)
            {
                aal.Add(n);
				if (n % PageCellCount == 0)
                {
                    list.Add(aal);
                    aal = new ArrayList();
                }
            }
            list.Add(aal);
        }

		// Zero-based page of the player's current NPC. For example, currNpc 21 gives 20 / 20 =
		// page 1, and currNpc 20 gives 19 / 20 = page 0.
		int currentPage = (GlVar.userInfor.currNpc - 1) / PageCellCount;

        gridPage.init(list,currentPage);
    }

    public void refreshPagePoint(int page)
    {
        // Greys all three page dots, then lights the one for page 0, 1 or 2; any other page leaves
        // all three grey.
        page1.color = Utl.newColor(128, 128, 128);
        page2.color = Utl.newColor(128, 128, 128);
        page3.color = Utl.newColor(128, 128, 128);
        switch (page)
        {
            case 0:
                page1.color = Color.white;
                break;
            case 1:
                page2.color = Color.white;
                break;
            case 2:
                page3.color = Color.white;
                break;
        }

    }

    public override void procNetwork(OnNetWorkData data)
    {
    }

    public void init()
    {

    }


    public void OnClickNpc(NCellNpc npc)
    {
        selectedNpc = npc;
		// The attack button is moved under the picked cell and placed on its label, so it appears
		// over that NPC.
		ButtonAttack.transform.parent = selectedNpc.transform;
		ButtonAttack.transform.localScale = Vector3.one;

		ButtonAttack.transform.position = selectedNpc.label.transform.position;
        NGUITools.SetActive(ButtonAttack, true);

        int gold;
        int oil;
        DBUtl.getNpcRobRes(out gold,out oil,selectedNpc.npcID);
        LabelGold.text = gold.ToString();
        LabelOil.text = oil.ToString();
        tweenRes.Reset();
        tweenRes.Play(true);
    }

    private void Reloading()
    {
        Main.self.reLoading();
    }

    public void OnClickAttack()
    {
        // In taste mode only NPC ids up to 20, the first page, can be attacked; any other id shows
        // an alert offering to reload.
        if (selectedNpc.npcID > PageCellCount && GlVar.isTasteMode)
        {
            NPanelAlert.show(AlertSize.SmallAlert, Utl.getLocString("NotWorkForTasteMode"), "NetworkMode", new DelegateWithNoneParam(Reloading), "Cancel", null, true);
            return;
        }
        if (selectedNpc == null) return;
        GlVar.setSelectedBuilding(null);
        NHotWheel.showImm();
        // Each NPC's island is read from streamingAssetsPath/npc/<id>.npc, and finishGetNpc
        // receives the loaded object.
        string filename = Application.streamingAssetsPath + "/npc/" + selectedNpc.npcID + ".npc";
        StartCoroutine(DBUtl.getNPCIsland(filename, finishGetNpc));
    }

    private void finishGetNpc(object obj)
    {
        if (selectedNpc == null) return;
        SIsland.self.clean();
        GlVar.gameMode = GameMode.fight;
        DBIsland data = (DBIsland)obj;

        DBRaidRes raid = DBCFRaidRes.getbyID(selectedNpc.npcID);

        // Uses the raid config's localized name, or "Npc" plus the id when the name is empty, e.g.
        // "Npc7".
        if (string.IsNullOrEmpty(raid.Name))
            data.name = "Npc" + selectedNpc.npcID;
        else
            data.name = Utl.getLocString(raid.Name);

        int gold;
        int oil;
        DBUtl.getNpcRobRes(out gold, out oil, selectedNpc.npcID);
       
        data.gold = gold;
        data.oil = oil;
        GlVar.allianceTarget = null;
        NPanelWaiting.self().init(null, data, FBattle.Type.pve, selectedNpc.npcID , false);
        NPanelManager.showTopPanel(NPanelWaiting.self());
        NHotWheel.hide();
    }
}
