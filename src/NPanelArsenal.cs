/*
 * Shows and edits the ship-building queues of arsenal buildings in a paged panel.
 * NPanelArsenalTotal collects buildings whose gid is 3 and sorts them by bid. It passes them to a
 * page grid, whose NPanelArsenalCell pages each bind one arsenal to an NPanelArsenal.
 * NPanelArsenal lists buildable ships in gridShip and the arsenal's queue
 * (featureData.creatingShips) in gridShipSelected. It tracks queued gids in selectedUnits and runs
 * a once-per-second working() loop that mirrors the building's progress, remaining time and gem
 * cost until the queue empties.
 */
using System;
using System.Collections;
using UnityEngine;
using DORSALIO;

public class NPanelArsenal : NAbsPanel {
	public const string pName = "PanelArsenal";
	public UIGrid gridShip;
	public UIGrid gridShipSelected;
	public UILabel lbTitle;
	public int currMaxTroopHousing;
	public UILabel lbButtonProc;
	public UILabel LabelCooldown;
	public UILabel LabelAfterFinishSpace;
	public UILabel LabelCurSpace;
	public UILabel LabelRequirement;

	public GameObject PlShipsContent;

	public UISlider ProgressBarCreateShip;
	public UILabel lbTimCost;
	public SBuildingArsenal arsenal;
	NCellArsenal selectedCellUnit;
	/// <summary>
	/// Maps a unit gid to true while that gid has a queue entry; false or missing means cells may
	/// add it again.
	/// </summary>
	Hashtable selectedUnits = new Hashtable();

	public void init(SBuilding arsenal) {
		// The cast throws if the building is not an SBuildingArsenal.
		this.arsenal = (SBuildingArsenal)arsenal;
	}

	public override void refreshPanel() {
		if (arsenal == null) {
			return;
		}
		// The localized template gets @bname@ and @lev@ replaced by the building's localized name
		// and current level.
		string lbTip = Utl.getLocString("BuildingLevel");
		lbTip = lbTip.Replace("@bname@",Utl.getLocString(this.arsenal.attr.NameKey));
		lbTip = lbTip.Replace("@lev@", this.arsenal.data.lev.ToString());
		this.lbTitle.text = lbTip;
		
		setSelectedUnitMap();
		showShipContent();
	}

	public override void procNetwork(OnNetWorkData data) {
		// A nonzero succ shows data.obj's text as a red alert; success does nothing here.
		if (data.succ == 0) {
		}else{
			NAlertTxt.add(data.obj.ToString(), Color.red, 0f);
		}
	}
	
	void showShipContent() {
		// The building's capacity is cached here for the "after finish" label built in
		// refrushSpaceAndTimez.
		this.currMaxTroopHousing = this.arsenal.attr.Space; 
		this.LabelRequirement.text = string.Empty;		
		this.showShipList();
		this.showSelectedShipList();
		working();
	}
	
	public void setLabelRequirement(string str){
		LabelRequirement.text = str;
	}
	
	void showShipList() {
		ArrayList list = new ArrayList();
		list.AddRange(DBUtl.getCfgShips(arsenal));
		resetList(gridShip,Utl.loadGobj("prefab/ui/cell/cellArsenal"),list,typeof(NCellArsenal),initCallback);
		
		list.Clear();
		list = null;
	}
	
	/// <summary>
	/// Creates the queue list lazily on first access, so callers never see null.
	/// </summary>
	ArrayList selectedUnitList {
		get{
			if (arsenal.featureData.creatingShips == null){
				arsenal.featureData.creatingShips = new ArrayList();
			}
			return arsenal.featureData.creatingShips;
		}
	}
	
	public void setSelectedUnitMap()
	{
		selectedUnits.Clear();
		for (int i = 0; i < selectedUnitList.Count; i ++){
			DBIslandUnit island = selectedUnitList[i] as DBIslandUnit;
			// Entries with num 0 or below stay unmarked, so their gid can be queued again from the
			// ship list.
			if (island != null && island.num > 0){
				selectedUnits[island.gid] = true;
			}
		}
	}
	
	public void showSelectedShipList() {
		ArrayList list = new ArrayList();
		list.AddRange(selectedUnitList);
		resetList(gridShipSelected,Utl.loadGobj("prefab/ui/cell/cellArsenal"),list,typeof(NCellArsenal),initSelectedCallback);
		// An empty queue hides the progress bar and stops the working() loop.
		if (list.Count > 0) {
			NGUITools.SetActive(ProgressBarCreateShip.gameObject, true);
		} else {
			NGUITools.SetActive(ProgressBarCreateShip.gameObject, false);
			CancelInvoke("working");
		}
		list.Clear();
		list = null;
		refrushSpaceAndTimez();
	}
	
