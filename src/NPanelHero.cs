/*
 * Shows the hero list and handles buying and renewing heroes. When the island has no hero table,
 * or an empty one, refreshPanel first seeds a state-0 record for each configured gid. It then
 * builds one cell per hero, sorted by key. A cell click stores the cell in selectedHero and
 * branches on its state; the confirm callbacks doBuyHero and doRenewHero then act on that same
 * cell. For a purchase, the spawn and save happen only in procNetwork, on a successful "onBuyHero"
 * reply.
 */
using UnityEngine;
using System.Collections;

public class NPanelHero : NAbsPanel
{  
	public const string pName = "PanelHero";
    public UILabel lbDesc;
    public UIGrid grid;

    /// <summary>
    /// Shared by the click handler, both confirm callbacks and procNetwork; each of them reads data
    /// and attr from this cell.
    /// </summary>
    private NCellHero selectedHero;
    
    public static NPanelHero self(){
		return NPanelManager.getPanel(pName) as NPanelHero;
	}
 
    public override void refreshPanel()
    {
        // Both tables receive the same DBHero instance per gid, so a state change made through
        // either table shows up in the other.
        if (GlVar.islandInfor.heros == null || GlVar.islandInfor.heros.Count <= 0)
        {
            GlVar.islandInfor.heros = new Hashtable();
            SIsland.self.data.heros = new Hashtable();
            DBHero dataHero = null;
            
            int gid = 0;
            for (int i = 0; i < DBGIDS.heros.Length; i++)
            {
                gid = DBGIDS.heros[i];
                // Gids without level-1 war-unit config get no record and so never get a cell.
                if (DBCFWarUnit.getbyGIDAndLev(gid, 1) == null)
                    continue;

                // A Hashtable indexer returns null for a missing key, so a gid listed twice in
                // DBGIDS.heros gets only one record.
                if (GlVar.islandInfor.heros[gid] == null) {
                    dataHero = new DBHero();
                    dataHero.gid = gid;
                    dataHero.state = 0;
                    GlVar.islandInfor.heros[gid] = dataHero;
                    SIsland.self.data.heros[gid] = dataHero;
                }
            }
        }

        // Sorting by key keeps the cell order stable across refreshes, whatever the Hashtable's
        // own order is.
        ArrayList dataList = Utl.sortMapValByKey(GlVar.islandInfor.heros);
        resetList (grid, Utl.loadGobj ("prefab/ui/cell/cellHero"), dataList, typeof(NCellHero), initHero);
        lbDesc.text = Utl.getLocString("PetBuildingAlert");

        dataList.Clear();
        dataList = null;
    }

    void initHero (GameObject go, object obj){
        NCellHero cell = go.GetComponent<NCellHero>();
        cell.init((DBHero)obj, onClickHero);
    }

    void onClickHero(object obj) {
        NCellHero cellHero = (NCellHero)obj;
        selectedHero = cellHero;
        // State 1 opens the info panel with the strengthen button enabled, state 0 offers a
        // purchase and state 2 offers a renewal; any other state does nothing.
        if (cellHero.data.state == 1) {
            NPanelHeroInfor.self().init(cellHero.data, true);
            NPanelManager.showTopPanel(NPanelHeroInfor.self());
        }
        else if (cellHero.data.state == 0) {
            string alert = Utl.getLocString("SummonConfirm");
            alert = alert.Replace("@Num@", cellHero.attr.BuildCost.ToString());
            alert = alert.Replace("@Name@", Utl.getLocString(cellHero.attr.NameKey));
            NPanelAlert.show(AlertSize.SmallAlert, alert, doBuyHero);
        }
        else if (cellHero.data.state == 2) {
            string alert = Utl.getLocString("RenewConfirm");
            long timeMS = cellHero.attr.BuildTimeS * 1000;
            // Example: with BuildTimeS 3600 and a deadTime 1,000,000 ms before now, leftMS is
            // -1,000,000 + 3,600,000 = 2,600,000, so 2600 seconds are priced.
            long leftMS = cellHero.data.deadTime - Utl.nowMS() + timeMS;
            int needCrystal = DBUtl.timeToGems((int)(leftMS / 1000));
            alert = alert.Replace("@Num@", needCrystal.ToString());
            alert = alert.Replace("@Name@", Utl.getLocString(cellHero.attr.NameKey));
            NPanelAlert.show(AlertSize.SmallAlert, alert, doRenewHero);
        }
    }
    
