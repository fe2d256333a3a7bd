/*
 * Places a building on the island grid and runs its level, upgrade, repair and death behaviour.
 * init(cell) loads the attributes for the stored level, puts the object on the terrain and marks
 * its footprint cells as occupied. Depending on the cell state, it then starts repair or shows
 * battle-time construction. Visible body parts follow the level, through the levUnits array or,
 * for defense buildings, through the level-keyed table that splitLev builds. An upgrade goes
 * startUpgrade → _startUpgrade (charge, save, server request) → doStartUpgrade; cooldownUpgrade
 * then reschedules itself every second until the end time passes and finishUpgrade either removes
 * an obstruction or raises the level. Repair uses a similar once-per-second Invoke loop that ends
 * in finishRepair, which resumes any pending upgrade countdown.
 */
using System;
using System.Collections;
using UnityEngine;

public class SBuilding : SUnitScene 
{
	/// <summary>
	/// resetLevUnits shows entries 0..lev-1 and hides the rest; it is used for buildings that are
	/// not defense buildings.
	/// </summary>
	public GameObject[] levUnits;		//some building has more than one body.diff lev diff body.
	/// <summary>
	/// The redbar show the building can upgrade,when the building in selected mode. 
	/// </summary>
	public Transform canUpgradeFlagRoot;
	public CombineChildren combineChl;	// combine the body 


	/// <summary>
	/// Maps an int level to an ArrayList of Transforms whose names end in _&lt;level&gt;; splitLev
	/// fills it in Start for defense buildings and resetLevUnits2 reads it.
	/// </summary>
	Hashtable levUnits2 = new Hashtable();

	/// <summary>
	/// Set at the end of Start, so init(cell) can run Start itself when it is called before Unity
	/// has.
	/// </summary>
	private bool _isFinishStart;
	/// <summary>
	/// Construction effect shown during an upgrade; it is created lazily, parented to the building,
	/// and handed back through onFinish when the upgrade finishes or the building is cleaned.
	/// </summary>
	private SEffect goBuildingStatue;
	/// <summary>
	/// Arrow borrowed from SEffectPool.arrow3DPool; it is non-null only while borrowed.
	/// </summary>
	private GameObject _canUpgradeFlag;
	/// <summary>
	/// Repair end time from DateEx.afterSec, compared with DateEx.nowMS in repair and reset to 0
	/// when repair finishes.
	/// </summary>
	private long _endRegainTime;

	/// <summary>
	/// regain runs first, then the level is clamped to 1..maxLev before the attributes are looked
	/// up (lev 0 becomes 1; lev 12 with max 10 becomes 10). Starting HP adds the alliance bonus
	/// rounded up: 995 hitpoints with a 0.1 bonus gives 995 + ceil(99.5) = 1095.
	/// </summary>
	public override void init(int type, int gid, int lev, bool isOffense)
	{

		regain();
		maxLev = DBCFBuilding.getMaxLev(gid);
		lev = lev <= 0 ? 1 : lev;
		lev = lev > maxLev ? maxLev : lev;
		this.attr = DBCFBuilding.getbyGIDAndLev(gid, lev);
		this.bulletData = DBCFBullet.getbyID(attr.Bullets);
		this._init(attr.Type, gid, lev, isOffense);
		currHP = attr.Hitpoints + Mathf.CeilToInt(attr.Hitpoints * GlVar.allianceHPAddTarget);
		size = attr.Width;
		// Outside normal mode the building starts idle and its upgrade arrow is removed.
		if (GlVar.gameMode != GameMode.normal) {
			state = State.idle;
			hideCanUpgradeFlag();
		}
	}
	
	void Start()
	{
		// Clearing first keeps entries from being duplicated when Start runs more than once.
		levUnits2.Clear();
		if (isDefenseBuilding && mbody != null) {
			splitLev(mbody);
		}
		
		_isFinishStart = true;
	}