	public void onFinishCreateShip(){
		setSelectedUnitMap();
		showSelectedShipList();
		showShipList();
	}
	
	void working() {
		// Returns early so repeated calls cannot start a second one-second loop while one is
		// pending.
		if (IsInvoking("working")){
			return;
		}
		
		if (selectedUnitList.Count > 0) {
			ProgressBarCreateShip.sliderValue = 0;
			NGUITools.SetActive(ProgressBarCreateShip.gameObject, true);
		} else {
			NGUITools.SetActive(ProgressBarCreateShip.gameObject, false);
			CancelInvoke("working");
			showSelectedShipList();
			showShipList();
			return;
		}
		
		// When the arsenal is not building, the time label shows "Pause", but the loop still
		// reschedules itself below.
		if (arsenal.needCreatingShip()) {		
			if (arsenal.sliderLifeBar != null) {
				ProgressBarCreateShip.sliderValue = arsenal.sliderLifeBar.slider.sliderValue;
				
				long total = arsenal.allCostTime;
				lbTimCost.text = arsenal.sliderLifeBar.label.text;
				
				DBWarUnit cfgUnit = null;
				
				long timeSum = 0;
				int usedSpaceSum = 0;
				
				bool flag = false;
				// Walks the queue in order and sums build time only for units that fit in the
				// arsenal's space. With Space 20 and one entry of SpaceSize 5 and num 5, four
				// units bring the sum to 20. The fifth makes 25, so the walk stops and timeSum is
				// four BuildTimeS.
				foreach (DBIslandUnit island in arsenal.featureData.creatingShips){
					if (flag){
						break;
					}
					cfgUnit = DBCFWarUnit.getbyGIDAndLev(island.gid,island.lev);
					for (int j = 1; j <= island.num; j ++){
						usedSpaceSum += cfgUnit.SpaceSize;			
						if (usedSpaceSum > arsenal.attr.Space){
							flag = true;
							break;
						}
						timeSum += cfgUnit.BuildTimeS;
					}
				}
				
				// The remaining time is timeSum minus the arsenal's allCostTime, converted from
				// seconds to milliseconds for DateEx.ToTime.
				LabelCooldown.text = DateEx.ToTime((timeSum - total)*1000);
				
				int Cost = DBUtl.timeToGems((int)(timeSum - total));
				// While the event config is active, any nonzero gem cost is replaced by its fixed
				// armyBoosting price.
				if (Cost > 0 && MapEx.getBool(GlVar.FAEventCfg,"isActive")){
					Cost = MapEx.getInt(GlVar.FAEventCfg,"armyBoosting");
				}
				lbButtonProc.text = Cost.ToString();
			} else {
				ProgressBarCreateShip.sliderValue = 0;
			}
		} else {
			lbTimCost.text = Utl.getLocString("Pause");
		}
		Invoke("working", 1);
	}
	
	public int usedTroopHousing {
		get { return arsenal.usedTroopHousing; }
	}
	
	void initCallback(GameObject go,System.Object obj){
		NCellArsenal cell = go.GetComponent<NCellArsenal>();
		cell.init(arsenal,(DBIslandUnit)obj,OnPressedCell,addDepartShipNum,OnPressedCell,true);
	}
	
	void initSelectedCallback(GameObject go,System.Object obj){
		NCellArsenal cell = go.GetComponent<NCellArsenal>();
		cell.init(arsenal,(DBIslandUnit)obj,OnPressedCellSelected,cutDepartShipNum,cutDepartShipNum,false);
	}
	
	void OnPressedCell(System.Object obj){
		lock(arsenal.featureData){
			NCellArsenal _cell = (NCellArsenal)obj;
			// Only the first press for a gid appends the unit to the queue. It resets num to 0 and
			// stamps the arsenal's bid on the entry, and later presses just update counts.
			if (selectedUnits[_cell.attr.GID] == null || (bool)selectedUnits[_cell.attr.GID] == false){
				selectedUnits[_cell.attr.GID] = true;
				_cell.data.num = 0;
				_cell.data.bid = arsenal.data.bid;
				arsenal.featureData.creatingShips.Add(_cell.data);
				
				showSelectedShipList();
				// Queueing into an empty list starts the cooldown clock from now.
				if (arsenal.featureData.creatingShips.Count==1){
					arsenal.featureData.startCooldownTime = Utl.nowMS();
				}
				working();
			}
			// The cached selected cell is reused only if it still shows the same gid and is
			// active; otherwise it is looked up again in the queue grid.
			if (selectedCellUnit == null || selectedCellUnit.data.gid != _cell.data.gid || !selectedCellUnit.gameObject.activeSelf){
				selectedCellUnit = getCellByGid(gridShipSelected,_cell.attr.GID);
			}
			if (selectedCellUnit != null) {
				selectedCellUnit.updateCutNum(_cell.cutNum);
			}
			
			arsenal.creatingShip();
			
			refrushSpaceAndTimez();
		}
	}
	