    void doBuyHero(){
        // The state is checked again here because the confirm callback runs later than the click.
        if (selectedHero == null || selectedHero.data.state != 0)
            return;

        // 判断钻石
        if (selectedHero.attr.BuildCost > GlVar.userInfor.crystal) {
            // jump to Shop
            NPanelShop2.self().init("1");
            // Without enough crystals, the shop opens with a red notice, and nothing is sent or
            // changed.
            NPanelManager.showTopPanel(NPanelShop2.self());
            NAlertTxt.add(Utl.getLocString("CrystalNotEnough"), Color.red, 1);
            return;
        }
        
        // 发送购买请求
        if (Cfg.self.isNetwork) {
            // The state change and the crystal deduction below happen whether or not networking is
            // on; only the spawn waits for the reply.
            NHotWheel.showImm();
            Net.buyHero(selectedHero.data.gid, selectedHero.attr.BuildCost);
        }
        
        // 设置数据
        selectedHero.data.state = 1;
        
        // 减钻石
        GlVar.userInfor.crystal -= selectedHero.attr.BuildCost;
        
        NPanelMain._self.refreshRes();
    }
    
    void doRenewHero() {
        // The renewal cost is recomputed at confirm time, so it covers the time that passed while
        // the alert was open.
        if (selectedHero == null || selectedHero.data.state != 2)
            return;
        
        long timeMS = selectedHero.attr.BuildTimeS * 1000;
        long leftMS = selectedHero.data.deadTime - Utl.nowMS() + timeMS;
        int needCrystal = DBUtl.timeToGems((int)(leftMS / 1000));
        
        if (needCrystal > GlVar.userInfor.crystal) {
            NPanelShop2.self().init("1");
            NPanelManager.showTopPanel(NPanelShop2.self());
            return;
        }
        
        Net.renewHero(selectedHero.data.gid, needCrystal);
        GlVar.userInfor.crystal -= needCrystal;
        NPanelMain._self.refreshRes();
        DBUtl.saveUser(GlVar.userInfor);
        selectedHero.data.state = 1;

        // After the state change the record is written back into both tables before the hero is
        // spawned and the island is saved.
        GlVar.islandInfor.heros[selectedHero.data.gid] = selectedHero.data;
        SIsland.self.data.heros[selectedHero.data.gid] = selectedHero.data;
        SIsland.self.doCreateHero(selectedHero.data, SIsland.self.petsCenter.transform.position);
        DBUtl.saveIsland(GlVar.islandInfor);

        refreshPanel();
    }

    public override void procNetwork(NAbsPanel.OnNetWorkData data)
    {
        NHotWheel.hide();
        // Failed replies only hide the busy indicator.
        if (data.succ == 0) {
            switch(data.interfaceName) {
            case "onBuyHero":
                // One gid plays an extra sound before the spawn.
                if (selectedHero.data.gid == 1020) {
                    Utl.playSound("aif/Dragon_Roar");
                }
                SIsland.self.doCreateHero(selectedHero.data, SIsland.self.petsCenter.transform.position);
                GlVar.islandInfor.heros[selectedHero.data.gid] = selectedHero.data;
                SIsland.self.data.heros[selectedHero.data.gid] = selectedHero.data;
                DBUtl.saveIsland(GlVar.islandInfor);
                refreshPanel();
                break;
            }
        }
    }
}