	public void init(DBIslandGridCell cell)
	{
		isUpgrade = false;
		data = cell;
		maxLev = DBCFBuilding.getMaxLev(cell.gid);
		int tLev = cell.lev;
		tLev = tLev <= 0 ? 1 : tLev;
		tLev = tLev > maxLev ? maxLev : tLev;
		init(cell.type, cell.gid, tLev, false);

		Vector3 pos = Vector3.zero;
		// An even-width footprint is anchored at the cell's position and an odd width at the
		// cell's centre.
		if (size % 2 == 0) {
			pos = SIsland.self.gridRoot.grid.GetCellPosition(cell.gIndex);
		}else{
			pos = SIsland.self.gridRoot.grid.GetCellCenter(cell.gIndex);
		}
		// Snaps y to the terrain height at that point.
		float h = SGrid4Terrain.self.getTerrainHeight(pos);
		pos.y = h;
		SGrid4Terrain.TerrainType type = SGrid4Terrain.self.getTerranType(pos);
		transform.position = pos;
		// For any state other than 2, every footprint cell is marked not free, creating an empty
		// cell record where none exists.
		if (data.state != 2) {
			ArrayList grids = SIsland.self.gridRoot.getOwnGrids(cell.gIndex, size);
			foreach (int i in grids) {
				if (SIsland.self.data.layoutOfDock[i] == null) {
					SIsland.self.data.layoutOfDock[i] = new DBIslandGridCell();
				}
				((DBIslandGridCell)SIsland.self.data.layoutOfDock[i]).isFree = false;
			}



			// State 6 starts the repair countdown, except for traps; otherwise, in fight or
			// playback mode, the construction effect is shown if the stored end time has not
			// passed.
			if (data.state == 6) {
				if (!isTrap) {
					startRepair();
				}
			}else if (GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback) {
				upgradeInBattle();
			}

		}

		// Start may not have run yet when init comes right after instantiation; running it here
		// makes sure the level table exists before combineBody shows body parts.
		if (!_isFinishStart) {
			Start();
		}
		combineBody();
		resetFloor();

		// Obstructions refresh the terrain grid with false as the last argument, all other types
		// with true.
		if (attr.Type != (int)SBuildingType.obstruct) {
			SGrid4Terrain.self.refresh(this, transform.position, size, true);
		} else {
			SGrid4Terrain.self.refresh(this, transform.position, size, false);
		}
	}

	/// <summary>
	/// Children are expanded first so showBodyLev can toggle single parts; only in fight or
	/// playback are they combined again once the level parts are set.
	/// </summary>
	public virtual void combineBody()
	{
		if (combineChl != null) {
			combineChl.explainChildren();
		}
		showBodyLev();
		if (GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback){
			if (combineChl != null) {
				combineChl.combineChildren();
			}
		}
	}	
	
	/// <summary>
	/// Shows the first min(lev, levUnits.Length) entries and hides the rest: lev 2 with 4 entries
	/// shows 0 and 1 and hides 2 and 3, and a level above the array length shows all.
	/// </summary>
	public void resetLevUnits()
	{
		int actualNum = lev > levUnits.Length ? levUnits.Length : lev;
		int i = 0;
		for (i = 0; i < actualNum; i++) {
			NGUITools.SetActive(levUnits[i], true);
		}
		for (; i < levUnits.Length; i++) {
			NGUITools.SetActive(levUnits[i], false);
		}
	}	
	
	/// <summary>
	/// Parts keyed at or below the current level are activated and higher-keyed parts deactivated,
	/// so lower-level parts stay visible.
	/// </summary>
	public void resetLevUnits2()
	{
		ArrayList al = null;
		bool bActive = true;
		Transform child = null;
		int num = 0;
		foreach (DictionaryEntry kvp in levUnits2) {
			al = kvp.Value as ArrayList;
			if ((int)kvp.Key <= lev) {
				bActive = true;
			}else{
				bActive = false;
			}
			num = al.Count;
			for (int k=0; k<num;k++) {
				child = al[k] as Transform;
				NGUITools.SetActive(child.gameObject, bActive);
			}
		}
	}

