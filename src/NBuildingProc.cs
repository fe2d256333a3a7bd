/*
 * Builds the row of action buttons under the selected building and runs whichever action the
 * player taps. show() clears procList, then lets show(SBuilding) set the title label and append
 * one BProcInfor per allowed action, chosen by game mode, edit-NPC mode, building kind and state.
 * It then copies each entry into a label, icon and tween slot and hides the slots it did not use.
 * OnClickBuildingProc maps a tapped button back to its procList entry through the button object's
 * name and calls that entry's delegate. Actions read GlVar.selectedBuilding at tap time, and paid
 * actions either run directly or pass through the crystal exchange panel, which calls back with a
 * gem count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NBuildingProc : MonoBehaviour
{
    public UILabel LabelSelectedBuilding;
    /// <summary>
    /// twps, lbName and procIcons are indexed in parallel by slot, and show() touches slots 0 to 3.
    /// </summary>
    public List<TweenPosition> twps;
    public List<UILabel> lbName;
    public List<UISprite> procIcons;
    /// <summary>
    /// Spacing unit used by resetButtonsPos, which steps buttons by size for even counts and by
    /// size * 1.5 for odd counts.
    /// </summary>
    float size = 80;
    int count = 1;
    /// <summary>
    /// Actions for the current selection, in slot order. show fills it, and OnClickBuildingProc
    /// indexes it by the tapped button's name.
    /// </summary>
    List<BProcInfor> procList = new List<BProcInfor>();
    /// <summary>
    /// One button: its caption, which may carry NGUI colour markup such as [99ff00]...[-], the
    /// sprite name, the tint and the handler run on tap.
    /// </summary>
    public class BProcInfor
    {
        public DelegateWithNoneParam onClickProc = null;
        public string name = string.Empty;
        public string icon = string.Empty;
        public Color iconColor = Color.white;
    }

    /// <summary>
    /// Rebuilds the buttons for GlVar.selectedBuilding. procCooldown calls it again after it
    /// changes a building's state.
    /// </summary>
    public void show()
    {
		lock (procList)
		{
	        // Clearing first keeps entries from the previous selection from carrying over. The
	        // title is blanked so that a selection that adds nothing shows no title.
	        procList.Clear();
	        LabelSelectedBuilding.text = string.Empty;
	        NGUITools.SetActive(gameObject, true);     	
	        // With no selection the method returns before touching the button slots, and the panel
	        // stays active.
	        if (GlVar.selectedBuilding == null)
	        {
	            return;
	        }
	
	        // Only SBuilding selections add actions. Any other selection leaves procList empty, so
	        // count becomes 0 and the second loop hides all four slots.
	        if (GlVar.selectedBuilding is SBuilding)
	        {
	            show((SBuilding)GlVar.selectedBuilding);
	        }
	
	        count = procList.Count;
	
	        // Each entry fills slot i. Its tween starts below the row and rises to y 0, and later
	        // slots start lower: i 0 starts at y -120 and i 1 at -140, so later buttons travel
	        // further.
	        for (int i = 0; i < count;++i)
	        {
	            lbName[i].text = procList[i].name;
	            Utl.setSpriteFit(procIcons[i], procList[i].icon, 50);
	            procIcons[i].color = procList[i].iconColor;
	            NGUITools.SetActive(twps[i].gameObject, true);
	            twps[i].Reset();
	            playTW(twps[i], new Vector3(resetButtonsPos(i + 1, count), -120 - i * 20, 0), new Vector3(resetButtonsPos(i + 1, count), 0, 0));
	        }
	        // Slots from count up to 3 are reset and deactivated, so buttons left from an earlier
	        // selection disappear.
	        for (int i = count; i < 4; ++i)
	        {
	            twps[i].Reset();       	
	            NGUITools.SetActive(twps[i].gameObject, false);
	        }
		}
     }
    
    /// <summary>
    /// Sets the title and appends this building's actions to procList, with the order of the Add
    /// calls giving the slot order. It does not clear procList, so it relies on show() having done
    /// so.
    /// </summary>
    public void show(SBuilding building)
    {
        // These kinds always show the plain name from attr.NameKey, without a level.
        if (building.isObstruct || building.isDecoration || building is SBuildingHeroDoor)
        {
            LabelSelectedBuilding.text = Utl.getLocString(building.attr.NameKey);
        }
        else
        {
            // The level is clamped to the configured maximum, so lev 12 with maxLev 10 shows 10.
            // The localized BuildingLevel template gets @bname@ and @lev@ substituted, while
            // buildings whose maximum level is 1 show only the name.
            int lev = building.data.lev;
            int maxLev = DBCFBuilding.getMaxLev(building.gid);
            lev = lev > maxLev ? maxLev : lev;
            if (maxLev > 1)
            {
                string levName = Utl.getLocString("BuildingLevel");
                levName = levName.Replace("@bname@", Utl.getLocString(building.nameKey));
                levName = levName.Replace("@lev@", lev.ToString());
                LabelSelectedBuilding.text = levName;
            }
            else
            {
                LabelSelectedBuilding.text = Utl.getLocString(building.attr.NameKey);
            }
        }

        BProcInfor infor = null;

        // In visit mode the only possible action is Detail, and only for buildings that are
        // neither obstructs nor decorations while no NPC layout is being edited.
        if (GlVar.gameMode == GameMode.visit)
        {
            if (!building.isObstruct && !GlVar.isEditNPC && !building.isDecoration)
            {
                infor = new BProcInfor();
                infor.name = Utl.getLocString("Detail");
                infor.icon = "zhandou_xiangxia";
                infor.iconColor = Color.white;
                infor.onClickProc = new DelegateWithNoneParam(procDetail);
                procList.Add(infor);

            }
        }
        else
        {
            //墙的界面
            if (building.type == 3 && building.toWall().isSelectGroup)
            {
                // A wall that belongs to a row selection gets only Rotate and Upgrade-selected.
                // The return skips the Detail and obstruct handling further down, so a group never
                // shows a Detail button.
                infor = new BProcInfor();
                infor.name = Utl.getLocString("RotateRowWalls");
                infor.icon = "xuanzhuan";
                infor.onClickProc = new DelegateWithNoneParam(procRotateRowWalls);
                procList.Add(infor);

                infor = new BProcInfor();
                infor.name = Utl.getLocString("UpSelectedWalls");
                infor.icon = "build";
                infor.onClickProc = new DelegateWithNoneParam(procUpSelectedWalls);
                procList.Add(infor);
                return;
            }
            else if (building.data.state == 6)
            {
                // In state 6 only traps get an action here. Other buildings in that state get none
                // from this branch but still reach the Detail block below.
                if (building.isTrap)
                {
                    infor = new BProcInfor();
                    string resName = string.Empty;
                    if (building.attr.BuildRscType == "g")
                    {
                        resName = Utl.getLocString("Gold");
                    }
                    else
                    {
                        resName = Utl.getLocString("Oil");
                    }
                    // The repair price is BuildCost / 100 with integer division, so 2550 gives 25.
                    // procRepairTrap and doRepairTrap use the same division, so the shown and
                    // charged amounts match. Resource type "g" is labelled Gold and any other type
                    // Oil.
                    infor.name = "[99ff00]" + building.attr.BuildCost / 100 + "[-]" + resName + "\n" + Utl.getLocString("Repair");
                    infor.icon = "build";
                    infor.onClickProc = new DelegateWithNoneParam(procRepairTrap);
                    procList.Add(infor);
                }
            }
            else if (building.data.state == 2)//正在被摧毁中的界面
            {

            }
            else
            {
                // Each check below appends on its own, so several buttons can appear together. A
                // building whose attr.GID is 8 gets the row-select action.
                if (building.attr.GID == 8)
                {
                    infor = new BProcInfor();
                    infor.name = Utl.getLocString("SelectRowWalls");
                    infor.icon = "duoxuan";
                    infor.onClickProc = new DelegateWithNoneParam(procSelectRowWalls);
                    procList.Add(infor);
                }
                if (building.canUpgrade())
                {
                    infor = new BProcInfor();
                    infor.name = Utl.getLocString("Upgrade");
                    infor.icon = "build";
                    // In edit-NPC mode the same Upgrade button raises the level at once through
                    // douplevel instead of opening the upgrade panel.
                    if(!GlVar.isEditNPC){
                        infor.onClickProc = new DelegateWithNoneParam(procUpgrade);
                    }
                    else{
                        infor.onClickProc = new DelegateWithNoneParam(douplevel);
                    }
                   
                    procList.Add(infor);
                }
                // Delete exists only in edit-NPC mode, and so does Downgrade, which is added only
                // when candownlevel allows it.
                if (GlVar.isEditNPC)
                {
                    infor = new BProcInfor();
                    infor.name = Utl.getLocString("Delete");
                    infor.icon = "iocn_jianzhao";
                    infor.onClickProc = new DelegateWithNoneParam(procDelete);
                    procList.Add(infor);
                    if (building.candownlevel())
                    {
                        infor = new BProcInfor();
                        infor.name = Utl.getLocString("Downgrade");
                        infor.icon = "build";
                        infor.onClickProc = new DelegateWithNoneParam(dodownlevel);
                        procList.Add(infor);
                    }
                }

                //普通图标
                long dis = building.data.endCooldownMS - Utl.nowMS();
                // The remaining cooldown in ms becomes whole seconds (5500 ms gives 5), which is
                // priced in gems. For a level-0 building with a positive price, an active
                // FAEventCfg event replaces that price with its buildingBoosting value.
                // procUpgradeImmediate repeats this calculation, so the caption and the charge
                // agree only while both copies match.
                int gemCount = DBUtl.timeToGems((int)(dis / 1000));
                if (building.data.lev == 0 && gemCount > 0)
                {
                    if (MapEx.getBool(GlVar.FAEventCfg, "isActive"))
                    {
                        gemCount = MapEx.getInt(GlVar.FAEventCfg, "buildingBoosting");
                    }
                }
                // The speed-up button appears only while the cooldown end still lies in the
                // future.
                if (dis > 0)
                {
                    infor = new BProcInfor();
                    infor.name = "[99ff00]" + gemCount + "[-]\n" + Utl.getLocString("Immediate");
                    infor.icon = "icon_zuanshi";
                    infor.onClickProc = new DelegateWithNoneParam(procUpgradeImmediate);
                    procList.Add(infor);
                }

                if (building.gid == 17)
                {
                    infor = new BProcInfor();
                    infor.name = Utl.getLocString("Strengthen");
                    infor.icon = "qianghua";
                    infor.onClickProc = new DelegateWithNoneParam(procStrengthenPets);
                    procList.Add(infor);

                    infor = new BProcInfor();
                    infor.name = Utl.getLocString("Pet");
                    infor.icon = "chongwu";
                    infor.onClickProc = new DelegateWithNoneParam(procShowPets);
                    procList.Add(infor);
                }
                // A building of attr.Type 1 with data.gid 3 offers Produce in state 1 and Cooldown
                // in state 5. The next check gives Type 1 with data.gid 2 a Study button in state
                // 1.
                if (building.attr.Type == 1 && building.data.gid==3)
                {
                    if (building.data.state == 1)
                    {
                        infor = new BProcInfor();
                        infor.name = Utl.getLocString("Produce");
                        infor.icon = "iocn_gongjili";
                        infor.onClickProc = new DelegateWithNoneParam(procProduce);
                        procList.Add(infor);
                    }
                    else if (building.data.state == 5)
                    {
                        infor = new BProcInfor();
                        infor.name = Utl.getLocString("Cooldown");
                        infor.icon = "iocn_shijian";
                        infor.onClickProc = new DelegateWithNoneParam(procCooldown);
                        procList.Add(infor);
                    }
                }
                if (building.attr.Type == 1 && building.data.gid == 2)
                {
                    if (building.data.state == 1)
                    {
                        infor = new BProcInfor();
                        infor.name = Utl.getLocString("Study");
                        infor.icon = "yanjiu";
                        infor.onClickProc = new DelegateWithNoneParam(procStudy);
                        procList.Add(infor);
                    }
                }
                // The ships on hand are parked at the dockyards (the arsenals are ones).
                if (building is SBuildingDockyard && !GlVar.isEditNPC)
                {
                    // Dockyards outside edit-NPC mode get a button that opens the storage panel.
                    infor = new BProcInfor();
                    infor.name = Utl.getLocString("Ships");
                    infor.icon = "icon_renkou";
                    infor.onClickProc = new DelegateWithNoneParam(showStorehouse);
                    procList.Add(infor);
                }
                //排名
                if (building.attr.GID == 6)
                {
                    // Buildings whose attr.GID is 6 offer Ranking and Alliance only once built,
                    // with lev above 0.
                    if (building.lev > 0)
                    {
                        infor = new BProcInfor();
                        infor.name = Utl.getLocString("Ranking");
                        infor.icon = "iocn_paiming";
                        infor.onClickProc = new DelegateWithNoneParam(procRanking);
                        procList.Add(infor);

                        infor = new BProcInfor();
                        infor.name = Utl.getLocString("Alliance");
                        infor.icon = "icon_renkou";
                        infor.onClickProc = new DelegateWithNoneParam(procAlliance);
                        procList.Add(infor);
                    }
                }
            }

            // This block runs after every branch above except the wall-group return, so it also
            // runs for states 2 and 6.
            if (!building.isObstruct)
            {
                if (!GlVar.isEditNPC && !building.isDecoration)
                {
                    infor = new BProcInfor();
                    infor.name = Utl.getLocString("Detail");
                    infor.icon = "zhandou_xiangxia";
                    infor.iconColor = Color.white;
                    infor.onClickProc = new DelegateWithNoneParam(procDetail);
                    procList.Add(infor);
                }
                // Decorations in state 1 get Sail, which procSail handles.
                if (building.isDecoration)
                {
                    if (building.data.state == 1)
                    {
                        infor = new BProcInfor();
                        infor.name = Utl.getLocString("Sail");
                        infor.icon = "iocn_jianzhao";
                        infor.iconColor = Color.white;
                        infor.onClickProc = new DelegateWithNoneParam(procSail);
                        procList.Add(infor);
                    }
                }
            }
            else{
                // Obstructs get Remove only once their cooldown end has passed, that is when dis
                // is negative. The caption shows the cost and its resource when BuildCost is
                // positive, and otherwise only the word.
                long dis = building.data.endCooldownMS - Utl.nowMS();
                if (dis < 0)
                {
                    infor = new BProcInfor();
                    string resName = string.Empty;
                    if (building.attr.BuildRscType == "g")
                    {
                        resName = Utl.getLocString("Gold");
                    }
                    else
                    {
                        resName = Utl.getLocString("Oil");
                    }

                    string resInfo = string.Empty;
                    if (building.attr.BuildCost > 0)
                    {
                        resInfo = "[99ff00]" + building.attr.BuildCost + "[-]" + resName + "\n" + Utl.getLocString("Remove");
                    }
                    else
                    {
                        resInfo = Utl.getLocString("Remove");
                    }
                    
                    infor.name = resInfo;
                    
                    infor.icon = "iocn_jianzhao";
                    infor.iconColor = Color.white;
                    infor.onClickProc = new DelegateWithNoneParam(procRemoveObstruct);
                    procList.Add(infor);
                }
            }
        }
    }

    /// <summary>
    /// Restarts a tween from fPos to tPos. Reset comes first so that a tween that has already run
    /// plays again from its start.
    /// </summary>
    void playTW(TweenPosition twp, Vector3 fPos, Vector3 tPos)
    {
        twp.Reset();
        twp.from = fPos;
        twp.to = tPos;
        twp.Play(true);
    }

    public void hide()
    {
        NGUITools.SetActive(gameObject, false);
    }

    /// <summary>
    /// Returns the x offset of button index, counted from 1, in a row of count buttons, alternating
    /// sides of the centre. Even counts step by size, so for count 4 the indices 1 to 4 give -80,
    /// 80, -240 and 240. Odd counts put index 1 at 0 and step by size * 1.5, so for count 3 the
    /// indices give 0, -120 and 120.
    /// </summary>
    float resetButtonsPos(int index, int count)
    {
        float pos = 0;
        if (count % 2 == 0)//偶数
        {
            if (index % 2 == 0)
            {
                pos = size + (index - 2) * size;
            }
            else
            {
                pos = -size - (index - 1) * size;
            }
        }
        else// 奇数
        {
            if (index % 2 == 0)
            {
                pos = -(index - 1) * (size * 1.5f);
            }
            else
            {
                int _index = index - 2;
                // The clamp keeps index 1 at 0 instead of -size * 1.5.
                _index = _index < 0 ? 0 : _index;
                pos = _index * (size * 1.5f);
            }
        }
        return pos;
    }

    /// <summary>
    /// Opens the building info panel with init(true), whereas procDetail uses init(false).
    /// </summary>
    public void procUpgrade()
    {
        if (GlVar.selectedBuilding == null)
        {
            return;
        }
        NPanelBuildingInfor.self().init(true);
        NPanelManager.showTopPanel(NPanelBuildingInfor.self(), true);
    }

    public void procUpgradeImmediate()
    {
        // The gem price is recomputed at tap time rather than taken from the caption, so a
        // cooldown that kept running is charged at its current remainder.
        SBuilding building = (SBuilding)GlVar.selectedBuilding;
        long dis = building.data.endCooldownMS - Utl.nowMS();
        int gem = DBUtl.timeToGems((int)(dis / 1000));
        if (building.data.lev == 0 && gem > 0)
        {
            if (MapEx.getBool(GlVar.FAEventCfg, "isActive"))
            {
                gem = MapEx.getInt(GlVar.FAEventCfg, "buildingBoosting");
            }
        }
        // With too few crystals the shop panel opens on tab "1" and a red alert shows, and nothing
        // is charged.
        if (GlVar.userInfor.crystal < gem)
        {
            NPanelShop2.self().init("1");
            NPanelManager.showTopPanel(NPanelShop2.self(), true);
            NAlertTxt.add(Utl.getLocString("CrystalNotEnough"), Color.red,1);
        }
        else
        {
            doUpgradeImmediate(GlVar.selectedBuilding, gem);
        }
    }

    /// <summary>
    /// Deducts the gems locally, completes the upgrade, refreshes the main panel's buttons and
    /// resources, and cancels the building's pending local upgrade notification.
    /// </summary>
    void doUpgradeImmediate(object obj, int gem)
    {
        SBuilding building = (SBuilding)obj;
        GlVar.userInfor.crystal -= gem;
        building.finishUpgrade(gem);

        NPanelMain.self().refreshBuildingPoc();
        NPanelMain.self().refreshRes();
        PushMsgLocal.cancelPushBuildingUp(building);
    }

    /// <summary>
    /// Finishes one level up on the selected building in edit-NPC mode and refreshes the main
    /// panel.
    /// </summary>
    void douplevel()
    {
        SBuilding building = (SBuilding)GlVar.selectedBuilding;
        building.finishuplevel();
        NPanelMain.self().refreshBuildingPoc();
        NPanelMain.self().refreshRes();
    }
    /// <summary>
    /// Lowers the selected building by one level in edit-NPC mode and sends the new level for its
    /// bid through Net.setBuildingLev.
    /// </summary>
    void dodownlevel()
    {
        SBuilding building = (SBuilding)GlVar.selectedBuilding;
        building.finishdownlevel();
        NPanelMain.self().refreshBuildingPoc();
        NPanelMain.self().refreshRes();
        Net.setBuildingLev(building.data.bid, building.data.lev);
    }

    void procDetail()
    {
        NPanelBuildingInfor.self().init(false);
        NPanelManager.showTopPanel(NPanelBuildingInfor.self(), true);
    }

    public void procProduce()
    {
        NPanelManager.showTopPanel(NPanelArsenalTotal.self(), true);
    }

    /// <summary>
    /// Button objects must be named with their slot index, "0" to "3". The parsed name indexes
    /// procList, so the button order must match the Add order in show(SBuilding).
    /// </summary>
    void OnClickBuildingProc(GameObject go)
    {
        int index = int.Parse(go.name);
        procList[index].onClickProc();
    }

    void procStudy()
    {
        NPanelManager.showTopPanel(NPanelTechCenter.self(), true);
    }

    void showStorehouse()
    {
        NPanelManager.showTopPanel(NPanelStorage.self(), true);
    }

	/// <summary>
	/// Only arsenals can finish a cooldown here. After finishCooldown, show() rebuilds the buttons
	/// so the panel reflects the new state.
	/// </summary>
	void procCooldown()
	{            
		if ((GlVar.selectedBuilding is SBuildingArsenal))
		{
			SBuildingArsenal building = (SBuildingArsenal)GlVar.selectedBuilding;			
			building.finishCooldown();
			show();
		}

	}
    
    /// <summary>
    /// In taste mode the alliance panel does not open. Instead, the alert's NetworkMode button
    /// calls Reloading, which restarts loading through Main.self.
    /// </summary>
    void procAlliance()
    {        
        if (GlVar.isTasteMode)
        {
            NPanelAlert.show(AlertSize.SmallAlert, Utl.getLocString("NotWorkForTasteMode"), "NetworkMode", new DelegateWithNoneParam(Reloading), "Cancel", null, true);
            return;
        }
        NPanelManager.showTopPanel(NPanelAlliance.self(), true);        
    }

    void Reloading()
    {
		Main.self.reLoading();
    }

    /// <summary>
    /// For a wall in a row selection, every wall under SSelectedWalls is deleted. Any other
    /// selection deletes just that unit.
    /// </summary>
    void procDelete()
    {
        //判断是否是一组墙       
        if (GlVar.selectedBuilding.isWall && GlVar.selectedBuilding.toWall().isSelectGroup)
        {
            // All walls are gathered before the first deletion, so the deleting loop works from
            // this list rather than from the child list while deletion proceeds.
            ArrayList walls = new ArrayList();
            for (int i = 0; i < SSelectedWalls.self.transform.childCount; ++i)
            {
                SWall wall = SSelectedWalls.self.transform.GetChild(i).GetComponent<SWall>();
                walls.Add(wall);
            }
            for (int i = 0; i < walls.Count; ++i)
            {
                doDeleteUnit(walls[i] as SUnit);
            }
            walls.Clear();
            walls = null;
        }
        else
        {
            doDeleteUnit(GlVar.selectedBuilding);
        }
    }

    /// <summary>
    /// Does nothing for a null unit. Walls, obstructs and decorations are reported through
    /// Net.rmObs and everything else through Net.removeBuilding, both with zero amounts. The unit's
    /// cell data is then freed, the object goes back to BuildingPool, and the unit is dropped from
    /// the SIsland list that holds it before it is cleaned and hidden.
    /// </summary>
    void doDeleteUnit(SUnit unit)
    {
        if (unit == null)
        {
            return;
        }
        if (unit.isWall || unit.isObstruct || unit.isDecoration)
        {
            Net.rmObs(((SBuilding)unit).data.bid, "g", 0, 0, 0, "", 0);
        }
        else
        {
            Net.removeBuilding(((SBuilding)unit).data.bid, "g", 0, 0, 0, "g", 0);
        }
        SUnitScene tmpUnit = unit as SUnitScene;

        // The selection is cleared before the unit is torn down, so the refreshed button row no
        // longer refers to it.
        GlVar.setSelectedBuilding(null);
        NPanelMain.self().refreshBuildingPoc();
        tmpUnit.data.isFree = true;
        tmpUnit.data.gid = 0;
        DBUtl.refreshIslandInfor(tmpUnit.data);
        // Walls are pooled by level through their wallGO and are kept in the buildings list. Other
        // kinds are returned whole and removed from defenses, obstructs, traps or buildings,
        // whichever flag matches first.
        if (tmpUnit.isWall)
        {
			BuildingPool.returnWall(tmpUnit.lev,((SWall)tmpUnit).wallGO.gameObject);
            SIsland.self.buildings.Remove(tmpUnit);
        }
        else
        {
			BuildingPool.returnObj((SBuilding)tmpUnit);
            if (tmpUnit.isDefenseBuilding)
            {
                SIsland.self.defenses.Remove(tmpUnit);
            }
            else if (tmpUnit.isObstruct)
            {
                SIsland.self.obstructs.Remove(tmpUnit);
            }
            else if (tmpUnit.isTrap)
            {
                SIsland.self.traps.Remove(tmpUnit);
            }
            else
            {
                SIsland.self.buildings.Remove(tmpUnit);
            }
        }
        tmpUnit.clean();
        SGrid4Terrain.self.refreshAll();
        NGUITools.SetActive(tmpUnit.gameObject, false);

        // The island info is rebuilt from its own map form, and the new object is assigned to both
        // GlVar.islandInfor and SIsland.self.data so the two refer to the same updated DBIsland.
        DBIsland infor = DBIsland.parse(GlVar.islandInfor.ToMap());
        GlVar.islandInfor = infor;
        SIsland.self.data = infor;
    }
    /// <summary>
    /// Gathers a straight run of walls through the selected one into SSelectedWalls. It first scans
    /// the row left and right from the selected cell, stopping in each direction at the first cell
    /// getWall rejects. Only if that leaves SSelectedWalls without children does it scan the column
    /// up and down. With walls at columns 3, 4 and 5 and column 4 selected, it checks 3 then stops
    /// at 2, and checks 5 then stops at 6.
    /// </summary>
    void procSelectRowWalls()
    {
        if (GlVar.selectedBuilding == null || GlVar.selectedBuilding.type != 3)
        {
            return;
        }
        // The group root is aligned to the selected wall with zero rotation before any walls are
        // added, so procRotateRowWalls starts turning from zero.
        SSelectedWalls.self.transform.localEulerAngles = Vector3.zero;
        SSelectedWalls.self.transform.position = GlVar.selectedBuilding.transform.position;
        int selectedGIndex = SIsland.self.gridRoot.grid.GetCellIndex(GlVar.selectedBuilding.transform.position);
        int selectedColumn = SIsland.self.gridRoot.grid.GetColumn(selectedGIndex);
        int selectedRow = SIsland.self.gridRoot.grid.GetRow(selectedGIndex);
        //左右拉
        for (int i = selectedColumn - 1; i >= 0; --i)
        {
            int index = SIsland.self.gridRoot.grid.GetCellIndex(i, selectedRow);
            bool isBreak = !getWall(index);
            if (isBreak)
            {
                break;
            }
        }
        for (int i = selectedColumn + 1; i < SIsland.self.gridRoot.numCols; ++i)
        {
            int index = SIsland.self.gridRoot.grid.GetCellIndex(i, selectedRow);
            bool isBreak = !getWall(index);
            if (isBreak)
            {
                break;
            }
        }
        if (SSelectedWalls.self.transform.childCount < 1)
        {//上下拉
            for (int i = selectedRow - 1; i >= 0; --i)
            {
                int index = SIsland.self.gridRoot.grid.GetCellIndex(selectedColumn, i);
                bool isBreak = !getWall(index);
                if (isBreak)
                {
                    break;
                }
            }
            for (int i = selectedRow + 1; i < SIsland.self.gridRoot.numRows; ++i)
            {
                int index = SIsland.self.gridRoot.grid.GetCellIndex(selectedColumn, i);
                bool isBreak = !getWall(index);
                if (isBreak)
                {
                    break;
                }
            }
        }
        // A non-empty group marks the selected wall with isSelectGroup, which makes
        // show(SBuilding) offer the group actions when the buttons are rebuilt.
        if (SSelectedWalls.self.transform.childCount > 0)
        {
            GlVar.selectedBuilding.toWall().setSelected();
            GlVar.selectedBuilding.toWall().isSelectGroup = true;
            NPanelMain.self().refreshBuildingPoc();
        }
    }

    /// <summary>
    /// Returns true and marks the wall selected when the layoutOfDock cell at key holds a wall (gid
    /// above 0, type 3) with a scene object in SIsland.self.buildings carrying that gIndex. A null
    /// cell, another type, or no matching object returns false, which ends that scan direction in
    /// procSelectRowWalls. Each call searches buildings linearly.
    /// </summary>
    bool getWall(int key)
    {
        DBIslandGridCell cell = (DBIslandGridCell)GlVar.islandInfor.layoutOfDock[key];
        if (cell != null)
        {
            if (cell.gid > 0 && cell.type == 3)
            {
                for (int i = 0; i < SIsland.self.buildings.Count; ++i)
                {
                    SUnitScene building = (SUnitScene)SIsland.self.buildings[i];
                    if (building.data.gIndex == key)
                    {
                        ((SWall)building).setSelected();
                        return true;
                    }
                }
            }
        }
        return false;
    }

    void procRotateRowWalls()
    {
        if (GlVar.selectedBuilding == null || !GlVar.selectedBuilding.isWall)
        {
            return;
        }
        // Each call turns the group 90 degrees about the vertical axis, so four calls bring it
        // back to where it started. isSizeInFreeCell and UnPress then run on the group in its new
        // direction.
        SSelectedWalls.self.transform.transform.localEulerAngles += new Vector3(0, 90, 0);
        SSelectedWalls.self.isSizeInFreeCell();
        SSelectedWalls.self.UnPress();
    }

    void procRemoveObstruct()
    {
		// Removal needs at least one free builder.
		if (DBUtl.getFreeBuilders() <= 0)
		{			
			NAlertTxt.add(Utl.getLocString("BuilderQueueFull"), Color.red,1);
			return;
		}
        SBuilding obs = GlVar.selectedBuilding as SBuilding;

        int targetVal = obs.attr.BuildCost;
        // A negative diffRes result is the shortfall. It goes to the crystal exchange panel
        // together with doRemoveObstruct as the callback, which is then called with the object and
        // a gem count. Otherwise removal runs at once with 0 gems.
        int diff = DBUtl.diffRes(obs.attr.BuildRscType, targetVal);

        if (diff < 0)
        {
            NPanelCrystalExchange.self().init(obs.attr.BuildRscType, diff, doRemoveObstruct, obs);
            NPanelManager.showTopPanel(NPanelCrystalExchange.self(), true);
        }
        else
        {
            doRemoveObstruct(obs, 0);
        }

    }

    /// <summary>
    /// When gems were spent, the amount deducted becomes the whole current gold or oil stock
    /// instead of BuildCost, and the gems come off the crystals.
    /// </summary>
    void doRemoveObstruct(object obj, int gem)
    {
        SBuilding obs = (SBuilding)obj;
        int targetVal = obs.attr.BuildCost;
        if (gem > 0)
        {
            if (obs.attr.BuildRscType == "g")
            {
                targetVal = (int)GlVar.islandInfor.gold;
            }
            else
            {
                targetVal = (int)GlVar.islandInfor.oil;
            }
            GlVar.userInfor.crystal -= gem;
        }

        // The build time is sent in ms, so a BuildTimeM of 5 gives 300000. storageRes gets the
        // amount negated to lower the stock. A real obstruct then starts its timed removal, while
        // any other kind is removed at once.
        Net.rmObs(obs.data.bid, obs.attr.BuildRscType, targetVal, gem, obs.attr.BuildTimeM * 1000 * 60, obs.attr.BuildRscType, 0);
        SIsland.self.headquarters.storageRes(obs.attr.BuildRscType, -targetVal);

        if (obs.isObstruct)
        {
            ((SObstruct)obs).startRemove();
        }
        else
        {
            obs.removeSelf();
        }
        NPanelMain._self.refreshRes();
        NPanelMain._self.refreshBuilder();
        NPanelMain._self.refreshBuildingPoc();
    }

    /// <summary>
    /// Acts only on traps. The price is BuildCost / 100, as in the caption, and a shortfall goes
    /// through the crystal exchange panel with doRepairTrap as the callback.
    /// </summary>
    void procRepairTrap()
    {
        if (GlVar.selectedBuilding.isTrap)
        {
            STrap trap = GlVar.selectedBuilding as STrap;
            int diff = DBUtl.diffRes(trap.attr.BuildRscType, trap.attr.BuildCost / 100);
            if (diff < 0)
            {
                NPanelCrystalExchange.self().init(trap.attr.BuildRscType, diff, doRepairTrap, trap);
                NPanelManager.showTopPanel(NPanelCrystalExchange.self(), true);
            }
            else
            {
                doRepairTrap(trap, 0);
            }
        }       
    }

    /// <summary>
    /// Repairs first, then charges. With gems, the price becomes the whole gold or oil stock, and
    /// the crystals are deducted and the user saved locally before the server call.
    /// </summary>
    void doRepairTrap(object obj, int gem)
    {
        STrap trap = (STrap)obj;
        trap.repair();
        long targetVal = trap.attr.BuildCost / 100;
        if (gem > 0)
        {
            if (trap.attr.BuildRscType == "g")
            {
                targetVal = GlVar.islandInfor.gold;
            }
            else
            {
                targetVal = GlVar.islandInfor.oil;
            }
            GlVar.userInfor.crystal -= gem;
			DBUtl.saveUser(GlVar.userInfor);
        }
        Net.repairTrap(trap.data.bid, trap.attr.BuildRscType, (int)targetVal, gem);
        SIsland.self.headquarters.storageRes(trap.attr.BuildRscType, -targetVal);
        NPanelMain._self.refreshBuildingPoc();
        NPanelMain._self.refreshRes();
    }
	// 卖建筑

    void procSail()
    {
        // Fills the SailConfirm template: @Name@ gets the localized name, @Num@ gets BuildCost /
        // 10 (1000 gives 100), and @Res@ gets Oil or Gold by resource type, while any other type
        // leaves @Res@ unchanged. The alert is given doProcSail as its callback.
        string strInfor = Utl.getLocString("SailConfirm");
        string bName = Utl.getLocString(GlVar.selectedBuilding.attr.NameKey);
        strInfor = strInfor.Replace("@Name@", bName);
        strInfor = strInfor.Replace("@Num@", GlVar.selectedBuilding.attr.BuildCost / 10 + "");
        if (GlVar.selectedBuilding.attr.BuildRscType == "o")
        {
            strInfor = strInfor.Replace("@Res@", Utl.getLocString("Oil"));
        }
        else if (GlVar.selectedBuilding.attr.BuildRscType == "g")
        {
            strInfor = strInfor.Replace("@Res@", Utl.getLocString("Gold"));
        }
        NPanelAlert.show(AlertSize.SmallAlert, strInfor, doProcSail);
    }

    /// <summary>
    /// Removes the building and credits BuildCost / 10 of its resource type, the same figure shown
    /// in the confirmation. The amount goes to Net.rmObs as its last argument and to storageRes as
    /// a positive value.
    /// </summary>
    void doProcSail()
    {
        SBuilding build = (SBuilding)GlVar.selectedBuilding;
        if (build == null)
        {
            return;
        }
        int gem = build.attr.BuildCost / 10;
        Net.rmObs(build.data.bid, build.attr.BuildRscType, 0, 0, 0, build.attr.BuildRscType, gem);
        build.removeSelf();
        SIsland.self.headquarters.storageRes(build.attr.BuildRscType, gem);
        NPanelMain._self.refreshRes();
        NPanelMain._self.refreshBuilder();
        NPanelMain._self.refreshBuildingPoc();
    }

    void procShowPets()
    {
		NPanelManager.showTopPanel(NPanelHero.self(),true);
    }

    void procUpSelectedWalls()
    {
        if (GlVar.selectedBuilding == null || !GlVar.selectedBuilding.isWall)
        {
            return;
        }
        int count = SSelectedWalls.self.transform.childCount;
        SBuilding wall = null;
        int targetVal = 0;
        for (int i = 0; i < count; ++i)
        {
            wall = SSelectedWalls.self.transform.GetChild(i).GetComponent<SBuilding>();
            if (wall.canUpgrade())
            {
                targetVal += wall.NextBuildCost;
            }
        }

        if (targetVal > 0)
        {
            string tips = Utl.getLocString("UpSelectedWallsConfirm");
            tips = tips.Replace("@Num@", targetVal.ToString());
            NPanelAlert.show(AlertSize.SmallAlert, tips, doUpSelectedWalls);
        }
        else
        {
            NAlertTxt.add(Utl.getLocString("NoneWall4Upgreade"), Color.red,1);
        }
    }

    /// <summary>
    /// Recounts the cost after confirmation and collects the bids of the upgradeable walls into ids
    /// for the server call. The shortfall against gold is computed directly: 3000 gold against a
    /// cost of 5000 gives -2000, which sends the player to the crystal exchange for gold.
    /// </summary>
    void doUpSelectedWalls()
    {
        if (GlVar.selectedBuilding == null || !GlVar.selectedBuilding.isWall)
        {
            return;
        }
        int count = SSelectedWalls.self.transform.childCount;
        SBuilding wall = null;
        int targetVal = 0;
        ServiceClientBuilder.NInts ids = new ServiceClientBuilder.NInts();
        ids.intes = new System.Collections.ArrayList();
        for (int i = 0; i < count; ++i)
        {
            wall = SSelectedWalls.self.transform.GetChild(i).GetComponent<SBuilding>();
            if (wall.canUpgrade())
            {
                targetVal += (int)wall.NextBuildCost;
                ServiceClientBuilder.NInt id = new ServiceClientBuilder.NInt();
                id.val = wall.data.bid;
                ids.intes.Add(id);
            }
        }
        int diff = (int)(GlVar.islandInfor.gold - targetVal);
        if (diff < 0)
        {
            NPanelCrystalExchange.self().init("g", diff, upgradeEachWalls, ids);
            NPanelManager.showTopPanel(NPanelCrystalExchange.self(), true);
        }
        else
        {
            upgradeEachWalls(ids, 0);
        }
    }

    /// <summary>
    /// The ids sent to the server come from doUpSelectedWalls, while the cost is summed again here.
    /// Each wall's cost is read before doStartUpgrade changes that wall. With gems, the deduction
    /// becomes the whole gold stock. The hot wheel stays up until after the server call.
    /// </summary>
    void upgradeEachWalls(object obj, int gem)
    {
        NHotWheel.showImm();
        ServiceClientBuilder.NInts ids = (ServiceClientBuilder.NInts)obj;
        int count = SSelectedWalls.self.transform.childCount;
        SBuilding wall = null;
        int targetVal = 0;
        for (int i = 0; i < count; ++i)
        {
            wall = SSelectedWalls.self.transform.GetChild(i).GetComponent<SBuilding>();
            if (wall.canUpgrade())
            {
                targetVal += (int)wall.NextBuildCost;
                wall.doStartUpgrade();
            }
        }
        if (GlVar.selectedBuilding != null)
        {
            SEffect.play("FinishCreating", GlVar.selectedBuilding.transform.position + Vector3.up, null, null);
            Utl.playSound("aif/building_finished_01", 5, 2);
        }

        if (gem > 0)
        {
            targetVal = (int)GlVar.islandInfor.gold;
        }
        GlVar.userInfor.crystal -= gem;
        SIsland.self.headquarters.storageRes("g", -targetVal);
        Net.upWall(ids, "g", targetVal, gem);
        NHotWheel.hide();
        ids.intes.Clear();
        ids.intes = null;
        ids = null;
        SGrid4Terrain.self.refreshAll();
    }

    /// <summary>
    /// Picks the first hero with a non-zero state in the dictionary's enumeration order. If none is
    /// found it falls back to the entry under key 1020, then opens the strengthen panel on that
    /// hero.
    /// </summary>
    void procStrengthenPets()
    {
        DBHero hero = null;
        foreach (DictionaryEntry de in GlVar.islandInfor.heros)
        {
            hero = (DBHero)de.Value;
            if (hero.state != 0)
            {
                break;
            }
            else
            {
                hero = null;
            }
        }

	    if (hero == null)
		{
			hero=(DBHero)GlVar.islandInfor.heros[1020];
		}
		    
        NPanelHeroStrengthen.self().init(hero);
        NPanelManager.showTopPanel(NPanelHeroStrengthen.self(), true);
    }

    void procRanking()
    {
        NPanelRanking.self().init("3");
        NPanelManager.showTopPanel(NPanelRanking.self(), true);
    }
}
