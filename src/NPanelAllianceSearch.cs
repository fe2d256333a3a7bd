/*
 * Searches alliances by name and lists the results. The search click validates the name the same
 * way alliance creation does and sends the request. The onSearchClan reply replaces dataList with
 * NClan entries and redraws the grid. Clicking a result opens NPanelAllianceProc, which offers
 * join only to a player without an alliance.
 */
using System;
using System.Collections;
using SimpleFramework;
using ServiceClientBuilder;
using UnityEngine;

public class NPanelAllianceSearch : NAbsPanel
{
    public GameObject panelSearch;
    public GameObject panelSearchResult;
    public UIInput InputName;
    
    public UILabel LabelResultAlert;
    public UIGrid grid;
    
    /// <summary>
    /// Starts empty and keeps the last results, so reopening the panel redraws them.
    /// </summary>
    private ArrayList dataList = new ArrayList();
    
    private int index = 1;
    
    public NPanelAllianceSearch() : base()
    {
    
    }

    public override void refreshPanel()
    {
    }
    
    public override void procNetwork(OnNetWorkData data)
    {
        if (data.succ == 0)
        {
            switch (data.interfaceName)
            {
                case "onSearchClan":
                    dataList = (ArrayList)data.obj;
                    showSearchResult();
                break;
            }
        }   
    }
    
    public override void showPanel()
    {
        base.showPanel();
        showSearchResult();
        // The no-result label is hidden after redrawing, so reopening the panel never shows it,
        // even when the list is empty.
        NGUITools.SetActive(LabelResultAlert.gameObject, false);
    }
    
    private void OnClickButtonSearch()
    {
        InputName.text = InputName.text.Trim();
        if (string.IsNullOrEmpty(InputName.text) || (Utl.getStringLen(InputName.text) > 10))
        {
            NAlertTxt.add(Utl.getLocString("AllianceNameAlert"), Color.red, 1);
            return;
        }
        
        NHotWheel.showImm();
        Net.searchClan(InputName.text);
    }
    
    private void showSearchResult()
    {
        // index restarts at 1 so that initAlliance numbers cells 1, 2, 3 as it is called.
        index = 1;
        resetList(grid,
                      Utl.loadGobj("prefab/ui/cell/cellAlliance"), dataList,
                      typeof(NCellAlliance), new InitCellDelegate(this.initAlliance));
        
        if (dataList.Count > 0)
        {
            NGUITools.SetActive(LabelResultAlert.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(LabelResultAlert.gameObject, true);
        }
    }
    
    private void initAlliance(GameObject go, object obj)
    {
        NCellAlliance cell = go.GetComponent<NCellAlliance>();
        cell.init(this.index, (NClan)obj, new DelegateWithParam(this.onClickAlliance));
        this.index++;
    }
    
    private void onClickAlliance(object obj)
    {
        NCellAlliance cell = (NCellAlliance)obj;
        
        // Join is offered only when the player's alliance id is null or empty.
        if (string.IsNullOrEmpty(GlVar.getAlliance().id))
        {
            NPanelAllianceProc.self().init(cell.data, true, true, false, false);
        }
        else
        {
            NPanelAllianceProc.self().init(cell.data, true, false, false, false);
        }
        
        NPanelManager.showTopPanel(NPanelAllianceProc.self(), true, true);
    }
}