	// find Lev***
	public void splitLev(Transform body)
	{
		// A node whose last '_' segment gives a positive number, such as "Gun_3", is stored under
		// that key and its children are not searched; any other node is recursed into.
		if (body == null) {
			return;
		}
		string bodyName = body.name;

		string[] resTxt = bodyName.Split('_');
		int level = 0;
		if (resTxt.Length >= 2) {
			level = NumEx.stringToInt(resTxt[resTxt.Length-1]);
		}
		if (level > 0) {
			object obj = levUnits2[level];
			ArrayList al = null;
			if (obj == null) {
				al = new ArrayList();
				levUnits2[level] = al;
			}else{
				al = obj as ArrayList;
			}
			al.Add(body);
		}else{
			int num = body.childCount;
			for (int i=0; i<num; i++) {
				splitLev(body.GetChild(i));
			}
		}
	}
	
	public void showName()
	{
	}
	
	public SUnit target
	{
		// the target of building
		get { return m_target; }
		// Releases the old target only while it is alive, then registers this building with the
		// new one; assigning null only releases.
		set { 
			if (m_target != null
				&& !m_target.isDead) {
				m_target.onRelaseTarget(this);
			}
			m_target = value;
			if (m_target != null) {
				m_target.onBeTarget(this);
			}
		}
	}

	public override void doOnClick ()
	{
		Utl.playSound(attr.SelectedEffect, 10f, 1);
	}

	public override void doOnDrag(Vector2 delta)
	{

	}
	
	public override void doOnPress(bool isPressed)
	{
		
	}

	public void startUpgrade()
	{
		if (lev >= maxLev) {
			return ;
		}
		// check head lev
		if (SIsland.self.headquarters.lev < NextHeadLev) {
			string msg = Utl.getLocString("NeedHeadquartersLev");
			msg = msg.Replace("@Lev@", NextHeadLev.ToString());
			NAlertTxt.add(msg, Color.red, 0f);
			return;
		}

		int d = DBUtl.diffRes(attr.BuildRscType, NextBuildCost);
		if (d < 0 && !GlVar.newGuidMode){	// res not enough
			NPanelCrystalExchange.self().init(attr.BuildRscType, d, _startUpgrade);
			NPanelManager.showTopPanel(NPanelCrystalExchange.self(), true, true);
		} else {
			_startUpgrade(null, 0);
		}
	}

	/// <summary>
	/// gem is the number of crystals spent. With gems, the whole current oil ("o") or gold stock is
	/// charged instead of the next level's cost; in guide mode nothing is charged. Local state is
	/// saved before the server request goes out.
	/// </summary>
	private void _startUpgrade(object obj, int gem)
	{
		long res = 0L;
		if (!GlVar.newGuidMode) {
			if (attr.BuildRscType == "o") {
				res = gem > 0 ? GlVar.islandInfor.oil : NextBuildCost;
			}else {
				res = gem > 0 ? GlVar.islandInfor.gold : NextBuildCost;
			}
		}

		
		GlVar.userInfor.crystal -= gem;
		DBUtl.saveUser(GlVar.userInfor);
		SIsland.self.headquarters.storageRes(attr.BuildRscType, -res);				
		NPanelMain.self().refreshRes();

		DBUtl.saveIsland(GlVar.islandInfor);
			
		doStartUpgrade();
		// net request			
		if (isWall) {
			ServiceClientBuilder.NInts ns = new ServiceClientBuilder.NInts();
			ns.intes = new System.Collections.ArrayList();
			ServiceClientBuilder.NInt n = new ServiceClientBuilder.NInt();
			n.val = (int)data.bid;
			ns.intes.Add(n);
			Net.upWall(ns, attr.BuildRscType, (int)res, gem);
			ns.intes.Clear();
			ns.intes = null;
			ns = null;
		} else {						
			Net.upgradeBuilding(data.bid, attr.BuildRscType, (int)res, gem, NextLevBuildTimeS*1000);			
		}
		PushMsgLocal.pushBuildingUpgrade(this);		
		NPanelMain.self().refreshBuildingPoc();
		NPanelMain.self().refreshPanel();
	}