	void OnPressedCellSelected(System.Object obj){	
		refrushSpaceAndTimez();
	}
	
	void addDepartShipNum(System.Object obj){		
		NCellArsenal cell = (NCellArsenal)obj;
		if (selectedCellUnit==null || selectedCellUnit.data.gid != cell.data.gid || !selectedCellUnit.gameObject.activeSelf){
			selectedCellUnit = getCellByGid(gridShipSelected,cell.attr.GID);
		}
		if (selectedCellUnit != null) {
			selectedCellUnit.updateCutNum(cell.cutNum);
		}
		refrushSpaceAndTimez();
	}
	
	void cutDepartShipNum(System.Object obj){
		NCellArsenal cell = (NCellArsenal)obj;
		lock(selectedUnitList){
			// An entry is removed only once its count has dropped to 0; otherwise only the labels
			// are refreshed.
			if (cell.data.num == 0){
				selectedUnits[cell.attr.GID] = false;
				if (selectedUnitList.Count > 0)
				{
					DBIslandUnit first = selectedUnitList[0] as DBIslandUnit;
					
					foreach (DBIslandUnit island in selectedUnitList){
						if (island.gid == cell.attr.GID){
							// The break right after Remove matters: continuing a foreach over an
							// ArrayList after changing it throws InvalidOperationException.
							selectedUnitList.Remove(island);
							// Removing the head of the queue restarts the cooldown clock so the
							// next entry starts fresh.
							if (island.gid == first.gid)
							{
								arsenal.featureData.startCooldownTime = Utl.nowMS();
								arsenal.creatingShip();
							}
							break;
						}
					}
				}
				
				showSelectedShipList();
				showShipList();
				cell.OnPress(false);
			}
			
			refrushSpaceAndTimez();			
		}
	}
	
	NCellArsenal getCellByGid(UIGrid grid,int gid){
		NCellArsenal[] cells = grid.GetComponentsInChildren<NCellArsenal>();
		foreach(NCellArsenal cell in cells){
			// Inactive cells are skipped, so only a cell currently shown in the grid is returned.
			if (cell.gameObject.activeSelf && cell.attr.GID == gid){
				return cell;
			}
		}
		return null;
	}

	void refrushSpaceAndTimez()	{		
		LabelCurSpace.text = arsenal.hadShipsSpace() + "/" + arsenal.attr.Space;

		bool isCreating = arsenal.needCreatingShip();
		
		DBWarUnit cfgUnit = null;
		int timePer = 0;
		// Sums the full build time of every queued unit with no space cap, unlike working().
		// Entries of 30 s × 3 and 60 s × 1 give 150 s, shown as ToTime(150000).
		foreach(DBIslandUnit island in selectedUnitList){
			cfgUnit = DBCFWarUnit.getbyGIDAndLev(island.gid,island.lev);
			timePer += cfgUnit.BuildTimeS * island.num;
		}
		
		if (timePer > 0) {
			string afterFinishTroopHousing = PStr.begin().a("[393939]").a(Utl.getLocString("AfterFinishTotalShips")).a(":[-]")
				.a(usedTroopHousing.ToString()).a("/").a(currMaxTroopHousing.ToString()).end();
			LabelAfterFinishSpace.text = afterFinishTroopHousing;
			LabelCooldown.text = DateEx.ToTime(timePer*1000);
		}else {
			LabelCooldown.text = string.Empty;
			LabelAfterFinishSpace.text = string.Empty;
		}
		
		// The speed-up button's parent is visible only while the arsenal is building.
		if (isCreating){
			NGUITools.SetActive(lbButtonProc.transform.parent.gameObject,true);
		} else {
			NGUITools.SetActive(lbButtonProc.transform.parent.gameObject,false);
		}
	}

	public void OnClickButtonProc() {
		arsenal.creatingShipImm();
	}
	
	public void hidePanel() {
		// Cancels every pending Invoke on this component, which ends the working() loop.
		this.CancelInvoke();
	}
	
	public Transform getCellByID(int gid){
		// Scans the direct children of gridShip, including inactive ones, and matches on the cell
		// data's gid.
		int maxCount = gridShip.transform.childCount;
		NCellArsenal cell = null;	
		for (int i = 0; i < maxCount; i++) {
			cell = gridShip.transform.GetChild(i).GetComponent<NCellArsenal>();
			if (cell != null){
				if (cell.data.gid == gid){
					return cell.transform;
				}
			}			
		}
		return null;
	}
}

