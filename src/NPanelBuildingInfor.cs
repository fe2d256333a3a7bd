/*
 * A Unity NGUI panel that shows one building's details: its title, description, icon, cost, build
 * time, attribute grids and a grid of what the next level brings. In upgrade mode it also shows
 * whether the upgrade can start. One of the two init overloads has to run before refreshPanel,
 * because they fill the building, buildingAttr and buildingNextLevAttr fields that every display
 * method reads. refreshPanel sets the title and the upgrade controls, then showContent fills the
 * texts and calls the grid builders. Each builder collects an ArrayList of attribute types or
 * SubUnitSimple entries and passes it to resetList with a per-cell init callback. In NPC edit mode
 * an extra input shows a resource building's resProc value and lets it be edited.
 */
using System;
using System.Collections;
using UnityEngine;

public class NPanelBuildingInfor : NAbsPanel
{
	/// <summary>
	/// Key that self() uses to look this panel up in NPanelManager.
	/// </summary>
	public const string pName = "PanelBuildingInfor";
	
	public UILabel LabelTitle;
	public UILabel buildTimeLebel;
	public UILabel labelCost;
	public UILabel labelDesc;
	public UISprite spCostIcon;
	public UIGrid gridAttr;
    public UIGrid gridAttr2;
    public UIGrid gridNextOpen;
	public UISprite Sprite_icon;
	public GameObject buttonUpgrade;
	
	public GameObject PanelEditorMode;
	public UIInput     inputRes;
	
	public UILabel LabelRequriement;
	
	public GameObject UpgradeButton;
	
	/// <summary>
	/// Set only by init(bool); the DBBuilding overload sets it to null, and getDockyardShips then
	/// returns an empty list.
	/// </summary>
	private SBuilding building;
	private DBBuilding buildingAttr;
	/// <summary>
	/// Config row that the attribute cells compare against buildingAttr; init(bool) and the
	/// DBBuilding overload fill it differently.
	/// </summary>
	private DBBuilding buildingNextLevAttr;
	/// <summary>
	/// Chooses the upgrade-confirm layout (cost, build time, upgrade button) over the plain info
	/// layout.
	/// </summary>
	private bool isUpgrade;
	/// <summary>
	/// When true, initAttr passes comparison mode to the attribute cells even if isUpgrade is
	/// false.
	/// </summary>
	private bool isNewBuilding;
	public NPanelBuildingInfor()
	{
	}
	
	public static NPanelBuildingInfor self()
	{
		return (NPanelBuildingInfor)NPanelManager.getPanel(pName);
	}
	
	public override void procNetwork( NAbsPanel.OnNetWorkData data )
	{
	}
    
    public override void hidePanel()
    {
        this.hideWithEffect(false);
    }
	
	/// <summary>
	/// Reads the globally selected building and looks up the config row one level above it. If
	/// nothing is selected, the three data fields keep whatever an earlier call left in them.
	/// </summary>
	public void init(bool isUpgrade)
	{
		this.isUpgrade = isUpgrade;
        this.isNewBuilding = false;
		if (GlVar.selectedBuilding != null) {
			building = (SBuilding)GlVar.selectedBuilding;
			buildingAttr = building.attr;
			buildingNextLevAttr = DBCFBuilding.getbyGIDAndLev( buildingAttr.GID, buildingAttr.Lev + 1 );
		}
	}
    
    /// <summary>
    /// Unlike init(bool), the comparison row here is the row at ba.Lev itself, clamped to the
    /// highest configured level. For example, Lev 5 with a maximum of 4 looks up level 4, and Lev 2
    /// looks up level 2.
    /// </summary>
    public void init(DBBuilding ba, bool isUpgrade, bool isNewBuilding)
    {
        this.isNewBuilding = isNewBuilding;
        this.isUpgrade = isUpgrade;
        building = null;
        buildingAttr = ba;
        int lev = (ba.Lev);
        int maxLev = DBCFBuilding.getMaxLev(ba.GID);
        lev = lev > maxLev ? maxLev : lev;
        buildingNextLevAttr = DBCFBuilding.getbyGIDAndLev(buildingAttr.GID, lev);
    }
	
