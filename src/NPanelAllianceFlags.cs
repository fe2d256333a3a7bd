/*
 * Shows a grid of 28 alliance flag cells and reports the flag the player picks. refreshPanel
 * builds the ids 1 to 28 and lists one cell per id. A cell click previews the flag sprite named
 * from its id and passes that id, as an int, to the callback given to init, if one was set.
 */
using System.Collections;
using SimpleFramework;
using UnityEngine;

public class NPanelAllianceFlags : NAbsPanel
{
    public UIGrid grid;
    public UISprite selectSpFlag;
    
    private DelegateWithParam OnSelectedFlag;

    public NPanelAllianceFlags() : base(){}

    public static NPanelAllianceFlags self()
    {
         return NPanelManager.getPanel("PanelAllianceFlags") as NPanelAllianceFlags;
    }
    
    public void init(DelegateWithParam OnSelectedFlag)
    {
        this.OnSelectedFlag = OnSelectedFlag;
    }
    
    public override void refreshPanel()
    {
        ArrayList flags = new ArrayList();
        for (int i = 1; i <= 28; i++)
        {
            flags.Add(i);
        }
        resetList(grid,
        		  Utl.loadGobj("prefab/ui/cell/cellAllianceFlag"), flags,
                  typeof(NCellAllianceFlag), new InitCellDelegate(initCellFlag));
        flags.Clear();
        flags = null;
       
    }
    
    public override void procNetwork(OnNetWorkData data){}
    
    private void initCellFlag(GameObject go, object obj)
    {
        NCellAllianceFlag cell = go.GetComponent<NCellAllianceFlag>();
        cell.init((int)obj, new DelegateWithParam(this.onClickFlag));
    }
	
    private void onClickFlag(object obj)
    {
        NCellAllianceFlag cell = (NCellAllianceFlag)obj;
        // Sprite names are iconAlliance_ followed by the id, the same pattern the other alliance
        // panels use for flags.
        selectSpFlag.spriteName = "iconAlliance_" + cell.id;
        
        if (OnSelectedFlag != null)
        {
            OnSelectedFlag(cell.id); 
        }
    }
}
