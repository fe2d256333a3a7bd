/*
 * Tech center panel: refreshPanel reads the tech feature from GlVar.islandInfor and lists every
 * tech unit with its level. It then shows either the running upgrade, with a live countdown and
 * speed-up cost, or an idle prompt. The countdown reschedules itself each second through Invoke,
 * and hidePanel cancels it. A unit click opens NPanelUnitInfor, and the speed-up button pays gems
 * to finish the upgrade.
 */
using UnityEngine;
using System.Collections;

public class NPanelTechCenter : NAbsPanel {
    public UIGrid grid;

    public UILabel lablSpeedUp;
    public UISprite spSpeedUp;

    public UILabel label1;
    public UILabel label2;
    public UISprite spSelectedUnit;
    public GameObject ButtonImmed;
    private DBBuildingFeatureTech techFeateure;

    public static NPanelTechCenter self(){
        return (NPanelTechCenter)NPanelManager.getPanel("PanelTechCenter");
    }

    public override void refreshPanel (){
        techFeateure = GlVar.islandInfor.TechCenterFeature;
        showTechList();
        doUpgradeTech();
    }

    public override void procNetwork (OnNetWorkData data){
        
    }
    
    public override void hidePanel (){
        hideWithEffect(false);
        CancelInvoke();
    }

    private void showTechList(){
        ArrayList arr = new ArrayList();
        if(techFeateure.techMapShip != null){
            ArrayList allTcfg = DBUtl.getCfgTech();
            for(int i = 0; i < allTcfg.Count; i++){
                DBWarUnit confSh = (DBWarUnit)allTcfg[i];
                if(confSh == null) continue;
                SubUnitSimple tempUnit = new SubUnitSimple();
                tempUnit.icon = "ShipIcon_" + confSh.Icon;
                // A GID missing from techMapShip, or stored at 0 or below, is shown as level 1.
                int lev = techFeateure.techMapShip[confSh.GID] == null ? 1 : (int)techFeateure.techMapShip[confSh.GID];
                tempUnit.gid = confSh.GID;
                tempUnit.lev = lev <= 0 ? 1 : lev;
                tempUnit.text1 = string.Empty;
                tempUnit.text2 = string.Empty;
                arr.Add(tempUnit);
            }
        }
        resetList(grid,Utl.loadGobj("prefab/ui/cell/cellUnit"),arr,typeof(NCellUnit),initUnit);
    }

    private void initUnit(GameObject go,object obj){
        NCellUnit cell = go.GetComponent<NCellUnit>();
        cell.init((SubUnitSimple)obj,onClickUnit);
    }

    private void onClickUnit(object obj){
        NCellUnit cell = (NCellUnit)obj;
        SubUnitSimple unit = (SubUnitSimple)cell.data;
        DBWarUnit capfg;
        if(unit.lev <= 0){
            capfg = DBWarUnit.parse(DBCFWarUnit.getbyGIDAndLev(unit.gid,1).ToMap());
        }else{
            int maxLev = DBCFWarUnit.getMaxLev(unit.gid);
            // Clamps the level to the highest configured one so the lookup finds a row.
            unit.lev = unit.lev > maxLev ? maxLev : unit.lev;
            capfg = DBCFWarUnit.getbyGIDAndLev(unit.gid,unit.lev);
        }
        NPanelUnitInfor.self().init(capfg,true);
        NPanelManager.showTopPanel(NPanelUnitInfor.self(),true,true);
    }


    private void doUpgradeTech(){
        if(techFeateure.currUpTechGid > 0){
            // Shows the target level: stored level + 1, a level missing or at zero counting as 1, as
            // NPanelUnitInfor and finishUpgradeTech take it.
            int tempLev = Mathf.Max(1, MapEx.getInt(techFeateure.techMapShip, techFeateure.currUpTechGid)) + 1;
            DBWarUnit cfg = DBCFWarUnit.getbyGIDAndLev(techFeateure.currUpTechGid,1);
            Utl.setSpriteFit(spSelectedUnit,"ShipIcon_" + cfg.Icon);
            // Clears the 180° Y flip that the idle branch applies.
            spSelectedUnit.transform.localEulerAngles = Vector3.zero;
            string str = Utl.getLocString("TechUpgrading");
            str = str.Replace("@TechName@",Utl.getLocString(cfg.NameKey));
            str = str.Replace("@Lev@",tempLev.ToString());
            label1.text = str;
            upgradingTech();
            NGUITools.SetActive(ButtonImmed,true);
        }else{
            // Idle: a mirrored person image at a fixed scale and no speed-up button.
            Utl.setSpriteFit(spSelectedUnit,"icon_person01");
            spSelectedUnit.transform.localScale = new Vector3(123,197,1);
            spSelectedUnit.transform.localEulerAngles = new Vector3(0,180,0);
            label1.text = Utl.getLocString("TechUpgradeAlert");
            label2.text = string.Empty;
            NGUITools.SetActive(ButtonImmed,false);
        }
    }

    private void upgradingTech(){
        if(techFeateure.currUpTechGid > 0){
            long cooldown = techFeateure.finishUpgradeTime - Utl.nowMS();
            // Milliseconds are integer-divided to seconds before conversion, e.g. 90,500 ms
            // becomes 90 s, and the gem label is updated on each tick.
            int gem = DBUtl.timeToGems((int)(cooldown / 1000));
            lablSpeedUp.text = gem.ToString();
            // Reschedules every second while time remains, then stops.
            if(cooldown > 0){
                label2.text = DateEx.ToTime(cooldown);
                Invoke("upgradingTech",1);
            }else{
                 CancelInvoke("upgradingTech");
            }
        }
    }

    private void OnClickButtonProc(){
        long cooldown = techFeateure.finishUpgradeTime - Utl.nowMS();
        int gem = DBUtl.timeToGems((int)(cooldown / 1000));
        // Without enough crystal, the shop opens on its crystal tab instead.
        if(gem > GlVar.userInfor.crystal){
            NPanelShop2.self().init("1");
            NPanelManager.showTopPanel(NPanelShop2.self());
            NAlertTxt.add(Utl.getLocString("CrystalNotEnough"),Color.red);
            return;
        }
        // The gem cost is passed to finishUpgradeTech, and refreshPanel then redraws the tech
        // center from the tech feature.
        SIsland.self.techCenter.finishUpgradeTech(gem);
        refreshPanel();
    }
}