	/// <summary>
	/// Returns an empty string when the upgrade may start. Otherwise it returns each blocking
	/// reason on its own line, for example both a full builder queue and a headquarters-level
	/// requirement.
	/// </summary>
	private string checkCanUpgrade()
	{
		string reason = string.Empty;

        if (DBUtl.getFreeBuilders() <= 0)
        {
            // A newline is added only once some reason is already present, so the text never
            // starts with a blank line.
            reason += (reason.Length > 0 ? "\n" : string.Empty) + Utl.getLocString("BuilderQueueFull");
		}
		
		// Needs buildingNextLevAttr to be non-null. The localized text's @Name@ and @Lev@
		// placeholders are filled with the headquarters name and the required level.
		if( buildingNextLevAttr.HeadquartersLevel > SIsland.self.headquarters.data.lev ){
			string m = Utl.getLocString("NeedSomeThingLev");
			m = m.Replace("@Name@", Utl.getLocString("Headquarters") );
			m = m.Replace("@Lev@", buildingNextLevAttr.HeadquartersLevel + string.Empty );
			reason += (reason.Length > 0 ? "\n" : string.Empty) + m;
		}
		
		return reason;
	}
	/// <summary>
	/// The requirement label is cleared first, so text from an earlier opening never lingers on
	/// either branch.
	/// </summary>
	public override void refreshPanel()
	{
		LabelRequriement.text = string.Empty;
		
		if (isUpgrade){
			string tempStr = Utl.getLocString("UpgradeConfirm");
			// The title shows the target level: a selected building at lev 3 gives "@Lev@"
			// replaced with 4.
			tempStr = tempStr.Replace("@Lev@", (GlVar.selectedBuilding.lev + 1).ToString() );
			LabelTitle.text = tempStr;
			
			string sss = checkCanUpgrade();
			// An empty reason shows the upgrade button and the build-time label's parent group.
			// Any reason hides both and lists the reasons in the requirement label instead.
			if( string.IsNullOrEmpty(sss) ){
				NGUITools.SetActive(UpgradeButton, true);
				NGUITools.SetActive(buildTimeLebel.transform.parent.gameObject, true);
				LabelRequriement.text = string.Empty;
			}else{
				NGUITools.SetActive(UpgradeButton, false);
                NGUITools.SetActive(buildTimeLebel.transform.parent.gameObject, false);
				LabelRequriement.text = sss;
			}
		}else{
			int maxLev = DBCFBuilding.getMaxLev(buildingAttr.GID);
			string bName = Utl.getLocString(buildingAttr.NameKey);
			// The " Lv" suffix is added only when the building has more than one configured level,
			// giving titles such as "Name Lv2"; single-level buildings show just the name.
			if (maxLev > 1) {
				bName = PStr.begin()
					.a(bName)
						.a(" Lv")
						.a(buildingAttr.Lev)
						.end();
			}
			LabelTitle.text = bName;
			LabelRequriement.text = string.Empty;
			NGUITools.SetActive(UpgradeButton, false);
            NGUITools.SetActive(buildTimeLebel.transform.parent.gameObject, false);
		}
		
		showContent();
		
		/* 如果建筑资源编辑器模式 FOR NPC */
		if (GlVar.isEditNPC){
			if (GlVar.selectedBuilding != null){
				if (GlVar.selectedBuilding is SBuildingRes){
					NGUITools.SetActive(PanelEditorMode, true);
					inputRes.text = ((SBuildingRes)GlVar.selectedBuilding).featureData.resProc + string.Empty;
				}else{
					NGUITools.SetActive(PanelEditorMode, false);
				}
			}else{
				NGUITools.SetActive(PanelEditorMode, false);
			}
		}else{
			NGUITools.SetActive(PanelEditorMode, false);
		}
	}
	