	/// <summary>
	/// A worker is called only for a build time above zero. The end time is now plus the next
	/// level's seconds, in milliseconds (Ticks / 10000). Cancelling the pending cooldownUpgrade
	/// first keeps a single countdown loop running.
	/// </summary>
	public void doStartUpgrade()
	{
		if (attr.BuildTimeM > 0) {
			SIsland.self.callWorker(this);
		}
		isUpgrade = true;
		data.state = 3;
		CancelInvoke("cooldownUpgrade");
		data.endCooldownMS = Utl.now().AddSeconds(NextLevBuildTimeS).Ticks/10000;
		cooldownUpgrade();
		Utl.playSound("aif/building_construct_07", 10f, 3);
	}

	/// <summary>
	/// Shows the construction effect while the stored end time is still ahead, without starting a
	/// countdown; obstructions are skipped.
	/// </summary>
	private void upgradeInBattle()
	{
		if (data.type == (int)SBuildingType.obstruct) {
			return;
		}
		hiddenLifeBar();
		long now = Utl.nowMS();
		if (now - data.endCooldownMS > 0) {
			isUpgrade = false;
		} else {
			isUpgrade = true;
			if (goBuildingStatue == null) {
				goBuildingStatue = SEffect.play("Creating", new Vector3(0f, 1.5f, 0.0f), null, null, false);
				goBuildingStatue.transform.parent = transform;
				goBuildingStatue.transform.position = HUDtextAnchor.transform.position + Vector3.up * 0.5f;
				goBuildingStatue.transform.localScale = Vector3.one;
			}else{
				NGUITools.SetActive(goBuildingStatue.gameObject, true);
			}
		}
	}

	/// <summary>
	/// After the end time it finishes the upgrade (only in the Upgrading state) and stops
	/// rescheduling; otherwise it shows the time left and the progress and calls itself again after
	/// one second. Example: a 600 s build with 150000 ms left gives 1 - 150000/600000 = 0.75.
	/// </summary>
	public void cooldownUpgrade()
	{
		long now = Utl.nowMS();
		if (now - data.endCooldownMS > 0) {
			if (data.state == (int)BState.Upgrading) {
				finishUpgrade();
			}
			return;
		} else {
			isUpgrade = true;
			long sec = data.endCooldownMS - now;
			lifeBar.label.text = DateEx.ToTime(sec);
			float buildingRate = 0.0f;
			if (NextLevBuildTimeS == 0) {
				buildingRate = 0f;
			}else{
				buildingRate = 1.0f - sec / (NextLevBuildTimeS * 1000f);
			}

			if (transform.parent != SSelectedWalls.self.transform) {
				// in the battle select mode, we do not show the upgrade lifebar, and the lifebar will be hidden, so we hide them
				lifeBar.show(buildingRate);
				if (data.state == 3) {
					if (goBuildingStatue == null) {
						goBuildingStatue = SEffect.play("Creating", new Vector3(0f, 1.5f, 0.0f), null, null, false);
						goBuildingStatue.transform.parent = transform;
						goBuildingStatue.transform.position = HUDtextAnchor.transform.position + Vector3.up * 0.5f;
						goBuildingStatue.transform.localScale = Vector3.one;
					}else{
						NGUITools.SetActive(goBuildingStatue.gameObject, true);
					}
				}
			}
		}
		Invoke("cooldownUpgrade", 1);
	}
	
	public virtual void doFinishUpgrade()
	{}

