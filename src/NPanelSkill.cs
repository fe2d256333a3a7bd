/*
 * Spell shop: lists shop config goods of type 8, sorted with ShopSort, and raises a spell's level
 * when one is bought. onClickSkill checks the resource shortfall. If there is one, the crystal
 * exchange panel calls addSkill back with a gem count; otherwise addSkill runs with zero gems.
 * Online, addSkill takes the cost at once and keeps it in pendingCost and pendingGem. procNetwork
 * then raises the level on success or gives those amounts back on failure, and offline the level
 * is raised immediately.
 */
using UnityEngine;
using System.Collections;

public class NPanelSkill : NAbsPanel {
    public const string pName = "PanelSkill";

    public UIGrid grid;
    public UILabel LabelCrystal;
    public UILabel LabelGold;
    public UISlider sliderGold;
    public UILabel LabelOil;
    public UISlider sliderOil;
    public UILabel lbBuilder;

    /// <summary>
    /// Cell of the spell being bought; addSkill sets it and the onBuySpell reply reads it.
    /// </summary>
    private NCellSkill selectedSkill;
    private int pendingCost;
    private int pendingGem;

    public static NPanelSkill self(){
        return NPanelManager.getPanel(pName) as NPanelSkill;
    }

    public override void procNetwork(OnNetWorkData data){
        // Hidden first so every reply, success or failure, clears the busy wheel.
        NHotWheel.hide();
        if(data.succ == 0){
            switch(data.interfaceName){
            case "onBuySpell":
                // The level is stored as bytes in the skills map, and a missing entry counts as 0,
                // so the first purchase writes level 1. Example: a stored 2 becomes 3 in both
                // GlVar and the island data.
                int skillLev = 0;
                if(GlVar.islandInfor.skills[selectedSkill.data.GID] != null){
                    skillLev = Utl.bio2Int(MapEx.getBytes(GlVar.islandInfor.skills,selectedSkill.data.GID));
                }
                GlVar.islandInfor.skills[selectedSkill.data.GID] = Utl.int2Bio(skillLev + 1);
                SIsland.self.data.skills[selectedSkill.data.GID] = Utl.int2Bio(skillLev + 1);
                // Re-inits the cell so it shows the new level.
                selectedSkill.init(selectedSkill.data,onClickSkill);
                refreshRes();
                NAlertTxt.add(Utl.getLocString("BuySuccess"),Color.yellow,1.5f);
                NHotWheel.hide();
                DBUtl.saveUser(GlVar.userInfor);
                break;
            }
        }else if(data.interfaceName == "onBuySpell" && selectedSkill != null){
            // Returns the gems and resources taken by addSkill; storageRes with a positive amount
            // adds them back.
            GlVar.userInfor.crystal += pendingGem;
            SIsland.self.headquarters.storageRes(selectedSkill.attr.BuildRscType, pendingCost);
            pendingGem = 0;
            pendingCost = 0;
            DBUtl.saveUser(GlVar.userInfor);
            refreshRes();
        }
    }

    public override void refreshPanel (){
        showSkills();
        refreshRes();
    }

    private void showSkills(){
        ArrayList arr = new ArrayList();
        arr.AddRange(DBUtl.getCfgGoodsByType(8));
        arr.Sort(new ShopSort());
        resetList(grid,Utl.loadGobj("prefab/ui/cell/cellSkill"),arr,typeof(NCellSkill),initCellSkill);
        arr.Clear();
        arr = null;
    }

    private void initCellSkill(GameObject go,object obj){
        NCellSkill cell = go.GetComponent<NCellSkill>();
        cell.init((DBShop)obj,onClickSkill);
    }

    private void addSkill(object obj,int gem){
        NHotWheel.showImm();
        selectedSkill = (NCellSkill)obj;
        if(Cfg.self.isNetwork){
            GlVar.userInfor.crystal -= gem;
            int cost = selectedSkill.attr.BuildCost;
            // With gems, the exchange covered the shortfall, so the whole current stock of that
            // resource is taken instead of BuildCost. Example: cost 5000 gold with 3200 held; gems
            // pay the 1800 gap, so cost becomes 3200.
            if(gem > 0){
                if(selectedSkill.attr.BuildRscType == "o"){
                    cost = (int)GlVar.islandInfor.oil;
                }else{
                    cost = (int)GlVar.islandInfor.gold;
                }
            }
            // Resources and gems are taken before the request; a failed reply gives them
            // back.
            SIsland.self.headquarters.storageRes(selectedSkill.attr.BuildRscType, -cost);
            DBUtl.saveUser(GlVar.userInfor);
            refreshRes();
            pendingCost = cost;
            pendingGem = gem;
            Net.buySkill(selectedSkill.attr.BuildRscType,cost,gem,selectedSkill.attr.GID);
        }else{
            // Offline: raises the level by one and charges the gems locally, with no server round
            // trip.
            int skillLev = Utl.bio2Int(MapEx.getBytes(GlVar.islandInfor.skills,selectedSkill.data.GID));
            GlVar.islandInfor.skills[selectedSkill.data.GID] = Utl.int2Bio(skillLev + 1);
            SIsland.self.data.skills[selectedSkill.data.GID] = Utl.int2Bio(skillLev + 1);
            selectedSkill.init(selectedSkill.data,onClickSkill);
            GlVar.userInfor.crystal -= gem;
            DBUtl.saveUser(GlVar.userInfor);
            refreshRes();
            NAlertTxt.add(Utl.getLocString("BuySuccess"),Color.yellow,1.5f);
        }
    }

    private void onClickSkill(object obj){
        NCellSkill skillCell = (NCellSkill)obj;
        int diff = DBUtl.diffRes(skillCell.attr.BuildRscType,skillCell.attr.BuildCost);
        // A negative diff is passed on to the exchange panel, with this cell as the callback
        // argument; zero or more buys directly with no gems.
        if(diff < 0){
            NPanelCrystalExchange.self().init(skillCell.attr.BuildRscType,diff,new NPanelCrystalExchange.ExchangeCallback(addSkill),skillCell);
            NPanelManager.showTopPanel(NPanelCrystalExchange.self(),true,true);
        }else{
            addSkill(skillCell,0);
        }
    }

    /// <summary>
    /// Same resource bar as the shop panel: stock over capacity, a zero cap shown as 0, values
    /// written back to the island data, then the main panel refreshed if present.
    /// </summary>
    public void refreshRes(){
        int goldCap,oilCapability;
        DBUtl.maxStoreRes(SIsland.self.data,out goldCap,out oilCapability);
        LabelGold.text = GlVar.islandInfor.gold.ToString();
        if(goldCap > 0){
            sliderGold.sliderValue = (float)GlVar.islandInfor.gold / (float)goldCap;
        }else{
            sliderGold.sliderValue = 0;
        }
        SIsland.self.data.gold = GlVar.islandInfor.gold;
        LabelOil.text = GlVar.islandInfor.oil.ToString();
        if(oilCapability > 0){
            sliderOil.sliderValue = (float)GlVar.islandInfor.oil / (float)oilCapability;
        }else{
            sliderOil.sliderValue = 0;
        }
        SIsland.self.data.oil = GlVar.islandInfor.oil;

        LabelCrystal.text = GlVar.userInfor.crystal.ToString();

        int freeBuilder = DBUtl.getFreeBuilders();
        lbBuilder.text = freeBuilder + "/" + GlVar.userInfor.maxOrderNum;
        if(NPanelMain._self != null){
            NPanelMain._self.refreshRes();
            NPanelMain._self.refreshBuilder();
        }
    }
}
