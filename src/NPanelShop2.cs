/*
 * Shop panel with two tabs driven by currTab: tab "1" lists resource goods from DBUtl.getResGoods
 * and tab "2" lists shield goods from DBCFShield. A click stores the chosen cell in
 * selectedResGoods or selectedProtectGoods and asks for confirmation through NPanelAlert. If
 * Cfg.self.isNetwork is false, the purchase then changes local state straight away; otherwise the
 * panel shows the busy wheel and sends a Net request. procNetwork then applies each reply by its
 * interfaceName, reading the same selected cell. refreshRes redraws the resource bar and restarts
 * a one-second shield countdown kept alive with Invoke, which hidePanel cancels.
 */
using UnityEngine;
using System.Collections;

public class NPanelShop2 : NAbsPanel {
	public const string pName = "PanelShop2";
    public UIGrid gridRes;
    public UIGrid grid2;
    public UIMoveToCell movetoCell;
    public UILabel LabelCrystal;
    public UILabel LabelGold;
    public UISlider sliderGold;
    public UILabel LabelOil;
    public UISlider sliderOil;
    public UILabel lbBuilder;
    public Transform tabRoot;

    public GameObject PanelContent1;
    public GameObject PanelContent2;
    public GameObject resRoot;
    public GameObject Shield;
    public UILabel LabelShield;

    public UILabel LabelDownjoyAlert;

    /// <summary>
    /// Tab key. OnClickTab sets it from the tab button's name, so the values "1" and "2" must match
    /// those names, and any other value makes showContent switch nothing.
    /// </summary>
    private string currTab = "1";
    private NCellGoods selectedProtectGoods;
    /// <summary>
    /// Last clicked resource cell. doBuyRes, getOrder and the onOpenTreasureBox and
    /// onCreateOrderPayMoney replies all read it, so a reply acts on whichever cell is selected
    /// when it arrives.
    /// </summary>
    private NCellResGoods selectedResGoods;
    /// <summary>
    /// Crystal already taken for a builder purchase, kept so a failed onBuyOrder reply can give
    /// back exactly that amount.
    /// </summary>
    private int pendingOrderCost;
    private bool isGettingProductData;
    private bool canMakePayments;
    private string _ip;
    private string _mac;
    private string _imei=string.Empty;
    /// <summary>
    /// Fetched through the Android Java bridge with the current Unity activity and cached; a null
    /// or empty result is fetched again on the next read. AndroidJavaClass only works in an Android
    /// player.
    /// </summary>
    private string ip{
        get{
            if(string.IsNullOrEmpty(_ip)){
                AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                
                AndroidJavaClass jc = new AndroidJavaClass ("com.cb.tool.CBToolKit");
                _ip = jc.CallStatic<string> ("getLocalIpAddress",activity); 
            }
            return _ip;
        }
    }

    private string mac{
        get{
            if(string.IsNullOrEmpty(_mac)){
                AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                
                AndroidJavaClass jc = new AndroidJavaClass ("com.cb.tool.CBToolKit");
                _mac = jc.CallStatic<string> ("getLocalMacAddress",activity); 
            }
            return _mac;
        }
    }

    /// <summary>
    /// Same lazy fetch and cache as ip and mac, through the static Java method uuid.
    /// </summary>
    public string imei{
        get{
            if(string.IsNullOrEmpty(_imei)){
                AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                
                AndroidJavaClass jc = new AndroidJavaClass ("com.cb.tool.CBToolKit");
                _imei = jc.CallStatic<string> ("uuid",activity); 
            }
            return _imei;
        }
    }
    /// <summary>
    /// Looks the panel up by pName; the as-cast gives null when no panel is registered under that
    /// name or it has another type.
    /// </summary>
    public static NPanelShop2 self(){
        return NPanelManager.getPanel(pName) as NPanelShop2;
    }
    