	/// <summary>
	/// cryastal is passed on to the server finish requests.
	/// </summary>
	public void finishUpgrade(int cryastal = 0)
	{
		if (goBuildingStatue != null) {
			goBuildingStatue.transform.parent = SIsland.self.transform;
			goBuildingStatue.onFinish(null);
			goBuildingStatue = null;
		}		

		if (!isObstruct ) {
			// The finish effect and sound play only within 5 seconds of the end time, so a
			// building found already finished long after completes silently.
			if (Utl.nowMS() - data.endCooldownMS < 5000) {
				if (data.state == (int)BState.Upgrading || lev == 0) {
					if (transform.parent != SSelectedWalls.self.transform) {
						SEffect.play("FinishCreating", transform.position + Vector3.up, null, null, true);
						Utl.playSound("aif/building_finished_01", 5f, 2);
					}
				}
			}
		}

		isUpgrade = false;

		hiddenLifeBar();
		data.state = (int)BState.Idle;

		// Obstructions are removed entirely unless NPC islands are being edited; the server is
		// told only when the removal had a build time.
		if (isObstruct && !GlVar.isEditNPC) {
			removeSelf();
			NPanelMain._self.refreshBuilder();
			if (attr.BuildTimeM > 0) {
				Net.finishRmObs(data.bid, cryastal);
			}
		} else {
			int maxLev = DBCFBuilding.getMaxLev(data.gid);
			// The level rises only below max. The cell index is recomputed from the current
			// position, and the layout entry moves there from the old index.
			if (data.lev < maxLev) {
				if (NextLevBuildTimeS > 0)
					Net.finishBuild(data.bid, cryastal);

				int gird = SIsland.self.gridRoot.grid.GetCellIndex(transform.position);
				data.endCooldownMS = 0;
				data.lev++;
				lev = data.lev;
				SIsland.self.data.layoutOfDock[data.gIndex] = null;
				data.gIndex = gird;
				SIsland.self.data.layoutOfDock[gird] = data;
				attr = DBCFBuilding.getbyGIDAndLev(data.gid, data.lev);
				showName();
				DBUtl.refreshIslandInfor(data);
				doFinishUpgrade();
				showBodyLev();
				SIsland.self.refreshBuildingState();
				if (NPanelManager.topPanel.name == "PanelMain") {
					NPanelMain.self().refreshPanel();
				}
				procGuid();
				// Experience is floor(sqrt(build seconds)) of the new level's build time: a
				// 60-minute build gives sqrt(3600) = 60, which is added to the user's lev and sent
				// through addExp.
				int l = Mathf.FloorToInt(Mathf.Sqrt((float)(attr.BuildTimeM * 60)));
				GlVar.userInfor.lev += l;
				Net.addExp(l);

				if (NPanelMain._self != null && NPanelMain._self.gameObject.activeSelf) {
					NPanelMain._self.refreshRes();
				}
			}


		}
		SIsland.self.finishUpgrade(this);

	}

    /// <summary>
    /// Lowers the level by one and refreshes the attributes and body, without finishUpgrade's
    /// server call or grid move; it expects candownlevel to hold, since it does not check the level
    /// itself.
    /// </summary>
    public void finishdownlevel()
    {
        data.lev--;
        lev = data.lev;
        SIsland.self.data.layoutOfDock[data.gIndex] = data;
        attr = DBCFBuilding.getbyGIDAndLev(data.gid, data.lev);
        showName();
        DBUtl.refreshIslandInfor(data);
        doFinishUpgrade();
        showBodyLev();
        SIsland.self.refreshBuildingState();

    }
    /// <summary>
    /// The mirror of finishdownlevel, with no max-level check of its own.
    /// </summary>
    public void finishuplevel()
    {
        data.lev++;
        lev = data.lev;
        SIsland.self.data.layoutOfDock[data.gIndex] = data;
        attr = DBCFBuilding.getbyGIDAndLev(data.gid, data.lev);     
        showName();
        DBUtl.refreshIslandInfor(data);
        doFinishUpgrade();
        showBodyLev();
        SIsland.self.refreshBuildingState();
    }