public class NPanelArsenalCell: UIDragPageContents{
	public NPanelArsenal panelArsenal;

	public override void init(object obj) {
		base.init(obj);
		SBuildingArsenal arsenal = (SBuildingArsenal)obj;
		panelArsenal.init(arsenal);
		panelArsenal.refreshPanel();
	}
	
	public override void refreshCurrent(int pageIndex, object obj)
	{
		// Records the visible page statically so NPanelArsenalTotal.onFinishCreateShip reaches the
		// arsenal currently shown.
		NPanelArsenalTotal.currPage = panelArsenal;
		SBuildingArsenal arsenal = (SBuildingArsenal)obj;
		// The PanelCanProc area is shown only while the building is in the BS_Normal state.
		if (arsenal.data.state == (int)EBuildingState.BS_Normal){
			NGUITools.SetActive(NPanelArsenalTotal.self().PanelCanProc,true);
		} else {
			NGUITools.SetActive(NPanelArsenalTotal.self().PanelCanProc,false);			
		}
		init (arsenal);
	}
}

public class NPanelArsenalTotal : NAbsPanel {
	public const string pName = "PanelArsenalTotal";
	public GameObject ButtonLeft;
	public GameObject ButtonRight;
	public GameObject PanelCanProc;
	public UIGridPage gridPage;
	public static NPanelArsenal currPage;
	
	private int currPageIndex;
	private int maxPageCount;
	public ArrayList data;

	public static NPanelArsenalTotal self(){
		return NPanelManager.getPanel(pName) as NPanelArsenalTotal;
	}
	
	public override void refreshPanel() {
	}
	
	/// <summary>
	/// Finds GlVar.selectedBuilding in the sorted list so the grid opens on it; if it is absent,
	/// the first page is used.
	/// </summary>
	private int getCurrArsenalIndex(){
		SUnitScene arsenal = null;	
		for (int i = 0; i < data.Count; i ++){
			arsenal = (SUnitScene)data[i];
			if (GlVar.selectedBuilding == arsenal){
				return i;
			}
		}
		return 0;
		
	}

	private ArrayList getArsenals(){
		ArrayList arsenals = new ArrayList();
		int buildingCount = SIsland.self.buildings.Count;
		SBuilding bu = null;
		for (int i = 0; i < buildingCount; i++) {
			bu = (SBuilding)SIsland.self.buildings[i];
			// Only buildings whose config gid is 3 are collected here as arsenals.
			if (bu.data.gid == 3){
				arsenals.Add(bu);
			}			
		}	
		return arsenals;
	}

	public override void procNetwork(OnNetWorkData data){ }
	
	void resetButton() {
		// maxPageCount is the last page index (count minus one), so the right button hides on the
		// last page and the left button hides on the first.
		if (gridPage.currCell >= maxPageCount) {
			NGUITools.SetActive(ButtonRight, false);
		}else {
			NGUITools.SetActive(ButtonRight, true);
		}
		
		if (gridPage.currCell <= 0) {
			NGUITools.SetActive(ButtonLeft, false);
		}else {
			NGUITools.SetActive(ButtonLeft, true);
		}
	}

	void OnClickButtonLeft() {
		this.gridPage.moveTo(--this.gridPage.currCell);
		resetButton();
	}

	void OnClickButtonRight() {
		this.gridPage.moveTo(++this.gridPage.currCell);
		resetButton();
	}

	public void onFinishCreateShip(){
		currPage.onFinishCreateShip();
	}

	public override void showPanel() {
		base.showPanel();		
		this.data = getArsenals();
		this.maxPageCount = data.Count - 1;
		// The sort runs before getCurrArsenalIndex, so the returned index matches the order given
		// to the grid.
		this.data.Sort(new ComArsenal());

		int index = getCurrArsenalIndex();
		
		this.gridPage.init(data, index);
		
		resetButton();
	}
}


public class ComArsenal:IComparer{
	/// <summary>
	/// Orders buildings by ascending bid. With bids 5 and 9, tmp is 4, which is positive, so -1 is
	/// returned and 5 comes first; equal bids return 0.
	/// </summary>
	public int Compare(object o1,object o2){
		SBuilding arsenal1 = (SBuilding)o1;
		SBuilding arsenal2 = (SBuilding)o2;
		int tmp = arsenal2.data.bid - arsenal1.data.bid;
		return tmp==0?0:tmp>0?-1:1;
	}
}