    /// <summary>
    /// Nonzero succ hides the busy wheel and returns crystal taken before a worker request, so a
    /// failed request leaves local state as it was before the request.
    /// </summary>
    public override void procNetwork(OnNetWorkData data){
        if(data.succ == 0){
            switch(data.interfaceName){
            // Resource and openness purchases both copy gold and oil from GlVar.islandInfor into
            // the island data, then refresh this panel and the main panel if it is showing.
            case "onBuyRes":
            case "onBuyCrystalForOpenness":
                NHotWheel.hide();
                SIsland.self.data.gold = GlVar.islandInfor.gold;
                SIsland.self.data.oil = GlVar.islandInfor.oil;

                if(NPanelMain._self != null && NPanelMain._self.isActive){
                    NPanelMain._self.refreshRes();
                }

                showContent();
                NPanelAlert.show(AlertSize.SmallAlert,Utl.getLocString("BuySuccess"));
                break;
            case "onBuyOrder":
                // Crystal for a builder was already deducted in doBuyRes before the request, so
                // success only raises the builder cap, saves and adds a worker.
                GlVar.userInfor.maxOrderNum ++;
                DBUtl.saveUser(GlVar.userInfor);
                showContent();
                NPanelAlert.show(AlertSize.SmallAlert,Utl.getLocString("BuySuccess"));
                SIsland.self.addWorker();
                NHotWheel.hide();
                break;
            case "onBuyShield":
                if(selectedProtectGoods != null){
                    // Unlike builders, shield crystal is taken only here, after the server has
                    // accepted.
                    GlVar.userInfor.crystal -= selectedProtectGoods.data2.CostResValue;
                    // An expired shield is rebased to now so the bought hours count from now, not
                    // from the old end time. Example: expired yesterday, buying 24 hours gives now
                    // + 86,400,000 ms.
                    if(GlVar.userInfor.protectTime - Utl.nowMS() < 0L){
                        GlVar.userInfor.protectTime = Utl.nowMS();
                    }
                    GlVar.userInfor.protectTime += selectedProtectGoods.data2.WorkTime * 3600 * 1000;
                    refreshRes();
                    NPanelMain._self.refreshRes();
                }
                NHotWheel.hide();
                break;
            case "onOpenTreasureBox":
                // data.obj is cast to an ArrayList of rewards; the treasure box panel opens only
                // when it has entries, but the crystal cost below is taken either way.
                ArrayList list = (ArrayList)data.obj;
                if(list.Count > 0){
                    NPanelTreasureBox.self().init(list);
                    NPanelManager.showTopPanelImm(NPanelTreasureBox.self(),true,true);
                }
                if(selectedResGoods != null){
                    GlVar.userInfor.crystal -= (int)selectedResGoods.data.CostResValue;
                    NPanelMain._self.refreshRes();
                }
                list.Clear();
                list = null;
                NHotWheel.hide();
                break;
            case "onCreateOrderPayMoney":
                // data.obj carries the order content from getOrder's request; it is passed to a
                // payment call only while a resource cell is still selected.
                string orderContent = data.obj.ToString();
                if(selectedResGoods != null){
                    NHotWheel.show();
                    // Monthly goods go through pay2 with their identifier, localized name and
                    // cost; all others go through pay.
                    if(selectedResGoods != null && selectedResGoods.data.Monthly){
                        PlfND91And.self.pay2(orderContent,selectedResGoods.data.Identifier,Utl.getLocString(selectedResGoods.data.NameKey),(int)selectedResGoods.data.CostResValue,1);
                    }else{
                        PlfND91And.self.pay(orderContent,0);
                    }
                }
                NHotWheel.hide();
                break;
            case "onGetPInfo":
                refreshPanel();
                NHotWheel.hide();
                break;
            }            
        }else{
            if(data.interfaceName == "onBuyOrder"){
                GlVar.userInfor.crystal += pendingOrderCost;
                // Zeroed so a second failure reply cannot give the same crystal back twice.
                pendingOrderCost = 0;
                DBUtl.saveUser(GlVar.userInfor);
            }
            NHotWheel.hide();
        }
    }
    
    /// <summary>
    /// Only stores the tab; it takes effect on the next refreshPanel or showContent.
    /// </summary>
    public void init(string tab){
        currTab = tab;
    }
    
    public override void refreshPanel(){
        setTabSelected(tabRoot,currTab);
        showContent();
    }

    /// <summary>
    /// Each tab turns its own content and header roots on and the other's off, then refreshes the
    /// resource bar and rebuilds its list.
    /// </summary>
    private void showContent(){
        switch(currTab){
        case "1":
            NGUITools.SetActive(PanelContent1,true);
            NGUITools.SetActive(PanelContent2,false);
            NGUITools.SetActive(resRoot,true);
            NGUITools.SetActive(Shield,false);
            refreshRes();
            resGoodsList();
            NGUITools.SetActive(LabelDownjoyAlert.gameObject,false);
            break;
        case "2":
            NGUITools.SetActive(LabelDownjoyAlert.gameObject,false);
            NGUITools.SetActive(PanelContent2,true);
            NGUITools.SetActive(PanelContent1,false);
            NGUITools.SetActive(resRoot,false);
            NGUITools.SetActive(Shield,true);
            refreshRes();
            resProtectList();
            break;
        }
    }

    private void resProtectList(){
        ArrayList all = DBCFShield.getAll();
        resetList(grid2,Utl.loadGobj("prefab/ui/cell/cellGoods"),all,typeof(NCellGoods),initProtectGodds);
    }