	/// <summary>
	/// Defense buildings use the name-derived table and all others the levUnits array.
	/// </summary>
	public void showBodyLev()
	{
		if (isDefenseBuilding) {
			resetLevUnits2();
		}else{
			resetLevUnits();
		}

	}
	
	/// <summary>
	/// Shows any guide dialogue found for type 1 at the new level.
	/// </summary>
	private void procGuid()
	{
		ArrayList al = new ArrayList();
		al = DBCFTalking.getbyTypeAndGid(1, data.lev, 0, 0);
		if (al != null && al.Count > 0) {
			NPanelRoleTalking.show(al, null, TalkingDir.left);
		}
	}

	public override void doAttack()
	{
		
	}

	public override void doSearchTarget()
	{
		
	}
	
	public override void onBeTarget(SUnit unit)
	{
		
	}
	
	/// <summary>
	/// isDead guards against a second call; the target is cleared before IamDead, and the battle is
	/// notified last.
	/// </summary>
	public override void onDead()
	{
		if (isDead) {
			return;
		}
		
		isDead = true;
		hiddenLifeBar();
		state = State.idle;
		if (target != null) {
			target.onRelaseTarget(this);
		}
		target = null;
		
		IamDead();
		
		FBattle.self.someOneDead(this);
	}

	/// <summary>
	/// Walls are only deactivated, with no explosion, sound, shake or ruins. For other buildings,
	/// CancelInvoke stops the countdown loops, and ruins appear only for non-traps on ground
	/// terrain.
	/// </summary>
	public virtual void IamDead()
	{
		if (isWall) {
			NGUITools.SetActive(gameObject, false);
			return;
		}
		SEffect.play("BombBuilding", transform.position, null, null, true);
		NGUITools.SetActive(gameObject, false);
		Utl.playSound("aif/building_destroyed_01", 0.5f, 3);

		if (!isWall) {
			SScreenShakes.play(null);
		}

		CancelInvoke();
		if (!isTrap) {
			// traps should not have terran effect. 
			SGrid4Terrain.TerrainType type = SGrid4Terrain.self.getTerranType(transform.position);
			if (type == SGrid4Terrain.TerrainType.ground) {
				SEffect.play("BuildingRuins", transform.position, null, null, true);
			}
		}
	}
	
	public override void onHurt(int hurt)
	{
		// Ignored once dead or before attributes are set. Example: max 1150, currHP 1150 and hurt
		// 300 leave 850, so the bar shows 850/1150 ≈ 0.74.
		if (isDead
		    || attr == null) {
			return;
		}
		Jump(new Vector3(1.1f, 1.1f, 1.1f), 0.7f);
		currHP -= hurt;
		// HP is capped at the alliance-raised maximum init gives, so a negative hurt heals up to it.
		int maxHP = attr.Hitpoints + Mathf.CeilToInt(attr.Hitpoints * GlVar.allianceHPAddTarget);
		currHP = currHP > maxHP ? maxHP : currHP;
		float change = (float)currHP / (float)maxHP;
		
		
		lifeBar.show(change);

		if (currHP <= 0) {
			onDead();
		}
	}
	
	public override void onLoseFocus()
	{
		resetFloor();
		if (_mStayText != null) {
			mStayText.hide();
			_mStayText = null;
		}
	}
	
	public override string nameKey 
	{
		get {
			return attr.NameKey;
		}
		set {
			base.nameKey = value;
		}
	}
	
	/// <summary>
	/// Always derived from attr.Width; the setter only forwards to the base.
	/// </summary>
	public override int size
	{
		get {
			return attr.Width;
		}
		set {
			base.size = value;
		}
	}
	
