/*
 * Shows one hero's details: title, description, icon and two attribute grids. init must run before
 * refreshPanel, because refreshPanel reads attr, which init loads from the level-1 config for the
 * hero's gid. isUpgrade only controls whether the strengthen button is visible, and that button
 * passes the same hero record on to the strengthen panel. The first grid's cells compute their
 * values from the hero record and config; the second grid shows label/value rows built here.
 */
using UnityEngine;
using System.Collections;

public class NPanelHeroInfor : NAbsPanel {  
	public const string pName = "PanelHeroInfor";

    public GameObject ButtonStrengthen;
    public UILabel LabelTitle;
    public UIGrid gridAttr1;
    public UIGrid gridAttr2;
    public UISprite spriteIcon;
    public UILabel LabelDesc;

    private DBHero data;
    private DBWarUnit attr;
    /// <summary>
    /// Set by init; refreshPanel turns it into the strengthen button's visibility.
    /// </summary>
    private bool isUpgrade;

	public static NPanelHeroInfor self() {
		return (NPanelHeroInfor)NPanelManager.getPanel(pName);
	}

	public void init(DBHero data, bool isUpgrade) {
        this.isUpgrade = isUpgrade;
        this.data = data;
        // Level 1 is always used, so level-dependent config is not reflected in this panel.
        attr = DBCFWarUnit.getbyGIDAndLev(data.gid, 1);
    }

	public override void refreshPanel() {
		LabelTitle.text = Utl.getLocString(attr.NameKey);
        if (isUpgrade) {
            NGUITools.SetActive(ButtonStrengthen, true);
        }
        else {
            NGUITools.SetActive(ButtonStrengthen, false);
        }

        LabelDesc.text = Utl.getLocString(attr.DescKey);
        spriteIcon.spriteName = DBUtl.getShipIcon(attr);
        showAttr1();
        showAttr2();
    }

    public override void procNetwork(NAbsPanel.OnNetWorkData data)
    {
    }

    void showAttr1() {
        ArrayList dataList = new ArrayList();
        dataList.Add(NCellUnitAttr.AttrType.Life);
        dataList.Add(NCellUnitAttr.AttrType.Damage);
        dataList.Add(NCellUnitAttr.AttrType.AttackSpeed);
        // Each cell receives only an attribute type; the value comes from data and attr inside
        // NCellUnitAttr.
        resetList (gridAttr1, Utl.loadGobj ("prefab/ui/cell/cellUnitAttr"), dataList, typeof(NCellUnitAttr), initAttr1);
        dataList.Clear();
        dataList = null;
    }
    
    void initAttr1 (GameObject go, object obj){
        NCellUnitAttr cell = go.GetComponent<NCellUnitAttr>();
        // Items arrive as boxed AttrType values from showAttr1 and are cast back to the enum here.
        cell.init((NCellUnitAttr.AttrType)(int)obj, data, attr);
    }

    void showAttr2() {
        ArrayList dataList = new ArrayList();
        
        SubUnitSimple subUnit = new SubUnitSimple();
        subUnit = new SubUnitSimple();
        subUnit.gid = attr.GID;
        subUnit.lev = attr.Lev;
        subUnit.text1 = Utl.getLocString("MoveSpeed") + ":";
        subUnit.text2 = attr.MoveSpeed.ToString();
        dataList.Add(subUnit);
        
        subUnit = new SubUnitSimple();
        subUnit.gid = attr.GID;
        subUnit.lev = attr.Lev;
        subUnit.text1 = Utl.getLocString("AttackRange") + ":";
        subUnit.text2 = attr.AttackRange.ToString();
        dataList.Add(subUnit);
        
        subUnit = new SubUnitSimple();
        subUnit.gid = attr.GID;
        subUnit.lev = attr.Lev;
        subUnit.text1 = Utl.getLocString("PreferedTarget") + ":";
        // Example: a positive target type with mod 2 reads as the type name followed by
        // "(DamageX2)", using the localized word for Damage; zero or below reads as the localized
        // "None".
        subUnit.text2 = (attr.PreferedTargetType <= 0) ? Utl.getLocString("None") : (SType.typeName(attr.PreferedTargetType) + "(" + Utl.getLocString("Damage") + "X" + attr.PreferedTargetDamageMod + ")");
        dataList.Add(subUnit);
        
        subUnit = new SubUnitSimple();
        subUnit.gid = attr.GID;
        subUnit.lev = attr.Lev;
        subUnit.text1 = Utl.getLocString("AttackTarget") + ":";
        string str = attr.GroundTargets ? Utl.getLocString("GroundTarget") : string.Empty;
        // With both flags set, the text reads the ground label, then a comma, then the air label.
        str += attr.AirTargets ? (!string.IsNullOrEmpty(str) ? ("," + Utl.getLocString("AirTarget")) : string.Empty) : string.Empty;
        subUnit.text2 = str;
        dataList.Add(subUnit);
        
        // The radius row is added only for area damage, so this grid has either four or five rows.
        if (attr.DamageRadius > 0) {
            subUnit = new SubUnitSimple();
            subUnit.gid = attr.GID;
            subUnit.lev = attr.Lev;
            subUnit.text1 = Utl.getLocString("DamageRadius") + ":";
            subUnit.text2 = attr.DamageRadius.ToString();
            dataList.Add(subUnit);
        }
        
        resetList (gridAttr2, Utl.loadGobj ("prefab/ui/cell/cellUnitAttr2"), dataList, typeof(NCellUnitAttr2), initAttr2);
        dataList.Clear();
        dataList = null;
    }
    
    void initAttr2 (GameObject go, object obj){
        NCellUnitAttr2 cell = go.GetComponent<NCellUnitAttr2>();
        cell.init((SubUnitSimple)obj);
    }

    void OnClickButtonStrengthen() {
        NPanelHeroStrengthen.self().init(data);
        NPanelManager.showTopPanel(NPanelHeroStrengthen.self());
    }

} 