	private void showContent()
	{
        // The description is put back at its default spot on each call, because the Type 4/5
        // branch below moves it lower and that position would otherwise persist into later
        // openings.
        labelDesc.transform.localPosition = new UnityEngine.Vector3(-429.26f, -23.4f, -5);
		labelDesc.text = Utl.getLocString( buildingAttr.DescKey );
			
		Sprite_icon.spriteName = DBUtl.getBuildingIcon( buildingAttr );
		
		if (isUpgrade) {
			// NextLevBuildTimeS is in seconds and DateEx.ToTime is given milliseconds: 90 becomes
			// 90000.
			buildTimeLebel.text = DateEx.ToTime( building.NextLevBuildTimeS * 1000 );
			labelCost.text = building.NextBuildCost + string.Empty;
			showBuildingNextLevOpen();
			// In upgrade mode the description is hidden and the next-level grid takes its place.
			NGUITools.SetActive(labelDesc.gameObject, false);
		} else {
			NGUITools.SetActive(gridNextOpen.gameObject, false);
			NGUITools.SetActive(labelDesc.gameObject, true);
            // GIDs 3 and 10 list their units even in info mode. For GID 3, showBuildingNextLevOpen
            // picks the ship stock rather than the arsenal unlocks when isUpgrade is false.
            if (buildingAttr.GID == 3 || buildingAttr.GID == 10)
            {
                this.showBuildingNextLevOpen();
            }
            else if (buildingAttr.Type == 4 || buildingAttr.Type == 5)
            {
                // Types 4 and 5 push the description down to y = -222. These are the same types
                // for which showBuildingAttr2 fills gridAttr2.
                labelDesc.transform.localPosition = new UnityEngine.Vector3(-429.26f, -222f, -5);
            }
		}
		
		// A BuildRscType of "o" selects one cost icon; any other value, including null, selects
		// the other.
		if( buildingAttr.BuildRscType == "o" ){
			spCostIcon.spriteName = "icon_icon_shiyou";
		}else{
			spCostIcon.spriteName = "icon_iocn_jinbi";			
		}
		
		showBuildingAttr();
        showBuildingAttr2();
	}
	
	/// <summary>
	/// Closes the top panel at once, starts the upgrade on the selected building (cast to
	/// SBuilding), then refreshes the main panel so it reflects the new state.
	/// </summary>
	public void OnClickButtonUpgrade(GameObject go)
	{
		NPanelManager.hideTopPanelImmed();
		((SBuilding)GlVar.selectedBuilding).startUpgrade();
		NPanelMain.self().refreshBuildingPoc();
		NPanelMain.self().refreshPanel();
	}
	
	/// <summary>
	/// Chooses the attribute rows from Type and GID. Type 2 gets Life plus gold or oil storage for
	/// GIDs 11 and 12, and production and capacity otherwise. Types 4 and 5 get Life and Damage.
	/// All other types get Life unless they are Type 6, plus one GID-specific row for GIDs 10, 3
	/// and 6; GID 1 adds nothing more.
	/// </summary>
	private void showBuildingAttr()
	{
		ArrayList list = new ArrayList();
		switch (this.buildingAttr.Type) {
		case 2:
			list.Add(NCellUnitAttr.AttrType.Life);
			if (buildingAttr.GID == 11) {
				list.Add(NCellUnitAttr.AttrType.StorageGold);
			} else if (buildingAttr.GID == 12) {
				list.Add(NCellUnitAttr.AttrType.StorageOil);
			} else{
				list.Add(NCellUnitAttr.AttrType.Product);
				list.Add(NCellUnitAttr.AttrType.MaxProductRes);
			}
			break;
		case 4:
			list.Add(NCellUnitAttr.AttrType.Life);
			list.Add(NCellUnitAttr.AttrType.Damage);
			break;
		case 5:
			list.Add(NCellUnitAttr.AttrType.Life);
			list.Add(NCellUnitAttr.AttrType.Damage);
			break;
		default:
			if (buildingAttr.Type != 6) {
				list.Add(NCellUnitAttr.AttrType.Life);
			}
			//default Data
			if (buildingAttr.GID == 10) {
				list.Add(NCellUnitAttr.AttrType.TroopHousing);
			} else if (buildingAttr.GID == 3) {
				list.Add(NCellUnitAttr.AttrType.ArsenalTroopHousing);
			} else if (buildingAttr.GID == 6) {
				list.Add(NCellUnitAttr.AttrType.Members);
			} else if (buildingAttr.GID == 1) {
			}
			break;
		}
		// The list holds boxed AttrType values; initAttr receives each one as obj and casts it
		// back.
		resetList(gridAttr, Utl.loadGobj("prefab/ui/cell/cellUnitAttr"), list, typeof(NCellUnitAttr), new InitCellDelegate(initAttr));
	}
	