	/// <summary>
	/// For obstructions this is the current attributes' build time; for others, the next level's.
	/// Either way minutes become seconds (30 gives 1800).
	/// </summary>
	public override int NextLevBuildTimeS
	{
		get { 
			int sec = 0;
			if (!isObstruct) {
				DBBuilding bd = DBCFBuilding.getbyGIDAndLev(data.gid, data.lev + 1);
				sec = bd.BuildTimeM * 60;
			}else{
				sec = attr.BuildTimeM * 60;
			}
			return sec;
		}
		set { 
			base.NextLevBuildTimeS = value;
		}
	}
	/// <summary>
	/// Reads the level above data.lev, as NextHeadLev does.
	/// </summary>
	public int NextBuildCost
	{
		get {
			DBBuilding bd = DBCFBuilding.getbyGIDAndLev(data.gid, data.lev + 1);			
			return bd.BuildCost;
		}
	}
	
	public int NextHeadLev
	{
		get {
			DBBuilding bd = DBCFBuilding.getbyGIDAndLev(data.gid, data.lev + 1);
			return bd.HeadquartersLevel;
		}
	}
	
	public override int maxLev
	{
		get { 
			return base.maxLev;
		}
		set {
			base.maxLev = value;
		}
	}
	
	/// <summary>
	/// Stored in hundredths, as is the minimum range: an AttackRange of 950 gives 9.5 units.
	/// </summary>
	public float attackRangeMax 
	{
		get {
			return attr.AttackRange/100f;
		}
	}	
	
	public float attackRangeMin
	{
		get {
			return attr.MinAttackRange/100f;
		}
	}	
	

	/// <summary>
	/// Distance is measured on the x-z plane only, and the target must lie in the ring between the
	/// min and max range, both ends inclusive.
	/// </summary>
	public bool inAttackRange(SUnit iTarget)
	{
		if (iTarget == null) {
			return false;
		}
		Vector2 src = new Vector2(transform.position.x, transform.position.z);
		Vector2 tar = new Vector2(iTarget.transform.position.x, iTarget.transform.position.z);
		float dist = Vector2.Distance(src, tar);
		return dist <= attackRangeMax && dist >= attackRangeMin;
	}

	public override void clean()
	{
		base.clean();

		// The construction effect is handed back, and then the arrow goes back to the pool.
		if (goBuildingStatue != null) {
			goBuildingStatue.transform.parent = SIsland.self.transform;
			goBuildingStatue.onFinish(null);
			goBuildingStatue = null;
		}
		hideCanUpgradeFlag();
	}
	
	public override void pause()
	{
		base.pause();
	}

	public override void regain(bool doSearch = false)
	{
		base.regain(doSearch);
	}

	public virtual void canUpgradeState()
	{
		//show red bell when upgradable.
		if (checkCanUpgrade()) {
			showCanUpgradeFlag();
		}else {
			hideCanUpgradeFlag();
		}
	}

	public bool checkCanUpgrade()
	{
		bool isCan = true;
		// An upgrade needs an idle building or one with output to collect, a free builder, a level below max,
		// enough resources and a high enough headquarters.
		if (isUpgrade
		    ||(data.state != (int)BState.Idle && data.state != (int)BState.Collect)) {
			isCan = false;
		}else {
			// No free builder, or a headquarters below the next level's requirement, returns false
			// at once; the headquarters check is skipped when there is no headquarters.
			if (DBUtl.getFreeBuilders() <= 0) {
				return false;
			}
			
			int maxLev = DBCFBuilding.getMaxLev(data.gid);
			DBBuilding bfc = DBCFBuilding.getbyGIDAndLev(data.gid, data.lev + 1);
			if (data.lev >= maxLev) {
				isCan = false;
			}else if (DBUtl.diffRes(attr.BuildRscType, NextBuildCost) < 0) {
				isCan = false;
			}else if (SIsland.self.headquarters != null
					  && bfc.HeadquartersLevel > SIsland.self.headquarters.data.lev) {
				return false;
			}
		}
		return isCan;
	}