    private void initProtectGodds(GameObject go,object obj){
        NCellGoods cell = go.GetComponent<NCellGoods>();
        cell.init((DBShield)obj,onClickProtectCell);
    }

    private void onClickProtectCell(object obj){
        // Shields cannot be bought in taste mode; the alert offers reloading into network mode
        // through Reloading.
        if(GlVar.isTasteMode){
            NPanelAlert.show(AlertSize.SmallAlert,Utl.getLocString("NotWorkForTasteMode"),"NetworkMode",Reloading,"Cancel",null);
            return;
        }
        NCellGoods tPCell = (NCellGoods)obj;
        selectedProtectGoods = tPCell;
        NPanelAlert.show(AlertSize.SmallAlert,Utl.getLocString("BuyShieldAlert"),doBuyProtectCell);
    }
    
    private void doBuyProtectCell(){     
        // Remaining shield time in hours plus the item's hours may not exceed 96, and time already
        // expired is clamped to 0. Example: 80 hours left plus a 24-hour item is 104, so the
        // purchase is refused.
        long cooldown = GlVar.userInfor.protectTime - Utl.nowMS();
        cooldown = cooldown < 0 ? 0 : cooldown;
        float time = cooldown / (3600f * 1000f);
        if(time + selectedProtectGoods.data2.WorkTime > 96){
            NAlertTxt.add(Utl.getLocString("ProtectAlert"),Color.red);
            return;
        }
        // When crystal runs short, the panel switches to tab 1, where crystal goods are sold. No
        // crystal is taken here; the onBuyShield reply takes it.
        if(GlVar.userInfor.crystal < selectedProtectGoods.data2.CostResValue){
            init("1");
            refreshPanel();
            NAlertTxt.add(Utl.getLocString("CrystalNotEnough"),Color.red);
            return;
        }
        buyProtectTime(selectedProtectGoods);
    }

    private void buyProtectTime(NCellGoods cell){
        NHotWheel.show();
        // Sends the crystal cost and the duration in milliseconds (hours × 3,600,000).
        Net.buyProtectTime(cell.data2.CostResValue,cell.data2.WorkTime * 3600 * 1000);
    }

    private void resGoodsList(){
        ArrayList arr = DBUtl.getResGoods();
        resetList(gridRes,Utl.loadGobj("prefab/ui/cell/cellResGoods"),arr,typeof(NCellResGoods),initResGodds);
        arr.Clear();
        arr = null;
    }
    
    private void initResGodds(GameObject go,object obj){
        NCellResGoods cellres = go.GetComponent<NCellResGoods>();
        cellres.init((DBShopRes)obj,onClickResGoods);
    }
    
    private void onClickResGoods(object obj){
        NCellResGoods tPCell = (NCellResGoods)obj;
        selectedResGoods = tPCell;
        // Goods with CostResType "c" go to doBuyRes, which spends crystal, and skip the taste-mode
        // check here; every other cost type goes through a pay order.
        if(tPCell.data.CostResType == "c"){
            NPanelAlert.show(AlertSize.SmallAlert,Utl.getLocString("BuyResConfirm"),doBuyRes);
            return;
        }
        if(GlVar.isTasteMode){
            NPanelAlert.show(AlertSize.SmallAlert,Utl.getLocString("NotWorkForTasteMode"),"NetworkMode",Reloading,"Cancel",null);
            return;
        }
        // A monthly item that the cell reports as already owned cannot be bought again.
        if(tPCell.data.Identifier!=null && tPCell.data.Monthly && tPCell.isHaveMonthGem){
            NAlertTxt.add(Utl.getLocString("HaveMonthGem"),Color.red);
            return;
        }
        if(Cfg.self.isNetwork){
            if(tPCell.data.Monthly){
                NPanelAlert.show(AlertSize.SmallAlert,Utl.getLocString("BuyMonthGemDesc"),getOrder);
            }else{
                NPanelAlert.show(AlertSize.SmallAlert,Utl.getLocString("91PayDesc"),getOrder);
            }
            
        }else{
            // Offline, the crystal amount is credited at once with no payment step.
            GlVar.userInfor.crystal += tPCell.data.BuyResValue;
            NAlertTxt.add(Utl.getLocString("BuySuccess"),Color.yellow,1.5f);
            refreshPanel();
        }
    }


