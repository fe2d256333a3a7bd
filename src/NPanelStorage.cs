/*
 * Storage panel listing the island's ships: refreshPanel copies GlVar.islandInfor.ships into a
 * list and builds NCellUnit cells, each showing a ship's icon, level and count.
 */
using UnityEngine;
using System.Collections;
using System;

public class NPanelStorage : NAbsPanel {
    public UIGrid gridShips;
    public UIGrid gridProp;
    
    public static NPanelStorage self(){
        return (NPanelStorage)NPanelManager.getPanel("PanelStorage");
    }
    
    public override void procNetwork (OnNetWorkData data){
        
    }
    
    public override void hidePanel (){
        hideWithEffect(false);
    }
    
    public override void refreshPanel(){
        ArrayList arr = new ArrayList();
        // Null or empty ships leave the list empty, so resetList gets no items.
        if(GlVar.islandInfor.ships == null || GlVar.islandInfor.ships.Count <= 0){
        
        }else{
            arr.AddRange(GlVar.islandInfor.ships);
        }
        resetList(gridShips,Utl.loadGobj("prefab/ui/cell/cellUnit"),arr,typeof(NCellUnit),initShip);
        arr.Clear();
        arr = null;
    }
    
    private void initShip(GameObject go,object obj){
        NCellUnit cell = go.GetComponent<NCellUnit>();
        DBIslandUnit unit = (DBIslandUnit)obj;
        SubUnitSimple tempUnit = new SubUnitSimple();
        tempUnit.gid = unit.gid;
        tempUnit.lev = unit.lev;
        tempUnit.icon = DBUtl.getShipIcon(unit.gid);
        tempUnit.text1 = unit.num.ToString();
        tempUnit.text2 = string.Empty;
        // No click callback is given, so the cells are display only.
        cell.init(tempUnit,null);
    }
}
