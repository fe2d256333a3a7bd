/*
 * Shows a loading screen while an island loads, then hands control to the panel for the current
 * game mode. init stores the user, island, battle type and NPC id. refreshPanel schedules
 * loadIsland after two seconds unless set4search was called. In that case searchTarget runs
 * instead: it pays the gold attack cost and asks the server for a target, or when offline it
 * fights a copy of the player's own island. The server reply comes back through procNetwork.
 * OnClickGohome sets isNowGohome, which blocks pending loads, and reloads the home island.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class NPanelWaiting : NAbsPanel {
	static Dictionary<string, int> he;
	public Transform Rudder;
	public GameObject goHome;

	//数据
	public DBIsland data;
	public DBUser user;
	FBattle.Type type;
	int npcid;
	bool isHitback;
	bool isSearchTarget = false;
	bool isNowGohome = false;

	DelegateWithNoneParam finishLoad=null;

	public static NPanelWaiting self() {
		return NPanelManager.getPanel("PanelWaiting") as NPanelWaiting;
	}

	public void init(DBUser user, DBIsland data, FBattle.Type type, int npcid, bool isHitback = false) {
		this.type = type;
		this.data = data;
		this.user = user;
		this.npcid = npcid;
		this.isHitback = isHitback;
		this.isSearchTarget = false;
	}

	public void init(DBUser user, DBIsland data, DelegateWithNoneParam finishLoad) {
		this.finishLoad = finishLoad;
		this.init(user, data, FBattle.Type.pve, 0, false);
	}

	/// <summary>
	/// Call after init, because init clears isSearchTarget; the flag makes refreshPanel skip its
	/// timed loadIsland and show the home button.
	/// </summary>
	public void set4search() {
		this.isSearchTarget = true;
		Invoke("searchTarget", 2.0f);
	}

	public override void refreshPanel() {
		NHotWheel.showImm();
		GlVar.setSelectedBuilding(null);
		isNowGohome=false;
		if (!isSearchTarget) {
			Invoke("loadIsland", 2.0f);
		}

		if (GlVar.gameMode == GameMode.normal && !isSearchTarget) {
			NGUITools.SetActive(goHome,false);
		} else {
			NGUITools.SetActive(goHome,true);
		}

		Utl.playSound("aif/cloud_appear_01");
	}

	/// <summary>
	/// obj is the attack cost. When gem is positive, the crystals are spent and the amount deducted
	/// becomes the island's whole current gold. The gold is taken and saved locally before the
	/// server request.
	/// </summary>
	private void doFindPlayer(object obj, int gem) {
		NHotWheel.showImm();
		int needG = (int)obj;
		if (gem > 0) {
			GlVar.userInfor.crystal -= gem;
			DBUtl.saveUser(GlVar.userInfor);

			needG = (int)GlVar.islandInfor.gold;
		}

		SIsland.self.headquarters.storageRes("g", -1 * needG);
		DBUtl.saveIsland(SIsland.self.data);

		Net.findBeAttactPlayer("g", needG, gem);

		NPanelMain._self.refreshRes();
	}

	void searchTarget() {
		GlVar.setSelectedBuilding(null);
		if (Cfg.self.isNetwork) {
			int level=SIsland.self.headquarters.data.lev;
			int levMax=DBCFBuilding.getMaxLev(SIsland.self.headquarters.data.gid);
			// Clamps the headquarters level to the configured maximum before the cost lookup.
			level=level>levMax ? levMax : level;

			DBHeadquartersLevs lev=DBCFHeadquartersLevs.getbyGIDAndLev(level,level);
			// diffRes is negative when gold falls short. The exchange panel is then given that
			// shortfall, doFindPlayer, and OnClickGohome as its other callback.
			int lack = DBUtl.diffRes("g", lev.AttackCost);
			if (lack < 0) {
				NHotWheel.hide();
				NPanelCrystalExchange.self().init("g", lack, doFindPlayer, lev.AttackCost, OnClickGohome);
				NPanelManager.showTopPanel(NPanelCrystalExchange.self());
			} else {
				doFindPlayer(lev.AttackCost, 0);
			}
		} else {
			SIsland.self.clean();
			GlVar.gameMode = GameMode.fight;
			// Round-trips the player's own records through ToMap and parse to build separate
			// target copies.
			GlVar.targetUser = DBUser.parse(GlVar.userInfor.ToMap());
			GlVar.targetIslandInfor = DBIsland.parse(GlVar.islandInfor.ToMap());
			NPanelWaiting.self().init(GlVar.targetUser, GlVar.targetIslandInfor, FBattle.Type.pvp, 0, false);
			loadIsland();
		}
	}

	void loadIsland() {
		// A pending Invoke can still fire after going home; this keeps it from replacing the home
		// island.
		if (isNowGohome) {
			return;	
		}
		SIsland.self.clean();

		SIsland.self.init(data, OnInitIsland, type);
	}


	public override void procNetwork(OnNetWorkData data) {
		if (data.succ == 0) {
			switch (data.interfaceName) {
			case "onFindBeAttactPlayer":
				if (!isNowGohome) {
					SIsland.self.clean();
					GlVar.gameMode=GameMode.fight;
					NPanelWaiting.self().init(GlVar.targetUser, GlVar.targetIslandInfor, FBattle.Type.pvp, 0, false);
					loadIsland();
				}
				NHotWheel.hide();
				break;
			}
		} else {
			NHotWheel.hide();
		}
	}

	void OnInitIsland() {
		if (GlVar.gameMode == GameMode.playback) {
			// Called twice to take two panels off the top before the next panel is shown.
			NPanelManager.hideTopPanelImmed();
			NPanelManager.hideTopPanelImmed();
			NPanelManager.showTopPanel(NPanelFightReplay.self());
		} else if (GlVar.gameMode == GameMode.fight) {
			NPanelManager.hideTopPanelImmed();
			NPanelManager.hideTopPanelImmed();
			NPanelFightBattle.self().init(user, data, type, npcid, isHitback);
			NPanelManager.showTopPanel(NPanelFightBattle.self());
		} else if (GlVar.gameMode == GameMode.normal) {
			NPanelManager.hideTopPanelImmed();
			if (finishLoad != null) {
				finishLoad();
			}
		} else if (GlVar.gameMode == GameMode.visit) {
			NPanelManager.hideTopPanelImmed();
			NPanelManager.hideTopPanelImmed();
			
			NPanelManager.showTopPanel(NPanelMainVisit.self());
		}

		NHotWheel.hide();
	}
	
	public override void hidePanel() {
		hideWithEffect();
	}

	void OnClickGohome() {
		if (isNowGohome) {
			return;
		}

		isNowGohome=true;

		// OnInitIsland's normal-mode branch calls this once the home island has loaded.
		finishLoad=finishLoadIsland;
		SIsland.self.clean();
		GlVar.gameMode=GameMode.normal;
		SIsland.self.isDoingInit=false;
		SIsland.self.init(GlVar.islandInfor, OnInitIsland, FBattle.Type.none);
	}


	void finishLoadIsland() {
		NPanelManager.showTopPanel(NPanelMain.self());
		NHotWheel.hide();
	}

	public override bool hideSelfOnKeyBack() {
		return false;
	}

	public override void showPanel() {
		base.showPanel();
	}
}
