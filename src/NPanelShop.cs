/*
 * Building shop with four tabs. Each tab lists the configured goods of some shop types, sorted
 * with ShopSort and built into gridBuy through resetList. refreshPanel shows the current tab and
 * turns on each tab's indicator when DBUtl.isCanCreateBuilding holds for any type in that tab.
 * refreshRes fills the gold, oil, crystal and builder readouts, copies gold and oil into
 * SIsland.self.data, and asks the main panel to refresh too. Clicking a good closes the shop and
 * places the item on the island. getBuildingCell finds a listed good by GID and scrolls to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NPanelShop : NAbsPanel
{
    public const string pName = "PanelShop";

    public UIMoveToCell movetoCell;

    public UIGrid gridBuy;
    public GameObject PanelBuilding;

    public Transform tabRoot;
    public GameObject tabState1;
    public GameObject tabState2;
    public GameObject tabState3;
    public GameObject tabState4;

    public UILabel LabelCrystal;

    public UILabel LabelGold;
    public UISlider sliderGold;

    public UILabel LabelOil;
    public UISlider sliderOil;

    public UILabel lbBuilder;

    /// <summary>
    /// Tab key from "1" to "4", compared against the tab GameObject names. init sets it before the
    /// panel is shown, and the default is "1".
    /// </summary>
    private string currTab = "1";
    public static NPanelShop self()
    {
        return NPanelManager.getPanel(pName) as NPanelShop;
    }
    public void init(string tab)
    {
        currTab = tab;
    }
    public override void procNetwork(OnNetWorkData data)
    {
        
    }

    public override void refreshPanel()
    {
        showContent(currTab);

        setTabSelected(tabRoot, currTab);
        // Tab 1's indicator covers res and operbuild, tab 2 atk and defend, tab 3 trap, and tab 4
        // deco.
        if (DBUtl.isCanCreateBuilding((int)ShopType.res) || DBUtl.isCanCreateBuilding((int)ShopType.operbuild))
        {
            NGUITools.SetActive(tabState1, true);
        }
        else
        {
            NGUITools.SetActive(tabState1, false);

        }

        if (DBUtl.isCanCreateBuilding((int)ShopType.atk) || DBUtl.isCanCreateBuilding((int)ShopType.defend))
        {
            NGUITools.SetActive(tabState2, true);
        }
        else
        {
            NGUITools.SetActive(tabState2, false);
        }

        if (DBUtl.isCanCreateBuilding((int)ShopType.trap))
        {
            NGUITools.SetActive(tabState3, true);
        }
        else
        {
            NGUITools.SetActive(tabState3, false);
        }

        if (DBUtl.isCanCreateBuilding((int)ShopType.deco))
        {
            NGUITools.SetActive(tabState4, true);
        }
        else
        {
            NGUITools.SetActive(tabState4, false);
        }
    }

    /// <summary>
    /// The clicked object's name becomes the tab key, so the tab objects must be named "1" to "4"
    /// to show any list.
    /// </summary>
    void OnClickTab(GameObject go)
    {
        currTab = go.name;
        showContent(currTab);
    }

    /// <summary>
    /// Resources are refreshed on every call. A key outside "1" to "4" leaves the list as it was.
    /// </summary>
    private void showContent(string tab)
    {
        refreshRes();
        switch (tab)
        {
            case "1":
                showBuildings();
                break;
            case "2":
                showDefenses();
                break;
            case "3":
                showTrap();
                break;
            case "4":
                showDecoration();
                break;
        }
    }

    /// <summary>
    /// Resource, operation and barbaric goods are merged into one list and sorted. Each item
    /// becomes a cellGoods prefab set up by initCellGoods.
    /// </summary>
    private void showBuildings()
    {
        ArrayList arr = new ArrayList();
        arr.AddRange(DBUtl.getCfgGoodsByType((int)ShopType.res));
        arr.AddRange(DBUtl.getCfgGoodsByType((int)ShopType.operbuild));
        arr.AddRange(DBUtl.getCfgGoodsByType((int)ShopType.barbaric));
        arr.Sort(new ShopSort());
        resetList(gridBuy, Utl.loadGobj("prefab/ui/cell/cellGoods"), arr, typeof(NCellGoods), initCellGoods);
        arr.Clear();
        arr = null;
    }

    private void showDefenses()
    {
        ArrayList arr = new ArrayList();
        arr.AddRange(DBUtl.getCfgGoodsByType((int)ShopType.defend));
        arr.AddRange(DBUtl.getCfgGoodsByType((int)ShopType.atk));
        arr.Sort(new ShopSort());
        resetList(gridBuy, Utl.loadGobj("prefab/ui/cell/cellGoods"), arr, typeof(NCellGoods), initCellGoods);
        arr.Clear();
        arr = null;
    }

    private void showTrap()
    {
        ArrayList arr = new ArrayList();
        arr.AddRange(DBUtl.getCfgGoodsByType((int)ShopType.trap));
        arr.Sort(new ShopSort());
        resetList(gridBuy, Utl.loadGobj("prefab/ui/cell/cellGoods"), arr, typeof(NCellGoods), initCellGoods);
        arr.Clear();
        arr = null;
    }

    private void showDecoration()
    {
        ArrayList arr = new ArrayList();
        arr.AddRange(DBUtl.getCfgGoodsByType((int)ShopType.deco));
        arr.Sort(new ShopSort());
        resetList(gridBuy, Utl.loadGobj("prefab/ui/cell/cellGoods"), arr, typeof(NCellGoods), initCellGoods);
        arr.Clear();
        arr = null;
    }

    private void initCellGoods(GameObject go, object obj)
    {
        NCellGoods cell = go.GetComponent<NCellGoods>();
        cell.init((DBShop)obj, this.onclickGoods);
    }

    /// <summary>
    /// Closes the shop at once and clears the selection before placing anything. A good with GID 9
    /// is added as an obstruction, and every other GID as a building.
    /// </summary>
    public void onclickGoods(object obj)
    {

        NPanelManager.hideTopPanelImmed();
        GlVar.setSelectedBuilding(null);
        NCellGoods cell = (NCellGoods)obj;
        if (cell.data.GID == 9)
        {
            SIsland.self.addObstruct(cell.attr);
        }
        else
        {
            SIsland.self.addBuilding(cell.attr);
        }
    }

    /// <summary>
    /// Each slider shows the stored amount divided by capacity. For example, gold 500 with maxGold
    /// 1000 gives 0.5. A capacity of 0 sets the slider to 0 instead of dividing.
    /// </summary>
    public void refreshRes()
    {
        int maxGold = 0;
        int maxOil = 0;
        DBUtl.maxStoreRes(SIsland.self.data, out maxGold, out maxOil);

        LabelGold.text = GlVar.islandInfor.gold.ToString();
        if (maxGold > 0)
        {
            sliderGold.sliderValue = (float)GlVar.islandInfor.gold / (float)maxGold;
        }
        else
        {
            sliderGold.sliderValue = 0;
        }
        // Copies the global gold into the island data, so both hold the same value.
        SIsland.self.data.gold = GlVar.islandInfor.gold;

        LabelOil.text = GlVar.islandInfor.oil.ToString();
        if (maxOil > 0)
        {
            sliderOil.sliderValue = (float)GlVar.islandInfor.oil / (float)maxOil;
        }
        else
        {
            sliderOil.sliderValue = 0;
        }
        SIsland.self.data.oil = GlVar.islandInfor.oil;
        LabelCrystal.text = GlVar.userInfor.crystal.ToString();

        // Shows free builders over the maximum, for example "2/5".
        int num = DBUtl.getFreeBuilders();
        lbBuilder.text = num + "/" + GlVar.userInfor.maxOrderNum;


        // The main panel refreshes only if it already exists.
        if (NPanelMain._self != null)
        {
            NPanelMain._self.refreshRes();
            NPanelMain._self.refreshBuilder();
        }

    }

    /// <summary>
    /// Returns the first cell whose GID matches, after scrolling the list to it, or null when no
    /// cell matches.
    /// </summary>
    public Transform getBuildingCell(int gid, bool isMoveto = false)
    {
        int childCnt = gridBuy.transform.childCount;
        NCellGoods cell = null;
        for (int i = 0; i < childCnt; i++)
        {
            cell = gridBuy.transform.GetChild(i).GetComponent<NCellGoods>();
            if (cell != null && cell.data.GID == gid)
            {
                movetoCell.moveTo(cell.gameObject);

                return cell.transform;
            }
        }
        return null;
    }
}
