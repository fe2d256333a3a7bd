/*
 * Builds and runs the scene for one island. init copies the given DBIsland and starts a coroutine.
 * The coroutine tears down the previous units with clean, creates pooled buildings, defenses,
 * traps, decorations and obstructs from the dock layout, and tallies them per gid. After a
 * two-second wait it spawns workers, women and heroes, then sets colliders, lighting and ambient
 * objects according to GlVar.gameMode. The unit lists are shared state: lookups, upgrades,
 * collider toggles and placement checks scan them, and clean returns their contents to the pools.
 * initArena is a separate entry point that places two opposing ship groups around the grid centre
 * instead of loading a layout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SIsland : UIEventListener
{
	public const int ScanDistance = 35;
	/// <summary>
	/// Assigned in the constructor, so it refers to the most recently constructed instance; several
	/// methods here go through SIsland.self rather than this.
	/// </summary>
	public static SIsland self;
	
	/// <summary>
	/// Replaced in init by a ToMap/parse round trip of the caller's object; its layoutOfDock, keyed
	/// by gridRoot cell index, is what every free-cell check reads.
	/// </summary>
	public DBIsland data;
	
	//gameobjects--------------
	public SGrid gridRoot;
	public Transform landingPointsRoot;
	/// <summary>
	/// Set only on iOS and Android, so local upgrade notifications are scheduled at most once per
	/// instance, on the first normal-mode load.
	/// </summary>
	private bool isFinishScheduleLocMsg = false;
	//units--------------------
	public ArrayList buildings = new ArrayList();
	public ArrayList decorations = new ArrayList();
	public ArrayList traps = new ArrayList();
	
	/// <summary>
	/// Ships and, outside fight and playback, heroes created on this island; in fight and playback
	/// heroes go to FBattle's defense ships instead.
	/// </summary>
	public ArrayList ships = new ArrayList();
	public ArrayList defenses = new ArrayList();
	public ArrayList obstructs = new ArrayList();
	public ArrayList workers = new ArrayList();
	public ArrayList womans = new ArrayList();
	
	/// <summary>
	/// Keyed by hero gid and used only as a guard, so initHeros creates each hero once per load;
	/// clean empties it.
	/// </summary>
	public Hashtable heros = new Hashtable();
	
	public ArrayList landingPoints = new ArrayList();
	/// <summary>
	/// Maps a landing point Transform to true once getNearestLandPointAndHold hands it out; only
	/// clean clears it.
	/// </summary>
	private Hashtable landPointState = new Hashtable();
	
	
	// 存储各个种类的建筑数量 [建筑gid , num]
	public Hashtable buildingsCount = new Hashtable();
	
	/// <summary>
	/// Filled by initBuilding for the first gid 6 building, or by doAddBuilding for a newly placed
	/// SBuildingAlliance; clean nulls it.
	/// </summary>
	public SBuildingAlliance alliance;
	/// <summary>
	/// True from init until the end of the loading coroutine; while it is set, init ignores data
	/// with a different uid.
	/// </summary>
	public bool isDoingInit;
	
	public SIsland()
	{
		self = this;
	}
	
	SBuildingTechCenter _techCenter;
	/// <summary>
	/// Looks up the first building with gid 2 and caches it; if that building isn't an
	/// SBuildingTechCenter the cache stays null and every read scans again. Any assignment just
	/// clears the cache, whatever the value.
	/// </summary>
	public SBuildingTechCenter techCenter
	{
		get
		{
			if (_techCenter == null)
			{
				foreach (SUnit b in buildings)
				{
					if (b.gid == 2)
					{
						_techCenter = b as SBuildingTechCenter;
						break;
					}
				}
			}
			return _techCenter;
		}
		set
		{
			_techCenter = null;
		}
	}
	
	SBuildingHeroDoor _petsCenter;
	/// <summary>
	/// Same lazy lookup as techCenter, for gid 17 cast to SBuildingHeroDoor; assigning anything
	/// clears the cache.
	/// </summary>
	public SBuildingHeroDoor petsCenter
	{
		get
		{
			if (_petsCenter == null)
			{
				foreach (SUnit b in buildings)
				{
					if (b.gid == 17)
					{
						_petsCenter = b as SBuildingHeroDoor;
						break;
					}
				}
			}
			return _petsCenter;
		}
		set
		{
			_petsCenter = null;
		}
	}
	
	SBuildingHeadquarters _headquarters;
	/// <summary>
	/// Outside arena mode a missing headquarters is created on first read from the layout, so
	/// reading this can instantiate a building as a side effect.
	/// </summary>
	public SBuildingHeadquarters headquarters
	{
		get
		{
			if (_headquarters == null && GlVar.gameMode != GameMode.arena)
			{
				setHeadquarters();
			}
			
			return _headquarters;
		}
		set
		{
			_headquarters = value;
		}
	}
	
	/// <summary>
	/// Creates the building for the first layout cell with gid 1; initBuilding then stores it as
	/// the headquarters. With no such cell the field stays null, and every read repeats the scan.
	/// </summary>
	private void setHeadquarters()
	{
		ArrayList layout = new ArrayList();
		layout.AddRange(data.layoutOfDock.Values);

		foreach (DBIslandGridCell cell in layout)
		{
			if (cell.gid == 1)
			{
				initBuilding(cell);
				break;
			}
		}
		
		layout.Clear();
		layout = null;
	}
	
	private void Start()
	{
		// Landing points are collected in child order; the getNearestLandPoint methods index
		// list[0], so the root needs at least one child.
		SBSliderBar.init();
		Cfg.self.u_PanelScreenTouch.canMoveDelegate = canDragScreem;
		for (int i = 0; i < landingPointsRoot.childCount; i++)
		{
			landingPoints.Add(landingPointsRoot.GetChild(i));
		}
	}
	
	/// <summary>
	/// Allows any camera move whose target stays within a radius of the grid centre; beyond the
	/// radius, a move is allowed only if it brings the camera closer to the centre.
	/// </summary>
	bool canDragScreem(float scale, Vector3 toPos, Transform lookAt)
	{
		int centerI = gridRoot.grid.GetCellIndex(gridRoot.numCols / 2, gridRoot.numRows / 2);
		Vector3 centerP = gridRoot.grid.GetCellCenter(centerI);
		Vector3 lookAtP = lookAt.position;
		Vector3 toP = lookAt.position + toPos;
		float toDis = Vector3.Distance(centerP, toP);
		// The radius grows as scale drops: scale 50 gives (1 + 0) * 35 = 35, and scale 30 gives (1
		// + 0.2) * 35 = 42.
		if (toDis > (1f + (50f - scale) / 100f) * 35)
		{
			// A camera that is already outside the radius can still move back inward, but never
			// further out.
			if(Vector3.Distance(centerP, lookAtP) > toDis){
				return true;
			}else{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// for tech council.
	/// </summary>
	public int getBuildingNumByGID(int gid)
	{
		// A gid that was never counted reads as 0 instead of failing the unboxing cast.
		int num = 0;
		num = buildingsCount[gid] == null ? 0 : (int)buildingsCount[gid];
		
		return num;
	}
	
	DelegateWithNoneParam onFinishLoadingIsland;
	FBattle.Type islandType;
	/// <summary>
	/// Stores the callback and the battle type, replaces data, and starts the loading coroutine. A
	/// call with the same uid while loading is not blocked and starts a second coroutine.
	/// </summary>
	public void init(DBIsland data, DelegateWithNoneParam finishCallback = null, FBattle.Type type = FBattle.Type.none)
	{
		if (isDoingInit && data != null && data.uid != this.data.uid)
		{
			return;
		}
		isDoingInit = true;
		islandType = type;
		onFinishLoadingIsland = finishCallback;
		this.data = DBIsland.parse(data.ToMap());
		StartCoroutine(init());
	}
	
	IEnumerator init()
	{
		// An open confirmation dialog is cancelled before clean returns the units it may refer to.
		if (NAffirm.self != null && NAffirm.self.enabled)
		{
			NAffirm.self.OnClickCancel();
		}
		
		// clean must run before the layout is rebuilt, otherwise units of the previous island
		// would stay in the lists and pools.
		clean();
		if (GlVar.gameMode == GameMode.fight)
		{
			GlVar.setAllianceAdd(GlVar.getAlliance());
			GlVar.setAllianceTargetAdd(GlVar.allianceTarget);
		}
		
		gridRoot.hide();
		
		SGrid4Terrain.self.init("1");
		
		Cfg.self.s_CameraLookAtTarget.transform.localPosition = new Vector3(40, 40, 40);
		Cfg.self.s_CameraLookAtTarget.transform.localEulerAngles = new Vector3(0, 225, 0);
		
		SmoothFollow sf = Cfg.self.s_MainCamera.GetComponent<SmoothFollow>();
		// The normal mode uses a closer camera (40) than the others (55).
		if (GlVar.gameMode == GameMode.normal)
		{
			sf.distance = 40;
			sf.height = 40;
		}
		else
		{
			sf.distance = 55;
			sf.height = 55;
		}
		
		isNeedMoveCamera = true;

		Cfg.self.u_PanelScreenTouch.procScaler(0);
		
		Cfg.self.s_MainCamera.eventReceiverMask = Cfg.self.s_GroundAndBuilding;

		// Every cell is marked free, and only entries whose own gIndex equals their key are queued
		// for creation, so a cell object stored under other keys is built once.
		ArrayList layout = new ArrayList();
		foreach (DictionaryEntry de in data.layoutOfDock)
		{
			DBIslandGridCell cell = (DBIslandGridCell)de.Value;
			((DBIslandGridCell)de.Value).isFree = true;
			if (cell.gIndex != (int)de.Key)
			{
				
			}
			else
			{
				layout.Add(cell);
			}
		}
		foreach (DBIslandGridCell cell in layout)
		{
			// Cells with gid 0 or below are neither created nor counted.
			if (cell.gid <= 0)
			{
				continue;
			}
			// Types 1 to 3 are buildings, 4 defenses, 5 traps (not created in visit mode), 6
			// decorations and 7 obstructs. The tally below still runs for skipped traps and for
			// any other type.
			switch (cell.type)
			{
				case 1:
				case 2:
				case 3:
					initBuilding(cell);
					break;
				case 4:
					initDefense(cell);
					break;
				case 5:
					if (GlVar.gameMode != GameMode.visit)
					{
						initTrap(cell);
					}
					break;
				case 6:
					initDecoration(cell);
					break;
				case 7:
					initObstruct(cell);
					break;
			}
			// Example: three wall cells with gid 8 leave buildingsCount[8] at 3 once the loop
			// ends.
			buildingsCount[cell.gid] = MapEx.getInt(buildingsCount, cell.gid) + 1;
		}
		layout.Clear();
		layout = null;
		if (GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback)
		{
			// Decorations and obstructs are parented under the tree root; clean calls
			// explainChildren on the same root before the next load.
			Cfg.self.s_treeRoot.combineChildren();
		}
		
		//calculate how many resource can rob
		if (GlVar.gameMode == GameMode.fight
			|| GlVar.gameMode == GameMode.playback)
		{
			int robGold = 0;
			int robOil = 0;
			if (islandType == FBattle.Type.pve)
			{
				// Fight and playback spread the island's gold and oil over the battle through
				// DistributResBattle for both battle types; other modes use DistributRes.
				DBUtl.DistributResBattle(data.gold, data.oil);
			}
			else
			{
				float robRatio = 0;
				DBUtl.DistributResBattle(data.gold, data.oil);
			}
		}
		else
		{
			DBUtl.DistributRes();
		}
		
		if (GlVar.gameMode == GameMode.normal && !GlVar.isEditNPC)
		{
			growObstruct();
		}
		
		// The pathfinding scan runs one second later by method name; a clean before then cancels
		// it through CancelInvoke.
		Invoke("scanAstar", 1.0f);

		yield return new WaitForSeconds(2);
		
		// Workers and heroes are spawned only after the two-second wait, so they start after the
		// scheduled scan.
		initWorkers();
		initHeros();
		
		// The callback runs before colliders and lighting are configured below.
		if (onFinishLoadingIsland != null)
		{
			onFinishLoadingIsland();
		}
		
		if (GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback)
		{
			// Passing null to setOtherColliderInvalid matches no unit, so every building, defense,
			// trap and decoration collider is off during battles, and the light culls to layer 4
			// only.
			setCanDeployGrid();
			setOtherColliderInvalid(null);
			Cfg.self.s_directionalLight.GetComponent<Light>().cullingMask = 1 << 4;
		}
		else
		{
			setColliderValid();
			// Outside battles the light covers layers 0, 4 and 8; workers and women are put on
			// layer 8 when they are created.
			Cfg.self.s_directionalLight.GetComponent<Light>().cullingMask = 1 | 1 << 4 | 1 << 8;
		}
		
		initOutside();
		if (GlVar.gameMode == GameMode.fight)
		{
			NGUITools.SetActive(SGrid4Terrain.self.DeployRange.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(SGrid4Terrain.self.DeployRange.gameObject, false);
		}

		if (GlVar.gameMode == GameMode.normal && !isFinishScheduleLocMsg)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer
				|| Application.platform == RuntimePlatform.Android)
			{
				isFinishScheduleLocMsg = true;
				PushMsgLocal.scheduleBuildingsUpgrade();
			}
		}
		
		isDoingInit = false;
	}
	
	public void setCanDeployGrid()
	{
	}
	
	/// <summary>
	/// Flattens the position to y = 0 and jitters x and z by about ±0.2 (for example -100 / 500 =
	/// -0.2) before deploying, then registers the ship with the offense's runShips or the defense's
	/// ships.
	/// </summary>
	public void addArenaShip(int gid, int lev, Vector3 pos, bool isOffense)
	{
		pos.y = 0;
		SShip ship;
		float offX = NumEx.NextInt(-100, 100) / 500.0f;
		float offZ = NumEx.NextInt(-100, 100) / 500.0f;
		pos = pos + new Vector3(offX, 0, offZ);
		ship = FPublic.deployCharacter(gid, lev, 0, pos, isOffense);
		if (isOffense)
		{
			FBattle.self.offense.runShips.add(ship);
		}
		else
		{
			FBattle.self.defense.ships.add(ship);
		}
	}
	
	/// <summary>
	/// Arena loading: clears the island, schedules a scan after 0.5 s and resets the camera angle.
	/// It then sizes and places the offense list, followed by the defense list, each unit repeated
	/// du.num times.
	/// </summary>
	public void initArena(ArrayList list1, ArrayList list2)
	{
		clean();
		gridRoot.hide();
		Invoke("scanAstar", 0.5f);
		Cfg.self.s_CameraLookAtTarget.transform.localEulerAngles = new Vector3(0, 225, 0);
		Cfg.self.u_PanelScreenTouch.procScaler(0);
		
		DBIslandUnit du;
		Vector3 pos = Vector3.zero;
		int count = 0;
		for (int i = 0; i < list1.Count; i++)
		{
			du = (DBIslandUnit)list1[i];
			for (int j = 0; j < du.num; j++)
			{
				count += du.num;
			}
		}
		resetLineShipNum(count);
		int ii = 0;
		for (int i = 0; i < list1.Count; i++)
		{
			du = (DBIslandUnit)list1[i];
			for (int j = 0; j < du.num; j++)
			{
				pos = getShipsPos(ii, true);
				ii++;
				addArenaShip(du.gid, du.lev, pos, true);
			}
		}
		
		count = 0;
		for (int i = 0; i < list2.Count; i++)
		{
			du = (DBIslandUnit)list2[i];
			for (int j = 0; j < du.num; j++)
			{
				count += du.num;
			}
		}
		resetLineShipNum(count);
		ii = 0;
		for (int i = 0; i < list2.Count; i++)
		{
			du = (DBIslandUnit)list2[i];
			for (int j = 0; j < du.num; j++)
			{
				pos = getShipsPos(ii, false);
				ii++;
				addArenaShip(du.gid, du.lev, pos, false);
			}
		}
		
		initOutside();
	}
	
	int maxLineShips = 20;
	/// <summary>
	/// Maps a ship count to ships per line and to the vertical jitter range. For example, 60 gives
	/// 17 per line with OffsetY 5, and anything up to 20 gives 5 and 4.
	/// </summary>
	void resetLineShipNum(int count){
		if(count > 190){
			maxLineShips = 40;
			OffsetY = 7;
		}else if(count > 150){
			maxLineShips = 30;
			OffsetY = 6;
		}else if(count > 100){
			maxLineShips = 25;
			OffsetY = 6;
		}else if(count > 50){
			maxLineShips = 17;
			OffsetY = 5;
		}else if(count > 20){
			maxLineShips = 13;
			OffsetY = 5;
		}else if(count > 10){
			maxLineShips = 5;
			OffsetY = 4;
		}else{
			maxLineShips = 5;
			OffsetY = 4;
		}
	}
	
	int OffsetY = 7;
	/// <summary>
	/// The returned cell rests on random offsets. The row is the centre row plus 3 to 7 for the
	/// offense or minus that for the defense, and the column is numRows / 2 plus a random value in
	/// the OffsetY range.
	/// </summary>
	public Vector3 getShipsPos(int i, bool isOffense)
	{
		int centerRow = gridRoot.numRows / 2;
		int lineOfShip = i / maxLineShips;
		int col = i % maxLineShips;
		int currRow = centerRow - 3 - lineOfShip;
		if (isOffense)
		{
			currRow = centerRow + 3 + lineOfShip;
		}
		
		int randomXOffset = NumEx.NextInt(3, 8);
		
		int randomZOffset = NumEx.NextInt(-OffsetY, OffsetY);
		if (isOffense)
		{
			currRow = centerRow + randomXOffset;
		}
		else
		{
			currRow = centerRow - randomXOffset;
		}
		col = centerRow + randomZOffset;
		return gridRoot.grid.GetCellCenter(currRow, col);
	}
	
	[HideInInspector]
	public bool isNeedMoveCamera = false;
	[HideInInspector]
	public bool isNeedPlayBackSound = false;
	/// <summary>
	/// Shows trade, birds, ports and terrain effects in normal mode, limited by showAllEffect;
	/// other modes hide them, and birds stay visible outside fight and playback. Ambient audio
	/// plays only in normal or visit mode with music switched on.
	/// </summary>
	public void initOutside()
	{
		if (GlVar.gameMode == GameMode.normal)
		{
			isNeedPlayBackSound = true;
			
			NGUITools.SetActive(STrade.self.gameObject, true);
			
			if (Cfg.self.showAllEffect)
			{
				STrade.self.showAll();
			}
			else
			{
				STrade.self.hideSome();
			}
			
			NGUITools.SetActive(Cfg.self.s_portals.gameObject, false);
			NGUITools.SetActive(Cfg.self.Birds.gameObject, true);
			
			Cfg.self.s_port1.showSelf();
			Cfg.self.s_port2.showSelf();
			if (Cfg.self.showAllEffect)
			{
				NGUITools.SetActive(Cfg.self.s_terrainEffectRoot, true);
			}
			else
			{
				hideEffect();
			}
		}
		else
		{
			NGUITools.SetActive(Cfg.self.s_terrainEffectRoot, false);
			
			NGUITools.SetActive(STrade.self.gameObject, false);
			NGUITools.SetActive(Cfg.self.s_portals.gameObject, false);
			if (GlVar.gameMode == GameMode.fight
				|| GlVar.gameMode == GameMode.playback)
			{
				NGUITools.SetActive(Cfg.self.Birds.gameObject, false);
			}
			else
			{
				NGUITools.SetActive(Cfg.self.Birds.gameObject, true);
			}
			Cfg.self.s_port1.hideSelf();
			Cfg.self.s_port2.hideSelf();
		}
		if (GlVar.gameMode == GameMode.normal || GlVar.gameMode == GameMode.visit)
		{
			if (DBPrefs.getMusicSwitch())
			{
				if (Cfg.self.s_waterfall_audio != null)
				{
					Cfg.self.s_waterfall_audio.Play();
				}
				Cfg.self.s_sea_audio.Play();
			}
			else
			{
				if (Cfg.self.s_waterfall_audio != null)
				{
					Cfg.self.s_waterfall_audio.Stop();
				}
				Cfg.self.s_sea_audio.Stop();
			}
		}
		else
		{
			if (Cfg.self.s_waterfall_audio != null)
			{
				Cfg.self.s_waterfall_audio.Stop();
			}
			Cfg.self.s_sea_audio.Stop();
		}
	}
	
	/// <summary>
	/// Called through Invoke by its string name, so a rename makes those calls fail silently.
	/// </summary>
	void scanAstar()
	{
		AstarPath.active.Scan();
	}
	
	/// <summary>
	/// Only women are created here, topping up to 2 with showAllEffect or 1 without, starting from
	/// the current count; workers are created on demand by getFreeWorker.
	/// </summary>
	void initWorkers()
	{
		if (GlVar.gameMode == GameMode.normal || GlVar.gameMode == GameMode.visit)
		{
			int num = Cfg.self.showAllEffect ? 2 : 1;
			for (int i = womans.Count; i < num; i++)
			{
				addWoman();
			}
		}
	}
	
	/// <summary>
	/// Borrows a pooled worker, places it at the headquarters door (which may create the
	/// headquarters through the getter), puts it on layer 8 and initialises it with gid 1017 at
	/// level 1.
	/// </summary>
	public SWorker addWorker()
	{
		SWorker worker = WarUnitPool.borrowWorker();
		worker.transform.parent = SIsland.self.transform;
		worker.transform.localScale = Vector3.one;
		Vector3 pos = headquarters.door.position;
		worker.transform.position = pos;
		DBIslandUnit data = new DBIslandUnit();
		data.gid = 1017;
		data.lev = 1;
		data.num = 1;
		NGUITools.SetLayer(worker.gameObject, 8);
		NGUITools.SetActive(worker.gameObject, true);
		worker.init(data, true);
		workers.Add(worker);
		return worker;
	}
	
	/// <summary>
	/// Borrows a pooled woman, places her at a random ground cell on layer 8 and initialises her
	/// with gid 1018 at level 1.
	/// </summary>
	public SWoman addWoman()
	{
		SWoman woman = WarUnitPool.womanPool.borrowObject(string.Empty);
		woman.transform.parent = SIsland.self.transform;
		woman.transform.localScale = Vector3.one;
		woman.transform.position = SGrid4Terrain.self.ChooseRandomDestination(SGrid4Terrain.TerrainType.ground);
		
		DBIslandUnit data = new DBIslandUnit();
		data.gid = 1018;
		data.lev = 1;
		data.num = 1;
		NGUITools.SetLayer(woman.gameObject, 8);
		NGUITools.SetActive(woman.gameObject, true);
		woman.init(data, true);
		womans.Add(woman);
		return woman;
	}

	/// <summary>
	/// For each gid in DBGIDS.heros that the island has, playback uses the hero's stored cell and
	/// other modes use a random ground point. Only heroes with state 1 that aren't already in heros
	/// are created.
	/// </summary>
	void initHeros()
	{
		int gidCnt = DBGIDS.heros.Length;
		int gid = 0;
		DBHero hero = null;
		Vector3 pos = Vector3.zero;

		for (int i = 0; i < gidCnt; i++)
		{

			gid = DBGIDS.heros[i];
			if (data.heros[gid] != null)
			{
				hero = (DBHero)data.heros[gid];
				if (GlVar.gameMode == GameMode.playback)
				{
					pos = gridRoot.grid.GetCellPosition(hero.pos);
				}
				else
				{
					pos = SGrid4Terrain.self.ChooseRandomDestination(SGrid4Terrain.TerrainType.ground);
				}
			}
			else
			{
				continue;
			}
			if (hero.state == 1 && heros[hero.gid] == null)
			{
				heros[hero.gid] = hero.gid;
				doCreateHero(hero, pos);
			}
		}
	}
	
	void initBuilding(DBIslandGridCell cell)
	{
		// A later gid 1 cell is skipped once a headquarters exists. A headquarters created early
		// through the getter is therefore not duplicated by the layout loop, which still counts
		// it.
		if (cell.gid == 1 && _headquarters != null)
		{
			return;
		}
		GameObject go = newBuilding(cell.gid, cell.lev);
		NGUITools.SetActive(go, true);
		// Walls (gid 8) are parented under the wall root, and everything else under the building
		// root.
		if (cell.gid == 8)
		{
			go.transform.parent = Cfg.self.s_wallRoot.transform;
		}
		else
		{
			go.transform.parent = Cfg.self.s_buildingRoot;
		}
		
		SBuilding b = go.GetComponent<SBuilding>();
		b.init(cell);
		buildings.Add(b);
		// Every building also joins FBattle's defense list, which clean empties together with
		// buildings.
		FBattle.self.defense.buildings.add(b);
		if (cell.gid == 1 && _headquarters == null)
		{
			headquarters = b as SBuildingHeadquarters;
		}
		if (cell.gid == 6 && alliance == null)
		{
			alliance = b as SBuildingAlliance;
		}
	}
	
	/// <summary>
	/// Defenses are tracked in defenses and also registered as FBattle defense buildings.
	/// </summary>
	void initDefense(DBIslandGridCell cell)
	{
		GameObject go = newBuilding(cell.gid, cell.lev);
		NGUITools.SetActive(go, true);
		go.transform.parent = Cfg.self.s_buildingRoot;
		
		SDefense b = go.GetComponent<SDefense>();
		b.init(cell);
		defenses.Add(b);
		FBattle.self.defense.buildings.add(b);
	}
	
	/// <summary>
	/// Traps go to traps and to FBattle's separate defense trap list.
	/// </summary>
	void initTrap(DBIslandGridCell cell)
	{
		GameObject go = newBuilding(cell.gid, cell.lev);
		NGUITools.SetActive(go, true);
		go.transform.parent = Cfg.self.s_buildingRoot;
		
		STrap b = go.GetComponent<STrap>();
		b.init(cell);
		traps.Add(b);
		FBattle.self.defense.traps.add(b);
	}
	
	/// <summary>
	/// Always created at level 1 under the tree root, and not registered with FBattle.
	/// </summary>
	SDecoration initDecoration(DBIslandGridCell cell)
	{
		GameObject go = newBuilding(cell.gid, 1);
		NGUITools.SetActive(go, true);
		go.transform.parent = Cfg.self.s_treeRoot.transform;
		
		SDecoration b = go.GetComponent<SDecoration>();
		b.init(cell);
		decorations.Add(b);
		return b;
	}
	
	/// <summary>
	/// Same as initDecoration but tracked in obstructs; growObstruct uses the returned unit's data.
	/// </summary>
	SObstruct initObstruct(DBIslandGridCell cell)
	{
		GameObject go = newBuilding(cell.gid, 1);
		NGUITools.SetActive(go, true);
		go.transform.parent = Cfg.self.s_treeRoot.transform;
		
		SObstruct b = go.GetComponent<SObstruct>();
		b.init(cell);
		obstructs.Add(b);
		return b;
	}
	
	void initShip()
	{
	}
	
	/// <summary>
	/// Cancels pending Invoke calls and releases landing-point holds, then returns every tracked
	/// unit to its pool, deactivates it and empties each list. FBattle's defense ships are
	/// included, so heroes created for battle are returned too. It finishes by resetting cached
	/// lookups, counts and the tree-root combine.
	/// </summary>
	public void clean()
	{
		CancelInvoke();
		landPointState.Clear();
		
		FBattle.self.clean();
		foreach (SUnitScene b in buildings)
		{
			b.clean();
			BuildingPool.returnObj(b as SBuilding);
			NGUITools.SetActive(b.gameObject, false);
		}
		FBattle.self.defense.buildings.Clear();
		buildings.Clear();
		
		foreach (SUnitScene b in decorations)
		{
			BuildingPool.returnDecoration(b as SDecoration);
			b.clean();
			NGUITools.SetActive(b.gameObject, false);
		}
		decorations.Clear();
		
		foreach (SShip s in ships)
		{
			WarUnitPool.returnShip(s);
			s.clean();
			NGUITools.SetActive(s.gameObject, false);			
		}
		ships.Clear();
		heros.Clear();
		
		foreach (SShip s in FBattle.self.defense.ships)
		{
			WarUnitPool.returnShip(s);
			s.clean();
			NGUITools.SetActive(s.gameObject, false);
		}
		FBattle.self.defense.ships.Clear();
		
		foreach (SDefense b in defenses)
		{
			b.clean();
			BuildingPool.returnObj(b);
			NGUITools.SetActive(b.gameObject, false);
		}
		defenses.Clear();
		
		foreach (STrap b in traps)
		{
			b.clean();
			BuildingPool.returnObj(b);
			NGUITools.SetActive(b.gameObject, false);
		}
		traps.Clear();
		
		foreach (SObstruct b in obstructs)
		{
			b.clean();
			BuildingPool.returnObj(b);
			NGUITools.SetActive(b.gameObject, false);
		}
		obstructs.Clear();
		
		foreach (SWorker w in workers)
		{
			w.clean();
			WarUnitPool.returnWorker(w);
			NGUITools.SetActive(w.gameObject, false);
		}
		workers.Clear();
		
		foreach (SWoman w in womans)
		{
			w.clean();
			WarUnitPool.womanPool.returnObject(w);
			NGUITools.SetActive(w.gameObject, false);
		}
		womans.Clear();
		
		Cfg.self.s_treeRoot.explainChildren();
		
		_techCenter = null;
		_headquarters = null;
		// _petsCenter is reset here, like the other cached lookups.
		_petsCenter = null;
		_dockYard = null;
		alliance = null;
		
		buildingsCount.Clear();
		// Forces a full garbage collection after the pools have taken the objects back.
		System.GC.Collect();
	}
	
	/// <summary>
	/// Sums SpaceSize * num for stored ships at the current tech level, plus ships queued in every
	/// gid 3 building. Example: 5 stored ships of size 2 and 3 queued of size 4 give 10 + 12 = 22.
	/// </summary>
	public int usedTroopHousingTotal
	{
		get
		{
			int used = 0;
			// The stored-ship list is locked while it is enumerated.
			lock (GlVar.islandInfor.ships)
			{
				foreach (DBIslandUnit du in GlVar.islandInfor.ships)
				{
					DBWarUnit wu = DBCFWarUnit.getbyGIDAndLev(du.gid, DBUtl.shipTechLev(du.gid, false));
					used += wu.SpaceSize * du.num;
				}
			}
			SBuilding building = null;
			ArrayList creatingShipsTemp = new ArrayList();
			for (int i = 0; i < buildings.Count; i++)
			{
				building = buildings[i] as SBuilding;
				if (building.gid == 3)
				{
					if (((SBuildingArsenal)building).featureData.creatingShips == null
						|| ((SBuildingArsenal)building).featureData.creatingShips.Count == 0)
					continue;
					creatingShipsTemp.AddRange(((SBuildingArsenal)building).featureData.creatingShips);
					for (int j = 0; j < creatingShipsTemp.Count; j++)
					{
						DBIslandUnit du = creatingShipsTemp[j] as DBIslandUnit;
						DBWarUnit wu = DBCFWarUnit.getbyGIDAndLev(du.gid, DBUtl.shipTechLev(du.gid, false));
						used += wu.SpaceSize * du.num;
					}
					creatingShipsTemp.Clear();
				}
			}
			creatingShipsTemp = null;
			
			return used;
		}
	}
	
	/// <summary>
	/// Clamps the level to the range 1 to the maximum level for the gid before the config lookup:
	/// lev 0 becomes 1, and lev 12 with a maximum of 10 becomes 10. Returns null when no config
	/// exists for that gid and level.
	/// </summary>
	public GameObject newBuilding(int gid, int lev)
	{
		int myLev = lev <= 0 ? 1 : lev;
		int maxLev = DBCFBuilding.getMaxLev(gid);
		myLev = myLev > maxLev ? maxLev : myLev;
		
		DBBuilding b = DBCFBuilding.getbyGIDAndLev(gid, myLev);

		if (b == null)
		{
			return null;
		}
		
		return BuildingPool.borrowObj(b).gameObject;
	}
	
	/// <summary>
	/// Finds the world point under the screen centre and sorts candidate terrain cells by distance
	/// to it. It returns the first cell whose whole footprint passes isSizeInFreeCell, trying
	/// shallow sea first if allowed and then ground.
	/// </summary>
	public Vector3 getFreeGrid(DBBuilding bAttr)
	{
		Vector3 pos = Utl.getClickObjPosition(Cfg.self.s_MainCamera.camera, new Vector2(Screen.width / 2f, Screen.height / 2f));
		
		ArrayList grids = new ArrayList();
		
		if (bAttr.PlaceSea)
		{
			grids.AddRange(SGrid4Terrain.self.shallowSeaMap.Keys);
			grids.Sort(new TerrainSort(pos));
			
			int listCount = grids.Count;
			for (int i = 0; i < listCount; i++)
			{
				Vector3 realP = SGrid4Terrain.self.grid.grid.GetCellPosition((int)grids[i]);
				
				bool flag = isSizeInFreeCell(realP, bAttr, false);
				if (flag)
				{
					return realP;
				}
			}
			grids.Clear();
		}
		if (bAttr.PlaceGround)
		{
			grids.AddRange(SGrid4Terrain.self.groundMap.Keys);
			grids.Sort(new TerrainSort(pos));
			
			int listCount = grids.Count;
			for (int i = 0; i < listCount; i++)
			{
				Vector3 realP = SGrid4Terrain.self.grid.grid.GetCellPosition((int)grids[i]);
				bool flag = isSizeInFreeCell(realP, bAttr, false);
				if (flag)
				{
					return realP;
				}
			}
			grids.Clear();
		}
		
		grids = null;
		// Fallback when no candidate fits; this position is not checked for freedom.
		return new Vector3(18, 0, 17);
	}
	
	public void addBuilding(DBBuilding bAttr){
		addBuilding(bAttr, getFreeGrid(bAttr));
	}
	
	/// <summary>
	/// Creates a building that is not yet committed: the cell is level 1 with state 2, and nothing
	/// is added to the unit lists or counts. The unit is selected, the confirmation is shown, and
	/// the camera centres on it; doAddBuilding commits it after confirmation.
	/// </summary>
	public void addBuilding(DBBuilding bAttr, Vector3 pos)
	{
		GameObject go = newBuilding(bAttr.GID, bAttr.Lev);
		NGUITools.SetActive(go, true);
		
		DBIslandGridCell cell = new DBIslandGridCell();
		cell.gid = bAttr.GID;
		cell.lev = 1;
		cell.state = 2;
		cell.gIndex = self.gridRoot.grid.GetCellIndex(pos);
		cell.isFree = false;
		cell.type = bAttr.Type;
		cell.endCooldownMS = 0;
		
		go.transform.parent = Cfg.self.s_buildingRoot;
		
		SBuilding b = go.GetComponent<SBuilding>();
		b.init(cell);
		b.data.state = 2;
		
		b.OnClick();
		b.OnPress(false);
		
		b.showAffirm();
		
		Cfg.self.s_CameraLookAtTarget.transform.position = b.transform.position;
	}
	
	/// <summary>
	/// Same flow as addBuilding for an obstruct, with a free position chosen through getFreeGrid
	/// and type 7.
	/// </summary>
	public void addObstruct(DBBuilding bAttr)
	{
		GameObject go = newBuilding(bAttr.GID, 1);
		NGUITools.SetActive(go, true);
		
		DBIslandGridCell cell = new DBIslandGridCell();
		cell.gid = bAttr.GID;
		cell.lev = 1;
		cell.state = 2;
		Vector3 pos = getFreeGrid(bAttr);
		cell.gIndex = self.gridRoot.grid.GetCellIndex(pos);
		cell.isFree = false;
		cell.type = 7;
		cell.endCooldownMS = 0;
		
		go.transform.parent = Cfg.self.s_buildingRoot;
		
		SObstruct b = go.GetComponent<SObstruct>();
		b.init(cell);
		b.showAffirm();
		b.data.state = 2;
		
		b.OnClick();
		b.OnPress(false);
	}
	
	/// <summary>
	/// Commits a placed unit. It resets the level to 0 and starts an upgrade, except for obstructs
	/// outside NPC editing. It files the unit in defenses, obstructs or buildings; only defenses
	/// and buildings join FBattle. Finally it increments the gid count.
	/// </summary>
	public void doAddBuilding(SUnitScene unit)
	{
		unit.lev = 0;
		unit.data.lev = 0;
		if (!unit.isObstruct || (unit.isObstruct && GlVar.isEditNPC))
		{
			((SBuilding)unit).doStartUpgrade();
		}
		if (unit.isDefenseBuilding)
		{
			SIsland.self.defenses.Add(unit);
			FBattle.self.defense.buildings.Add(unit);
		}
		else if (unit.isObstruct)
		{
			SIsland.self.obstructs.Add(unit);
		}
		else
		{
			SIsland.self.buildings.Add(unit);
			FBattle.self.defense.buildings.Add(unit);
		}
		
		// Example: the first unit of a gid sets the count to 1, and a second one sets it to 2.
		buildingsCount[unit.gid] = buildingsCount[unit.gid] == null ? 1 : (int)buildingsCount[unit.gid] + 1;
		
		NAffirm.hide();
		if (NPanelMain._self != null)
		{
			NPanelMain._self.refreshBuildingPoc();
			NPanelMain._self.refreshBuilder();
		}
		if (unit is SBuildingAlliance)
		{
			alliance = (SBuildingAlliance)unit;
		}
	}
	
	/// <summary>
	/// Splits actualNum units into ship objects of numPer each, with numPer growing by bracket, and
	/// uses integer division for the number of ships. Example: 45 falls in the above-40 bracket, so
	/// numPer is 20 and two ships of 20 are spawned at random deep-sea points.
	/// </summary>
	public void createShip(DBIslandUnit du, int actualNum)
	{
		if (actualNum <= 0)
		{
			return;
		}
		int numPer = 1;
		if (actualNum > 100)
		{
			numPer = 50;
		}
		else if (actualNum > 90)
		{
			numPer = 45;
		}
		else if (actualNum > 80)
		{
			numPer = 40;
		}
		else if (actualNum > 70)
		{
			numPer = 35;
		}
		else if (actualNum > 60)
		{
			numPer = 30;
		}
		else if (actualNum > 50)
		{
			numPer = 25;
		}
		else if (actualNum > 40)
		{
			numPer = 20;
		}
		else if (actualNum > 30)
		{
			numPer = 15;
		}
		else if (actualNum > 20)
		{
			numPer = 10;
		}
		else if (actualNum > 10)
		{
			numPer = 5;
		}
		else if (actualNum > 5)
		{
			numPer = 3;
		}
		else if (actualNum >= 3)
		{
			numPer = 2;
		}
		int count = actualNum / numPer;
		for (int i = 0; i < count; i++)
		{
			Vector3 dest = SGrid4Terrain.self.ChooseRandomDestination(SGrid4Terrain.TerrainType.deepSea);
			doCreateShip(du.gid, du.lev, du.bid, numPer, dest, false);
		}
	}
	
	public SShip doCreateShip(int gid, int lev, int bid, int num, Vector3 pos, bool isNew = false)
	{
		// The level is clamped to 1 through 6 before the pool lookup, and the clamped value is
		// also stored in the unit data.
		lev = lev < 1 ? 1 : (lev > 6 ? 6 : lev);
		SShip ship = WarUnitPool.borrowShip(gid, lev);
		ship.transform.parent = SIsland.self.transform;
		ship.transform.position = pos;
		ship.transform.localScale = Vector3.one;
		
		DBIslandUnit data = new DBIslandUnit();
		data.type = 1000;
		data.gid = gid;
		data.lev = lev;
		data.bid = bid;
		data.isLock = false;
		data.num = num;
		
		NGUITools.SetActive(ship.gameObject, true);
		
		// A new ship is sent to its arsenal after init; an existing ship stays at pos.
		if (isNew)
		{
			ship.init(data, true);
			ship.gotoArsenal();
		}
		else
		{
			ship.init(data, true);
		}
		ships.Add(ship);
		
		return ship;
	}
	
	/// <summary>
	/// Heroes come from the ship pool at level 1 with unit type 1002. In fight and playback they
	/// join FBattle's defense ships; otherwise they join ships. clean returns them through those
	/// same lists.
	/// </summary>
	public SHero doCreateHero(DBHero hero, Vector3 pos)
	{
		SHero ship = (SHero)WarUnitPool.borrowShip(hero.gid, 1);
		ship.transform.parent = SIsland.self.transform;
		ship.transform.position = pos;
		ship.transform.localScale = Vector3.one;
		
		DBIslandUnit data = new DBIslandUnit();
		data.type = 1002;
		data.gid = hero.gid;
		data.lev = 1;
		data.bid = 0;
		data.isLock = false;
		data.num = 1;
		
		NGUITools.SetActive(ship.gameObject, true);
		
		if (GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback)
		{
			ship.init(hero, data, false, true);
			FBattle.self.defense.ships.add(ship);
		}
		else
		{
			ship.init(hero, data, true, true);
			ships.Add(ship);
		}
		
		return ship;
	}
	
	/// <summary>
	/// Calls resetWall on every unit in buildings that reports isWall.
	/// </summary>
	public void refreshWall()
	{
		foreach (SUnit u in buildings)
		{
			if (!u.isWall)
			{
				continue;
			}
			((SWall)u).resetWall();
		}
	}
	
	/// <summary>
	/// True once gold reaches or passes the capacity that maxStoreRes computes for the current
	/// island; isOilFullStorage does the same for oil.
	/// </summary>
	public bool isGoldFullStorage
	{
		get
		{
			int maxGold = 0;
			int maxOil = 0;
			DBUtl.maxStoreRes(GlVar.islandInfor, out maxGold, out maxOil);
			if (GlVar.islandInfor.gold >= maxGold)
			{
				return true;
			}
			return false;
		}
	}
	
	public bool isOilFullStorage
	{
		get
		{
			int maxGold = 0;
			int maxOil = 0;
			DBUtl.maxStoreRes(GlVar.islandInfor, out maxGold, out maxOil);
			if (GlVar.islandInfor.oil >= maxOil)
			{
				return true;
			}
			return false;
		}
	}
	
	/// <summary>
	/// Enables only u's box collider across buildings, defenses, traps and decorations, and
	/// disables the rest; null disables all of them. Ships and obstructs are not touched.
	/// </summary>
	public void setOtherColliderInvalid(SUnit u)
	{
		SUnit unit = null;

		for (int i = 0; i < buildings.Count; i++)
		{
			unit = buildings[i] as SUnit;
			if (unit == u)
			{
				unit.boxCollider.enabled = true;
			}
			else
			{
				unit.boxCollider.enabled = false;
			}
		}

		for (int i = 0; i < defenses.Count; i++)
		{
			unit = defenses[i] as SUnit;
			if (unit == u)
			{
				unit.boxCollider.enabled = true;
			}
			else
			{
				unit.boxCollider.enabled = false;
			}
		}

		for (int i = 0; i < traps.Count; i++)
		{
			unit = traps[i] as SUnit;
			if (unit == u)
			{
				unit.boxCollider.enabled = true;
			}
			else
			{
				unit.boxCollider.enabled = false;
			}
		}

		for (int i = 0; i < decorations.Count; i++)
		{
			unit = decorations[i] as SUnit;
			if (unit == u)
			{
				unit.boxCollider.enabled = true;
			}
			else
			{
				unit.boxCollider.enabled = false;
			}
		}
	}

	public void setColliderValid()
	{
		SUnit unit = null;
		
		for (int i = 0; i < buildings.Count; i++)
		{
			unit = buildings[i] as SUnit;			
			unit.boxCollider.enabled = true;
		}
		
		for (int i = 0; i < defenses.Count; i++)
		{
			unit = defenses[i] as SUnit;
			unit.boxCollider.enabled = true;
		}
		
		for (int i = 0; i < traps.Count; i++)
		{
			unit = traps[i] as SUnit;
			unit.boxCollider.enabled = true;
		}
		
		for (int i = 0; i < decorations.Count; i++)
		{
			unit = decorations[i] as SUnit;
			unit.boxCollider.enabled = true;
		}
	}

	/// <summary>
	/// Returns the centre of a randomly chosen gridRoot cell.
	/// </summary>
	public Vector3 ChooseRandomDestination()
	{
		int rCI = UnityEngine.Random.Range(0, gridRoot.grid.NumberOfCells - 1);
		Vector3 p = gridRoot.grid.GetCellCenter(rCI);
		return p;
	}
	
	/// <summary>
	/// Walks the ground-terrain cells in a circle from a random starting position, wrapping to 0
	/// after the last key and stopping when it comes back just before the start. Each cell is
	/// converted through its world position to a gridRoot index. Returns the first index with no
	/// layout entry or a free one, or -1 if none qualifies.
	/// </summary>
	public int getFreeGroundCell()
	{
		int count = SGrid4Terrain.self.groundMap.Count;
		int randomI = NumEx.NextInt(1, count);
		ArrayList list = new ArrayList();
		list.AddRange(SGrid4Terrain.self.groundMap.Keys);
		int gridI = -1;
		int id = -1;
		
		int loopI = randomI;
		while (true)
		{
			if (loopI >= count)
			{
				loopI = 0;
			}
			if (loopI + 1 == randomI)
			{
				break;
			}
			id = (int)list[loopI];
			Vector3 pos = SGrid4Terrain.self.grid.grid.GetCellPosition(id);
			id = self.gridRoot.grid.GetCellIndex(pos);
			// The check uses self.data.layoutOfDock, keyed by gridRoot index, not the terrain grid
			// index held in list.
			if (self.data.layoutOfDock[id] == null || ((DBIslandGridCell)self.data.layoutOfDock[id]).isFree)
			{
				gridI = id;
				break;
			}
			else
			{
				loopI++;
			}
		}
		list.Clear();
		list = null;

		return gridI;
	}
	
	SBuildingDockyard _dockYard;
	/// <summary>
	/// Unlike the other lookups, this one matches by component type (SBuildingDockyard), not by
	/// gid, and its setter stores the given value.
	/// </summary>
	public SBuildingDockyard dockYard
	{
		get
		{
			if (_dockYard == null)
			{
				SUnit unit = null;
				
				for (int i = 0; i < buildings.Count; i++)
				{
					unit = buildings[i] as SUnit;
					
					if (unit as SBuildingDockyard != null)
					{
						_dockYard = unit as SBuildingDockyard;
						break;
					}
				}
			}
			return _dockYard;
		}
		set
		{
			_dockYard = value;
		}
	}
	
	/// <summary>
	/// Sorts landing points by distance to the unit and reserves the nearest one not yet held. If
	/// all are held it returns the nearest anyway without reserving it, and reservations last until
	/// clean.
	/// </summary>
	public Transform getNearestLandPointAndHold(SUnit unit)
	{
		ArrayList list = new ArrayList();
		list.AddRange(landingPoints);
		list.Sort(new DistanceComparer2(unit.transform));
		
		Transform lp = null;
		object occupy = null;
		for (int i = 0; i < list.Count; i++)
		{
			occupy = landPointState[list[i]];
			if (occupy == null || !(bool)occupy)
			{
				landPointState[list[i]] = true;
				lp = (Transform)list[i];
				break;
			}
		}
		lp = lp == null ? (Transform)list[0] : lp;
		
		list.Clear();
		list = null;
		return lp;
	}
	
	/// <summary>
	/// Nearest landing point to the unit, with no reservation.
	/// </summary>
	public Transform getNearestLandPoint(SUnit unit)
	{
		ArrayList list = new ArrayList();
		list.AddRange(landingPoints);
		list.Sort(new DistanceComparer2(unit.transform));
		
		Transform lp = (Transform)list[0];
		list.Clear();
		list = null;
		return lp;
	}
	
	/// <summary>
	/// Nearest landing point to target; the unit argument isn't used for the sort.
	/// </summary>
	public Transform getNearestLandPoint(SUnit unit, Transform target)
	{
		ArrayList list = new ArrayList();
		list.AddRange(landingPoints);
		list.Sort(new DistanceComparer2(target));
		
		Transform lp = (Transform)list[0];
		list.Clear();
		list = null;
		return lp;
	}
	
	/// <summary>
	/// Has every building, defense and trap recompute its upgrade state.
	/// </summary>
	public void refreshBuildingState()
	{
		int bCountI = buildings.Count;
		SBuilding b = null;
		for (int i = 0; i < bCountI; i++)
		{
			b = buildings[i] as SBuilding;
			b.canUpgradeState();
		}
		
		bCountI = defenses.Count;
		for (int i = 0; i < bCountI; i++)
		{
			b = defenses[i] as SBuilding;
			b.canUpgradeState();
		}
		
		bCountI = traps.Count;
		for (int i = 0; i < bCountI; i++)
		{
			b = traps[i] as SBuilding;
			b.canUpgradeState();
		}
	}
	
	/// <summary>
	/// Returns true as soon as any building, defense or trap passes checkCanUpgrade.
	/// </summary>
	public bool canUpgradeBuilding()
	{
		int bCountI = buildings.Count;
		SBuilding b = null;
		for (int i = 0; i < bCountI; i++)
		{
			b = buildings[i] as SBuilding;
			if (b.checkCanUpgrade())
			{
				return true;
			}
		}
		
		bCountI = defenses.Count;
		for (int i = 0; i < bCountI; i++)
		{
			b = defenses[i] as SBuilding;
			if (b.checkCanUpgrade())
			{
				return true;
			}
		}
		
		bCountI = traps.Count;
		for (int i = 0; i < bCountI; i++)
		{
			b = traps[i] as SBuilding;
			if (b.checkCanUpgrade())
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// True when any resource building has data state 4.
	/// </summary>
	public bool canCollectRes()
	{
		int bCountI = buildings.Count;
		SBuilding b = null;
		for (int i = 0; i < bCountI; i++)
		{
			b = buildings[i] as SBuilding;
			if (b is SBuildingRes)
			{
				if (b.data.state == 4)
				{
					return true;
				}
			}
		}
		
		return false;
	}	

	/// <summary>
	/// For each building, defense, trap and obstruct whose state is 3 and whose build time is
	/// positive, a worker is dispatched immediately; cooldownUpgrade then runs for every unit. An
	/// exception is logged and stops the remaining units in that pass.
	/// </summary>
	public void buildingsUpgrade()
	{
		try
		{
			int bCountI = buildings.Count;
			SBuilding b = null;
			for (int i = 0; i < bCountI; i++)
			{
				b = buildings[i] as SBuilding;
				if (b.attr.BuildTimeM > 0 && b.data.state == 3)
				{
					self.callWorkerImm(b);
				}
				
				b.cooldownUpgrade();
			}
			
			bCountI = defenses.Count;
			for (int i = 0; i < bCountI; i++)
			{
				b = defenses[i] as SBuilding;
				if (b.attr.BuildTimeM > 0 && b.data.state == 3)
				{
					self.callWorkerImm(b);
				}
				b.cooldownUpgrade();
			}
			
			bCountI = traps.Count;
			for (int i = 0; i < bCountI; i++)
			{
				b = traps[i] as SBuilding;
				if (b.attr.BuildTimeM > 0 && b.data.state == 3)
				{
					self.callWorkerImm(b);
				}
				b.cooldownUpgrade();
			}
			
			bCountI = obstructs.Count;
			for (int i = 0; i < bCountI; i++)
			{
				b = obstructs[i] as SBuilding;
				if (b.attr.BuildTimeM > 0 && b.data.state == 3)
				{
					self.callWorkerImm(b);
				}
				b.cooldownUpgrade();
			}
		}
		catch (Exception e)
		{
			Debug.Log(e);
		}
	}
	
	/// <summary>
	/// Converts pos to a gridRoot index and checks the footprint of bAttr.Width cells that
	/// getOwnGrids returns.
	/// </summary>
	public bool isSizeInFreeCell(Vector3 pos, DBBuilding bAttr, bool showAlert)
	{
		int k = self.gridRoot.grid.GetCellIndex(pos);
		ArrayList list = self.gridRoot.getOwnGrids(k, bAttr.Width);
		return isSizeInFreeCell(list, bAttr, showAlert);
	}
	
	public bool isSizeInFreeCell(SBuilding b, bool showAlert)
	{
		DBBuilding attr = b.attr;
		int k = self.gridRoot.grid.GetCellIndex(b.transform.position);
		ArrayList list = self.gridRoot.getOwnGrids(k, attr.Width);
		
		return isSizeInFreeCell(list, attr, showAlert);
	}
	
	/// <summary>
	/// Every footprint cell must be in bounds and either absent from the layout or free. Its
	/// terrain, looked up through the world position in SGrid4Terrain's grid, must suit the
	/// building: ground-only needs ground, sea-only needs shallow sea, and anything else needs
	/// ground or shallow sea.
	/// </summary>
	public bool isSizeInFreeCell(ArrayList list, DBBuilding bAttr, bool showAlert)
	{
		foreach (int k in list)
		{
			if (!self.gridRoot.grid.IsInBounds(k))
			{
				return false;
			}
			
			if (self.data.layoutOfDock[k] != null && !((DBIslandGridCell)self.data.layoutOfDock[k]).isFree)
			{
				return false;
			}
			Vector3 realP = self.gridRoot.grid.GetCellPosition(k);
			int realK = SGrid4Terrain.self.grid.grid.GetCellIndex(realP);
			object terrain = SGrid4Terrain.self.terrainMap[realK];
			// A cell missing from terrainMap is treated as terrain type 0.
			SGrid4Terrain.TerrainType tType = (SGrid4Terrain.TerrainType)(terrain == null ? 0 : (int)terrain);
			
			if (tType != SGrid4Terrain.TerrainType.ground && bAttr.PlaceGround && !bAttr.PlaceSea)
			{
				if (showAlert)
				{
					// Alerts appear only when showAlert is set, so silent callers such as
					// getFreeGrid can probe many cells.
					NAlertTxt.add(Utl.getLocString("ThisBuildingPlaceOnlyOnGround"), Color.red, 1);
				}
				return false;
			}
			else if(tType != SGrid4Terrain.TerrainType.shallowSea && !bAttr.PlaceGround && bAttr.PlaceSea)
			{
				if (showAlert)
				{
					NAlertTxt.add(Utl.getLocString("ThisBuildingPlaceOnlyOnShallowSea"), Color.red, 1);
				}
				return false;
			}
			else if (tType != SGrid4Terrain.TerrainType.ground && tType != SGrid4Terrain.TerrainType.shallowSea)
			{
				if (showAlert)
				{
					NAlertTxt.add(Utl.getLocString("ThisBuildingPlaceOnlyOnGroundAndShallowSea"), Color.red, 1);
				}
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Searches buildings, defenses and traps in that order; obstructs are not searched, and a bid
	/// that isn't found gives null.
	/// </summary>
	public SBuilding getBuildingByBID(int bid)
	{
		int bCountI = buildings.Count;
		SBuilding b = null;
		for (int i = 0; i < bCountI; i++)
		{
			b = buildings[i] as SBuilding;
			if (b.data.bid == bid)
			{
				return b;
			}
		}
		
		bCountI = defenses.Count;
		for (int i = 0; i < bCountI; i++)
		{
			b = defenses[i] as SBuilding;
			if (b.data.bid == bid)
			{
				return b;
			}
		}

		bCountI = traps.Count;
		for (int i = 0; i < bCountI; i++)
		{
			b = traps[i] as SBuilding;
			if (b.data.bid == bid)
			{
				return b;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Adds obstructs up to a cap of 10. The number added is the smaller of the free slots and the
	/// elapsed time since lastProcObsTime divided by 43200000. Example: with 7 obstructs and
	/// 100,000,000 ms elapsed, grow is 2 and the room is 3, so 2 are added.
	/// </summary>
	public void growObstruct()
	{
		int OLD = obstructs.Count;
		OLD = 10 - OLD;
		OLD = OLD < 0 ? 0 : OLD;
		int grow = (int)((Utl.nowMS() - data.lastProcObsTime) / 43200000L);
		OLD = OLD < grow ? OLD : grow;
		
		if (OLD > 0)
		{
			for (int i = 0; i < OLD; i++)
			{
				// Adding stops early when no free ground cell is left.
				int gridIndex = getFreeGroundCell();
				if (gridIndex < 0)
				{
					break;
				}
				DBIslandGridCell cell = new DBIslandGridCell();
				// Each new obstruct takes the next value of the user's obstruct id counter as its
				// bid, and the user is saved after the loop.
				GlVar.userInfor.maxObstId++;
				cell.bid = GlVar.userInfor.maxObstId;
				int randomI = NumEx.NextInt(0, DBGIDS.ObsGrids.Length);
				int gid = DBGIDS.ObsGrids[randomI];
				cell.gid = gid;
				cell.gIndex = gridIndex;
				cell.lev = 1;
				cell.state = 1;
				cell.type = 7;
				cell.isFree = false;
				
				SObstruct b = initObstruct(cell);
				
				buildingsCount[cell.gid] = buildingsCount[cell.gid] == null ? 1 : (int)buildingsCount[cell.gid] + 1;
				DBUtl.refreshIslandInfor(b.data);
				Net.addObs(cell.bid, cell.gid, gridIndex);
				// The timestamp is reset after each placement, and both the island copy and
				// GlVar.islandInfor are updated and saved.
				data.lastProcObsTime = Utl.nowMS();
				GlVar.islandInfor.lastProcObsTime = Utl.nowMS();
			}
			DBUtl.saveUser(GlVar.userInfor);
			DBUtl.saveIsland(GlVar.islandInfor);
		}
	}
	
	/// <summary>
	/// Removes the unit from obstructs only when it is an obstruct, and decrements its gid count
	/// with a floor of 0. Other lists aren't changed here. Example: a count of 1 becomes 0, and a
	/// missing count is written as 0.
	/// </summary>
	public void removeBuilding(SUnit b)
	{
		try
		{
			if (b.isObstruct)
			{
				obstructs.Remove(b);
			}
			int num = buildingsCount[b.gid] == null ? 0 : (int)buildingsCount[b.gid] - 1;
			num = num < 0 ? 0 : num;
			
			buildingsCount[b.gid] = num;
		}
		catch (Exception e)
		{
			Debug.LogError(e);
		}
	}
	
	/// <summary>
	/// Highest data.lev among buildings, defenses and traps whose attr.GID matches; 0 when none
	/// match.
	/// </summary>
	public int getBuildingMaxLevByGid(int gid)
	{
		int bCountI = buildings.Count;
		SBuilding b = null;
		int maxLev = 0;
		for (int i = 0; i < bCountI; i++)
		{
			b = buildings[i] as SBuilding;
			if (b.attr.GID == gid)
			{
				if (b.data.lev > maxLev)
				{
					maxLev = b.data.lev;
				}
			}
		}
		
		bCountI = defenses.Count;
		for (int i = 0; i < bCountI; i++)
		{
			b = defenses[i] as SBuilding;
			if (b.attr.GID == gid)
			{
				if (b.data.lev > maxLev)
				{
					maxLev = b.data.lev;
				}
			}
		}
		
		bCountI = traps.Count;
		for (int i = 0; i < bCountI; i++)
		{
			b = traps[i] as SBuilding;
			if (b.attr.GID == gid)
			{
				if (b.data.lev > maxLev)
				{
					maxLev = b.data.lev;
				}
			}
		}
		
		return maxLev;
	}
	
	/// <summary>
	/// Scans workers in order. An idle worker becomes the pick when it is closer than earlier idle
	/// workers, and again when it stands on favTerrainType and is closer than earlier such workers;
	/// a stored distance under 0.0001 counts as none seen yet. With no idle worker and fewer
	/// workers than maxOrderNum, a new one is created.
	/// </summary>
	public SWorker getFreeWorker(Transform target, SGrid4Terrain.TerrainType favTerrainType)
	{
		int wCountI = workers.Count;
		SWorker w = null;
		SWorker min = null;
		SWorker favMin = null;
		float minDis = 0;
		float favDis = 0;
		float tt = 0;
		
		for (int i = 0; i < wCountI; i++)
		{
			min = (SWorker)workers[i];
			tt = Vector3.Distance(min.transform.position, target.position);
			if (min.state == State.idle)
			{
				if (tt < minDis || minDis < 0.0001f)
				{
					minDis = tt;
					w = min;
				}
			}
			
			SGrid4Terrain.TerrainType wTT = SGrid4Terrain.self.getTerranType(min.transform.position);
			if (wTT == favTerrainType && min.state == State.idle)
			{
				if (tt < favDis || favDis < 0.0001f)
				{
					favDis = tt;
					w = min;
				}
			}
		}
		
		if (w == null && workers.Count < GlVar.userInfor.maxOrderNum)
		{
			w = addWorker();
		}
		
		return w;
	}
	
	/// <summary>
	/// Uses the terrain under the building as the preferred worker terrain and does nothing if no
	/// worker is available. callWorkerImm is the same but calls gotoWorkImm.
	/// </summary>
	public void callWorker(SBuilding b)
	{
		SGrid4Terrain.TerrainType tType = SGrid4Terrain.self.getTerranType(b.transform.position);
		SWorker w = getFreeWorker(b.transform, tType);
		if (w == null)
		{
			return;
		}
		w.gotoWork(b);
	}
	
	public void callWorkerImm(SBuilding b)
	{
		SGrid4Terrain.TerrainType tType = SGrid4Terrain.self.getTerranType(b.transform.position);
		SWorker w = getFreeWorker(b.transform, tType);
		if (w == null)
		{
			return;
		}
		w.gotoWorkImm(b);
	}
	
	/// <summary>
	/// Only the first worker whose buildTarget is b is told to finish.
	/// </summary>
	public void finishUpgrade(SBuilding b)
	{
		int wCountI = workers.Count;
		SWorker w = null;
		for (int i = 0; i < wCountI; i++)
		{
			w = (SWorker)workers[i];
			if (w.buildTarget == b)
			{
				w.finishWork();
				break;
			}
		}
	}
	
	/// <summary>
	/// Reduced-effects mode: hides terrain effects and returns women from the front of the list
	/// until one remains. It then trims trade visuals, reinitialises the birds and refreshes each
	/// building's effects.
	/// </summary>
	public void hideEffect()
	{
		NGUITools.SetActive(Cfg.self.s_terrainEffectRoot, false);
		
		while (womans.Count > 1)
		{
			SWoman w = (SWoman)womans[0];
			WarUnitPool.womanPool.returnObject(w);
			NGUITools.SetActive(w.gameObject, false);
			womans.Remove(w);
		}
		STrade.self.hideSome();
		SBirdes.self.init();
		
		int bCountI = buildings.Count;
		SBuilding b = null;
		for (int i = 0; i < bCountI; i++)
		{
			b = (SBuilding)buildings[i];
			b.refreshEffect();
		}
	}

	/// <summary>
	/// Runs only in normal mode outside NPC editing; each resource building in buildings produces
	/// once per call.
	/// </summary>
	public void productRes()
	{
		if (GlVar.gameMode != GameMode.normal || GlVar.isEditNPC)
		{
			return;
		}

		int bCountI = buildings.Count;
		SBuilding b = null;
		for (int i = 0; i < bCountI; i++)
		{
			b = buildings[i] as SBuilding;
			if (b is SBuildingRes)
			{
				((SBuildingRes)b).productRes();
			}
		}
	}
}