	private void initAttr(GameObject go, object obj)
	{
		NCellUnitAttr nca = go.GetComponent<NCellUnitAttr>();
		// The last argument is true when either isNewBuilding or isUpgrade is set.
		nca.init((NCellUnitAttr.AttrType)(int)obj, this.buildingAttr, this.buildingNextLevAttr, isNewBuilding ? true : isUpgrade);
	}
    
    
    /// <summary>
    /// Picks the grid contents by GID: 1 shows headquarters gains, 2 shows tech unlocks, 3 shows
    /// arsenal unlocks when upgrading and ship stock otherwise, and 10 shows ship stock. Any other
    /// GID passes an empty list, so the grid is emptied.
    /// </summary>
    private void showBuildingNextLevOpen()
    {
        NGUITools.SetActive(this.gridNextOpen.gameObject, true);
        
        ArrayList list = new ArrayList();
        switch (this.buildingAttr.GID)
        {
            case 1:
                list = getHeadquartersLevInfor();
                break;
            case 2:
                list = getTechCenterLevOpen();
                break;
            case 3:
                if (this.isUpgrade)
                {
                    list = getArsenalLevOpen();
                }
                else
                {
                    list = getDockyardShips();
                }
                break;
            case 10:
                list = getDockyardShips();
                break;
            default:
                break;
        }
        this.resetList(this.gridNextOpen, Utl.loadGobj("prefab/ui/cell/cellUnit"), list, typeof(NCellUnit), new InitCellDelegate(this.initUnit));
        list.Clear();
        list = null;
    }
    
    
    /// <summary>
    /// Lists the ships held by this scene building's bid, with the count in text2 and an empty
    /// text1. Entries with num of 0 or less are skipped.
    /// </summary>
    private ArrayList getDockyardShips()
    {
        if (this.building == null)
        {
            return new ArrayList();
        }
        ArrayList list = GlVar.islandInfor.getShipsByBID(this.building.data.bid);
        ArrayList ret = new ArrayList();
        
        for (int i=0;i<list.Count;i++)
        {
            DBIslandUnit item = list[i] as DBIslandUnit;
            if (item.num <= 0)
            {
                continue;
            }
            SubUnitSimple unit = new SubUnitSimple();
            unit.icon = DBUtl.getShipIcon( item.gid );
            unit.gid = item.gid;
            unit.lev = item.lev;
            unit.text1 = string.Empty;
            int num = item.num;
            unit.text2 = num.ToString();
            ret.Add(unit);
        }
        list.Clear();
        list = null;
        
        return ret;
    }
    
    
    private void initUnit(GameObject go, object obj)
    {
        NCellUnit cellUnit = go.GetComponent<NCellUnit>();
        cellUnit.init((SubUnitSimple)obj, null);
    }
    
    
    /// <summary>
    /// For each building GID in DBGIDS.buildingGrids, compares the allowed count at the current
    /// headquarters level with the next level. For example, Wall 50 now and 75 next yields an entry
    /// "+25" with the level-1 Wall icon and its localized name. Both lookup arguments take the
    /// level value.
    /// </summary>
    private ArrayList getHeadquartersLevInfor()
    {
        ArrayList ret = new ArrayList();
        int diff = 0;
        int lev = GlVar.islandInfor.Headquarters.lev;
        SubUnitSimple unit = null;
        DBBuilding bdInfo = null;
        DBHeadquartersLevs currLev = DBCFHeadquartersLevs.getbyGIDAndLev(lev, lev);
        DBHeadquartersLevs nextLev = DBCFHeadquartersLevs.getbyGIDAndLev(lev + 1, lev + 1);
        for (int i=0,m=DBGIDS.buildingGrids.Length;i<m;i++)
        {
            switch (DBGIDS.buildingGrids[i])
            {
                case 1:
                    
                    break;
                case 2:
                    diff = nextLev.TechnologicalCentre - currLev.TechnologicalCentre;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(2, 1);
                    break;
                case 3:
                    diff = nextLev.Arsenal - currLev.Arsenal;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(3, 1);
                    break;
                case 4:
                    diff = nextLev.OilWell - currLev.OilWell;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(4, 1);
                    break;
                case 5:
                    diff = nextLev.GoldMine - currLev.GoldMine;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(5, 1);
                    break;
                case 6:
                    diff = nextLev.Alliance - currLev.Alliance;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(6, 1);
                    break;
                case 7:
                    
                    break;
                case 8:
                    diff = nextLev.Wall - currLev.Wall;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(8, 1);
                    break;
                case 9:
                    
                    break;
                case 10:
                    
                    break;
                case 11:
                    diff = nextLev.GoldStorage - currLev.GoldStorage;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(11, 1);
                    break;
                case 12:
                    diff = nextLev.OilStorage - currLev.OilStorage;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(12, 1);
                    break;
                case 1001:
                    diff = nextLev.Turret - currLev.Turret;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(1001, 1);
                    break;
                case 1002:
                    diff = nextLev.SpitfireTower - currLev.SpitfireTower;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(1002, 1);
                    break;
                case 1003:
                    diff = nextLev.HeavyGun - currLev.HeavyGun;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(1003, 1);
                    break;
                case 1004:
                    diff = nextLev.Mortar - currLev.Mortar;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(1004, 1);
                    break;
                case 1005:
                    diff = nextLev.Cannon - currLev.Cannon;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(1005, 1);
                    break;
                case 1006:
                    diff = nextLev.Thunderbolt - currLev.Thunderbolt;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(1006, 1);
                    break;
                case 1007:
                    diff = nextLev.DestroyerRocket - currLev.DestroyerRocket;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(1007, 1);
                    break;
                case 2000:
                    diff = nextLev.Landmine - currLev.Landmine;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(2000, 1);
                    break;
                case 2001:
                    diff = nextLev.AirBomb - currLev.AirBomb;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(2001, 1);
                    break;
                case 2002:
                    diff = nextLev.Mine - currLev.Mine;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(2002, 1);
                    break;
                case 2003:
                    diff = nextLev.FrozenMine - currLev.FrozenMine;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(2003, 1);
                    break;
                case 2004:
                    diff = nextLev.IceStorm - currLev.IceStorm;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(2004, 1);
                    break;
                case 2005:
                    diff = nextLev.Monster - currLev.Monster;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(2005, 1);
                    break;
                case 2006:
                    diff = nextLev.Swirl - currLev.Swirl;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(2006, 1);
                    break;
                case 9001:
                    diff = nextLev.Flag1 - currLev.Flag1;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(9001, 1);
                    break;
                case 9002:
                    diff = nextLev.Flag2 - currLev.Flag2;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(9002, 1);
                    break;
                case 9003:
                    diff = nextLev.Flag3 - currLev.Flag3;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(9003, 1);
                    break;
                case 9004:
                    diff = nextLev.Flag4 - currLev.Flag4;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(9004, 1);
                    break;
                case 9005:
                    diff = nextLev.Flag5 - currLev.Flag5;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(9005, 1);
                    break;
                case 9006:
                    diff = nextLev.Sculpture - currLev.Sculpture;
                    bdInfo = DBCFBuilding.getbyGIDAndLev(9006, 1);
                    break;
            }
            // GIDs with empty cases (1, 7, 9, 10) and GIDs missing from the switch keep diff at 0,
            // so they add no entry, and bdInfo is read only when diff is positive.
            if (diff > 0)
            {
                unit = new SubUnitSimple();
                unit.icon = DBUtl.getBuildingIcon( bdInfo );
                unit.lev = 0;
                unit.text1 = "+" + diff;
                unit.text2 = Utl.getLocString(bdInfo.NameKey);
                ret.Add(unit);
            }
            // Resetting diff here matters: without it, a skipped GID that follows a counted one
            // would repeat the previous diff with the previous bdInfo.
            diff = 0;
        }
        return ret;
    }
    /// <summary>
    /// Builds one entry per non-null tech config unit, labelled relative to the tech center level.
    /// With currLev 3, TechCenterLevel 4 gives "Deblocking", 6 gives "Locked", and 2 or 3 gives
    /// empty text.
    /// </summary>
    private ArrayList getTechCenterLevOpen()
    {
        int currLev = GlVar.islandInfor.TechCenter.lev;
        ArrayList ret = new ArrayList();
        ArrayList temp = DBUtl.getCfgTech();
        for (int j=0;j<temp.Count;j++)
        {
            DBWarUnit oo = (DBWarUnit)temp[j];
            if (null == oo)
            {
                continue;
            }
            SubUnitSimple unit = new SubUnitSimple();
            unit.icon = "ShipIcon_" + oo.Icon;
            if (oo.TechCenterLevel == currLev + 1)
            {
                unit.text1 = Utl.getLocString("Deblocking");
            }
            else if (oo.TechCenterLevel > currLev + 1)
            {
                unit.text1 = Utl.getLocString("Locked");
            }
            else
            {
                unit.text1 = string.Empty;
            }
            unit.lev = 0;
            unit.text2 = string.Empty;
            ret.Add(unit);
        }
        return ret;
    }
    /// <summary>
    /// Same labelling as getTechCenterLevOpen, but it compares each configured ship's ArsenalLev
    /// with the selected building's level, read from GlVar.selectedBuilding rather than the
    /// building field. It returns an empty list when nothing is selected.
    /// </summary>
    private ArrayList getArsenalLevOpen()
    {
        ArrayList ret = new ArrayList();
        if (GlVar.selectedBuilding == null)
        {
            return ret;
        }
        int currLev = GlVar.selectedBuilding.lev;
        ArrayList temp = new ArrayList();
        temp.AddRange(DBUtl.getCfgShips((SBuilding)GlVar.selectedBuilding));
        for (int j=0;j<temp.Count;j++)
        {
            DBIslandUnit oo = (DBIslandUnit)temp[j];
            SubUnitSimple unit = new SubUnitSimple();
            DBWarUnit shipInfo = DBCFWarUnit.getbyGIDAndLev(oo.gid, oo.lev);
            unit.icon = "ShipIcon_" + shipInfo.Icon;
            if (shipInfo.ArsenalLev == currLev + 1)
            {
                unit.text1 = Utl.getLocString("Deblocking");
            }
            else if (shipInfo.ArsenalLev > (currLev + 1))
            {
                unit.text1 = Utl.getLocString("Locked");
            }
            else
            {
                unit.text1 = string.Empty;
            }
            unit.lev = 0;
            unit.text2 = string.Empty;
            ret.Add(unit);
        }
        return ret;
    }
    
    
    /// <summary>
    /// Used only for Types 4 and 5; any other type hides the grid and returns. Rows, in order:
    /// build time, trigger radius (Type 5 only), range (labelled RealRange for Type 5, AttackRange
    /// otherwise), preferred target, damage radius, targets and attack type.
    /// </summary>
    private void showBuildingAttr2()
    {
        if (this.buildingAttr.Type !=4 && this.buildingAttr.Type != 5)
        {
            NGUITools.SetActive(gridAttr2.gameObject, false);
            return;
        }
        NGUITools.SetActive(gridAttr2.gameObject, true);
        
        ArrayList list = new ArrayList();
        
        SubUnitSimple aaa = new SubUnitSimple();
        aaa.gid = this.buildingAttr.GID;
        aaa.lev = this.buildingAttr.Lev;
        aaa.text1 = Utl.getLocString("BuildTime") + ":";
        // BuildTimeM is in minutes and is converted to milliseconds: 2 becomes 2 × 60 × 1000 =
        // 120000.
        aaa.text2 = DateEx.ToTime(this.buildingAttr.BuildTimeM * 60 * 1000);
        list.Add(aaa);
        
        if (this.buildingAttr.Type == 5)
        {
            aaa = new SubUnitSimple();
            aaa.gid = this.buildingAttr.GID;
            aaa.lev = this.buildingAttr.Lev;
            aaa.text1 = Utl.getLocString("TriggerRadius") + ":";
            aaa.text2 = this.buildingAttr.TriggerRadius + string.Empty;
            list.Add(aaa);
        }
        
        aaa = new SubUnitSimple();
        aaa.gid = this.buildingAttr.GID;
        aaa.lev = this.buildingAttr.Lev;
        if (this.buildingAttr.Type == 5)
        {
            aaa.text1 = Utl.getLocString("RealRange") + ":";
        }
        else
        {
            aaa.text1 = Utl.getLocString("AttackRange") + ":";
        }
        aaa.text2 = this.buildingAttr.AttackRange + string.Empty;
        list.Add(aaa);
        
        aaa = new SubUnitSimple();
        aaa.gid = this.buildingAttr.GID;
        aaa.lev = this.buildingAttr.Lev;
        aaa.text1 = Utl.getLocString("PreferedTarget") + ":";
        // A PreferedTargetType of 0 or less shows "None". Otherwise the type name is followed by
        // the damage multiplier, as in "Name(DamageX2)".
        aaa.text2 = (this.buildingAttr.PreferedTargetType <= 0 ? Utl.getLocString("None") : (SType.typeName(this.buildingAttr.PreferedTargetType) + "(" + Utl.getLocString("Damage") + "X" + this.buildingAttr.PreferedTargetDamageMod + ")"));
        list.Add(aaa);
        
        aaa = new SubUnitSimple();
        aaa.gid = this.buildingAttr.GID;
        aaa.lev = this.buildingAttr.Lev;
        aaa.text1 = Utl.getLocString("DamageRadius") + ":";
        aaa.text2 = this.buildingAttr.DamageRadius + string.Empty;
        list.Add(aaa);
        
        aaa = new SubUnitSimple();
        aaa.gid = this.buildingAttr.GID;
        aaa.lev = this.buildingAttr.Lev;
        aaa.text1 = Utl.getLocString("AttackTarget") + ":";
        string attackTarget = this.buildingAttr.GroundTargets ? Utl.getLocString("GroundTarget") : string.Empty;
        // Ground and air are joined with a comma only when both flags are set; with neither set
        // the value is empty.
        attackTarget += this.buildingAttr.AirTargets ? (!string.IsNullOrEmpty(attackTarget) ? ("," + Utl.getLocString("AirTarget")) : Utl.getLocString("AirTarget")) : string.Empty;
        aaa.text2 = attackTarget;
        list.Add(aaa);

        aaa = new SubUnitSimple();
        aaa.gid = this.buildingAttr.GID;
        aaa.lev = this.buildingAttr.Lev;
        aaa.text1 = Utl.getLocString("AttackType") + ":";
        switch (this.buildingAttr.GID)
        {
            case 2003:
            case 2004:
                attackTarget = Utl.getLocString("IceAttack");
                break;
            case 2005:
            case 2006:
                attackTarget = Utl.getLocString("KillAttack");
                break;
            default:
                // GIDs 2003 and 2004 show the ice label and 2005 and 2006 the kill label. Every
                // other GID shows the multi-target label when DamageRadius is above 0, and the
                // point label otherwise.
                attackTarget = this.buildingAttr.DamageRadius > 0 ? Utl.getLocString("MulAttack") : Utl.getLocString("PointAttack");
                break;
        }
        aaa.text2 = attackTarget;
        list.Add(aaa);
        
        
        resetList(gridAttr2, Utl.loadGobj("prefab/ui/cell/cellUnitAttr2"), list, typeof(NCellUnitAttr2), new InitCellDelegate(this.initAttr2));
        list.Clear();
        list = null;
    }
    private void initAttr2(GameObject go, object obj)
    {
        NCellUnitAttr2 ncUnit = go.GetComponent<NCellUnitAttr2>();
        ncUnit.init((SubUnitSimple)obj);
    }
    
    #region EDITOR MODE
    /* 保存建筑产出资源编辑器 FOR NPC */
	private void OnClickSaveRes()
	{
		// Values of 0 or below show a red alert and change nothing. A positive value is written to
		// the selected resource building's resProc, and its data is passed to
		// DBUtl.refreshIslandInfor; a selection that is not an SBuildingRes is ignored.
		long tempRes = NumEx.stringToLong(inputRes.text);
		if(tempRes <=0 ){
			NAlertTxt.add("Please input numbers?", Color.red, 0);
			return;
		}
		if (GlVar.selectedBuilding != null){
			if (GlVar.selectedBuilding is SBuildingRes){
				SBuildingRes rb = (SBuildingRes)GlVar.selectedBuilding;
				rb.featureData.resProc = tempRes;
				DBUtl.refreshIslandInfor(rb.data);
			}
		}
	}
	#endregion
}