    private void doBuyRes(){
        NCellResGoods tPCell = selectedResGoods;
        // Type "b" buys a builder. Crystal is checked locally; online it is taken before
        // Net.buyOrder, and the amount is kept in pendingOrderCost for a refund on failure.
        if(tPCell.data.BuyResType == "b"){
            if(tPCell.data.CostResValue > GlVar.userInfor.crystal){
                NAlertTxt.add(Utl.getLocString("CrystalNotEnough"),Color.red);
                return;
            }
            if(Cfg.self.isNetwork){
                pendingOrderCost = (int)tPCell.data.CostResValue;
                GlVar.userInfor.crystal -= (int)tPCell.data.CostResValue;
                Net.buyOrder((int)tPCell.data.CostResValue);
                DBUtl.saveUser(GlVar.userInfor);
            }else{
                GlVar.userInfor.maxOrderNum ++;
                SIsland.self.addWorker();
                NAlertTxt.add(Utl.getLocString("BuySuccess"),Color.yellow,1.5f);
                refreshPanel();
            }
        }else if(tPCell.data.BuyResType == "x"){
            if(GlVar.isTasteMode){
                NPanelAlert.show(AlertSize.SmallAlert,Utl.getLocString("NotWorkForTasteMode"),"NetworkMode",Reloading,"Cancel",null);
                return;
            }
            
            NHotWheel.show();
            Net.buyTreasureBox((int)tPCell.data.CostResValue,tPCell.data.BuyResValue);
        }else{
            // Any other BuyResType is the resource kind, passed to Net.buyRes or, offline,
            // straight to headquarters storage.
            if(tPCell.data.CostResValue > GlVar.userInfor.crystal){
                NAlertTxt.add(Utl.getLocString("CrystalNotEnough"),Color.red,1.5f);
                return;
            }
            if(Cfg.self.isNetwork){
                Net.buyRes(tPCell.data.BuyResType,tPCell.data.BuyResValue,(int)tPCell.data.CostResValue);
                NHotWheel.show();
            }else{
                SIsland.self.headquarters.storageRes(tPCell.data.BuyResType, tPCell.data.BuyResValue);
                NAlertTxt.add(Utl.getLocString("BuySuccess"),Color.yellow,1.5f);
                refreshPanel();
            }
        }
    }
	private void getOrder(){
		// Sends the selected item's identifier with empty content; the reply arrives as
		// onCreateOrderPayMoney, which starts the payment.
		NHotWheel.showImm();
		string content = string.Empty;
		Net.createPayOrder(selectedResGoods.data.Identifier,content);
	}
    
    private void Reloading(){
        Main.self.reLoading();
    }

    public void refreshRes(){
        int goldCap,oilCapability;
        // Each slider shows stock over capacity, e.g. 1500 gold with a 6000 cap gives 0.25; a cap
        // of 0 or less shows 0, which avoids dividing by zero. The GlVar amounts are also written
        // back into the island data.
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
        // Shown as free builders over the builder cap, e.g. "1/3".
        lbBuilder.text = freeBuilder + "/" + GlVar.userInfor.maxOrderNum;
        
        if(NPanelMain._self != null){
            NPanelMain._self.refreshRes();
            NPanelMain._self.refreshBuilder();
        }
        // Cancelling first keeps a single countdown chain running however often refreshRes is
        // called.
        CancelInvoke("cooldownShieldTime");
        cooldownShieldTime();
    }

    /// <summary>
    /// Shows the shield time left and calls itself again one second later while it is positive;
    /// once the shield has expired it shows the "None" text and stops.
    /// </summary>
    private void cooldownShieldTime(){
        long cooldown = GlVar.userInfor.protectTime - Utl.nowMS();
        if(cooldown > 0){
            LabelShield.text = DateEx.ToTime(cooldown);
            Invoke("cooldownShieldTime", 1);
        }else{
            LabelShield.text = Utl.getLocString("None");
        }
    }
    
    /// <summary>
    /// Scrolls the grid to the first resource cell whose BuyResType is "b" and returns its
    /// transform, or null if the list has none.
    /// </summary>
    public Transform getBuilderCell(bool isMoveto = false){
        int childCount = gridRes.transform.childCount;
        NCellResGoods cell = null;
        for(int i = 0; i < childCount; i++){
            cell = gridRes.transform.GetChild(i).GetComponent<NCellResGoods>();
            if(cell != null && cell.data.BuyResType == "b"){
                movetoCell.moveTo(cell.gameObject);
                return cell.transform;
            }
        }
        return null;
    }

    private void OnClickTab(GameObject button){
        // The tab button's GameObject name is used directly as the tab key.
        currTab = button.name;
        showContent();
    }

    public override void hidePanel (){
        base.hidePanel();
        // Stops the shield countdown started by refreshRes.
        CancelInvoke();
    }

    public override void showPanel(){
        base.showPanel();
    }
}