	/// <summary>
	/// One arrow is borrowed and then reused; outside normal mode an existing arrow is only
	/// deactivated, not returned.
	/// </summary>
	public void showCanUpgradeFlag()
	{
		if (GlVar.gameMode == GameMode.normal) {
			if (_canUpgradeFlag == null
			    && canUpgradeFlagRoot != null) {
				_canUpgradeFlag =  SEffectPool.arrow3DPool.borrowObject() as GameObject;
				_canUpgradeFlag.transform.parent = canUpgradeFlagRoot;
				_canUpgradeFlag.transform.localPosition = Vector3.zero;
			}
			
			if (_canUpgradeFlag != null) {
				NGUITools.SetActive(_canUpgradeFlag, true);
			}
		}else {
			if (_canUpgradeFlag != null) {
				NGUITools.SetActive(_canUpgradeFlag, false);
			}
		}

	}
	
	/// <summary>
	/// Returns the arrow to the pool and drops the reference, so the next show borrows a fresh one.
	/// </summary>
	public void hideCanUpgradeFlag()
	{
		if (_canUpgradeFlag != null) {
			SEffectPool.arrow3DPool.returnObject(_canUpgradeFlag);
			NGUITools.SetActive(_canUpgradeFlag, false);
		}
		_canUpgradeFlag = null;
	}

	/// <summary>
	/// Unlike checkCanUpgrade, this requires state 1 and checks neither resources nor builders.
	/// </summary>
	public virtual bool canUpgrade()
	{
		if (data.lev < maxLev
		    && data.state == 1
		    && NextHeadLev <= SIsland.self.headquarters.lev) {
			return true;
		}
		return false;
	}

	public virtual bool candownlevel()
	{
		if (data.lev > 1
		    && data.state == 1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Clears the selection first, then frees the grid, returns the object to BuildingPool and
	/// saves the island.
	/// </summary>
	public void removeSelf()
	{
		if (GlVar.selectedBuilding == this) {
			GlVar.setSelectedBuilding(null);
		}
		doRemove();
		SGrid4Terrain.self.refreshAll();
		clean();
		BuildingPool.returnObj(this);
		SIsland.self.removeBuilding(this);
		NGUITools.SetActive(gameObject, false);
		
		NPanelMain.self().refreshBuildingPoc();
		DBUtl.saveIsland(SIsland.self.data);
	}

	/// <summary>
	/// With no regen time the building is repaired at once.
	/// </summary>
	public void startRepair()
	{
		if (attr.RegenTime > 0) {
			_endRegainTime = DateEx.afterSec(attr.RegenTime);
			repair();
		} else {
			finishRepair();
		}
	}

	private void repair()
	{
		long now = DateEx.nowMS();
		long diff = _endRegainTime - now;
		if (diff <= 0) {
			finishRepair();
		} else {
			lifeBar.label.text = DateEx.ToTime(diff);
			// Example: RegenTime 60 with 15000 ms left gives 1 - 15000/60000 = 0.75.
			float buildingRate = (float)1 - (float)diff/((float)attr.RegenTime * 1000);
			lifeBar.show(buildingRate);
			Invoke("repair", 1f);
		}
	}
	
	private void finishRepair()
	{
		data.state = (int)BState.Idle;
		_endRegainTime = 0;
		// A stored upgrade end time above zero restarts the upgrade countdown instead of hiding
		// the bar.
		if (data.endCooldownMS > 0) {
			cooldownUpgrade();
		} else {
			hiddenLifeBar();
		}
		onFinishRepair();
	}
	
	/// <summary>
	/// Hooks for subclasses; both are empty here.
	/// </summary>
	public virtual void onFinishRepair()
	{}
	
	public virtual void refreshEffect()
	{}
}
