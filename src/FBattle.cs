/*
 * Runs one battle scene as a singleton controller: it places the attacker's ships and spells,
 * tracks deaths and looted resources, computes the star result, and reports progress and the
 * outcome to the server. begain resets per-battle state and must run after defense.buildings is
 * filled, because it sums their levels there. The first accepted deploy click then starts the
 * network attack and a repeating sendAttackInfo timer every two seconds. someOneDead and robRes
 * update the result as the fight runs, and notifyBattleEnd sends the final report. end stops the
 * timers and returns pooled units through clean. playBack replays recorded deploys from
 * attackInfors on their recorded time offsets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ServiceClientBuilder;

/// <summary>
/// FBattle class is a controller class for battling
/// This is also used for defensing.
/// </summary>
public class FBattle : MonoBehaviour {
    /// <summary>
    /// Set by the constructor, so it refers to the most recently constructed instance; other code
    /// uses FBattle.self.offense in deployCharacter.
    /// </summary>
    public static FBattle self;
	public bool isPause;
	public float playSpeed=1;
	
	public Type type=Type.pvp;
	public int tm;
	public int rate;
	
	public FOffense offense = new FOffense();
	public FDefense defense = new FDefense();
	/// <summary>
	/// Holds battle data keyed per unit; clean clears it together with the unit lists.
	/// </summary>
	public Hashtable attackersCount=new Hashtable();
	/// <summary>
	/// Maps a gid to a SubUnitSimple that counts how many of that unit were deployed; setUsedUnits
	/// fills it.
	/// </summary>
	public Hashtable usedUnits=new Hashtable();
	private bool isEndBattle;
	private long begainTime;
	public DBBattle data;
	public DBBattleResult result;
	
	//Statisic INFORMATIONS
	public int buildingsLevCount;
	/// <summary>
	/// Sum of the levels of destroyed buildings; set back to zero in begain and compared with
	/// buildingsLevCount to get the damage ratio for stars.
	/// </summary>
	public int deadBuildingsLev;
	public bool mainBaseDetroied;  //if main base is destroied
	public float robRatio = 1;    //%   the percent of robbed resource
	
	public int npcID;
	public long targetGold;
	public long targetOil;
	
	//attack infomations
	public ArrayList	attackInfors;
	public Hashtable	offHeros4Replay=new Hashtable();
	
	public FBattle() {
		self = this;
	}
	
	public bool isFinish(){
		if( tm <=0 ) return true;
		
		if(offense == null || defense == null) return false;
		if(offense.isLived()) return false;
		if(defense.isLived()) return false;

		return true;
		
	}
	
	/// <summary>
	/// Replay length in milliseconds; playBack schedules endPlayBack after longOfBattle / 1000
	/// seconds, so it must be set before playBack.
	/// </summary>
	public long longOfBattle;
	/// <summary>
	/// Resets all per-battle flags and result objects, sums the levels of every building and
	/// defense building into buildingsLevCount, and reads the warehouse limits that robRes clamps
	/// against. In playback the deploy area is drawn hidden, and in other modes it is shown.
	/// </summary>
	public void begain(int shipCount,Type type,int npcID,long targetGold,long targetOil,bool isHitBack=false) {
		this.isHitBack=isHitBack;
		
		isNofityEnd = false;
		
		isPause = false;

		SEffectPool.initPool();
		
		this.type=type;
		isFirstDeployShip = true;
		isEndBattle = false;

		data = new DBBattle();
		result = new DBBattleResult();
		deadBuildingsLev = 0;
		mainBaseDetroied = false;
		
		SUnit unit=null;
		buildingsLevCount = 0;
		// Every entry in defense.buildings is cast to SUnit, so the list must hold only SUnit
		// objects.
		for( int i = 0; i < defense.buildings.Count; i++) {
			unit = defense.buildings[i] as SUnit;
			if((unit.isBuilding || unit.isDefenseBuilding)) {
				buildingsLevCount += unit.lev;
			}
		}
		
		this.targetGold = targetGold;
		this.targetOil=targetOil;
		this.npcID=npcID;
		
		usedUnits.Clear();
		
		// Fills maxStoredGold and maxStoredOil from the island data; robRes and the pvp endAttack
		// call both depend on them.
		DBUtl.maxStoreRes(GlVar.islandInfor, out maxStoredGold, out maxStoredOil);
		
		// Background clicks now go to the object overload of OnClickBackground, which unpacks a
		// RaycastHit.
		SBackGround.self.onClickCallback = new DelegateWithParam(OnClickBackground);
		offense.ships = shipCount;
		begainTime = Utl.nowMS();
		if(GlVar.gameMode==GameMode.playback) {
			SGrid4Terrain.self.showDeploy(Color.red, false);
		}else {
			SGrid4Terrain.self.showDeploy (Color.red, true);
		}
	}

	private bool isHitBack;
	private int maxStoredGold;
	private int maxStoredOil;
	private bool isNofityEnd=false;
	
	/// <summary>
	/// Deploys at the clicked building's position, as if the sea under it had been clicked.
	/// </summary>
	public void OnClickBuilding(SUnit b) {
		if(b == null) {
			return;
		}
		OnClickBackground(b.transform.position);
	}
	//OnClickCallback for SBackground
	public void OnClickBackground(object obj) {
		if(obj == null)
			return;
		RaycastHit hit = (RaycastHit)obj;
		OnClickBackground(hit.point);
	}
	
	/// <summary>
	/// Handles one deploy click: it needs fight mode and a selected arsenal cell with a count above
	/// zero. Outside fight mode it detaches itself from the background so later clicks are ignored.
	/// </summary>
	public void OnClickBackground(Vector3 pos) {
		if(GlVar.gameMode != GameMode.fight) {
			SBackGround.self.onClickCallback = null;
			return;
		}
		NCellArsenal cell = NPanelFightBattle.self().selectedCellWarShip;
		if(cell == null || cell.data.num <= 0) return;
		
		// Type 8 cells (the type setUsedUnits also gives to magic) skip the sea-only placement
		// check, so spells can land anywhere.
		if(cell.data.type==8 || allowDeploy(pos)) {
			// These steps run once per battle, on the first accepted deploy: hide the deploy grid,
			// start the music, take the next mail id as the battle id, and open the battle on the
			// server.
			if(isFirstDeployShip) {
				SGrid4Terrain.self.showDeploy(Color.red, false);
				if(type == FBattle.Type.pvp) {
					Utl.playBackSound("sound/BattleSound1");
				} else if(type == FBattle.Type.pve) {
					Utl.playBackSound("sound/npc");
				}
				
				// The incremented maxAttMailId becomes data.fid, and notifyBattleEnd later sends
				// the same value to endAttack.
				GlVar.userInfor.maxAttMailId++;
				data.fid = GlVar.userInfor.maxAttMailId;
				data.beginTime = Utl.nowMS();
				if(type == FBattle.Type.pvp) {
					//startAttack and deployShip
					ServiceClientBuilder.NHeros heros = new ServiceClientBuilder.NHeros();
					heros.lists = new ArrayList();
					ServiceClientBuilder.NHero nhero = null;
					SUnit unit = null;
					int index;
					// For pvp, each defending ship whose gid is one of the listed values is sent
					// along with its grid cell index as fightPos.
					for(int i = 0; i < defense.ships.Count; i++) {
						unit = (SUnit)defense.ships[i];
						switch(unit.gid) {
							case 1020:
							case 1021:
							case 1022:
							case 1023:
							case 1024:
							case 1025:
								index = SIsland.self.gridRoot.grid.GetCellIndex(unit.transform.position);
								nhero = new ServiceClientBuilder.NHero();
								nhero.hgid = unit.gid;
								nhero.fightPos = index;
								heros.lists.Add(nhero);
								break;
						}
					}
					
					Net.beginAttact(heros, isHitBack);
				} else if(type == FBattle.Type.pve) {
                    Net.pveFightSpoils(npcID);
                }
				// Starts the report loop one second after the first deploy; sendAttackInfo then
				// schedules itself again every two seconds.
				Invoke("sendAttackInfo", 1);
			}
			isFirstDeployShip = false;
			offense.ships--;
			pos.y = 0;
			
			// Adds a small random offset of roughly up to 0.2 units on X and Z, so units deployed
			// by repeated clicks on one spot do not stack exactly.
			float offX = NumEx.NextInt(-100, 100) / 500f;
			float offZ = NumEx.NextInt(-100, 100) / 500f;
			pos+=new Vector3(offX,0,offZ);
			
			cell.data.num--;
			cell.updateCutNum();
			NPanelFightBattle.self().beginAttack();
			
			// Ship cells take one unit from the island's ship stock, from the first entry with the
			// same gid and a count above zero, and remove that entry when it reaches zero. Its bid
			// goes with the deployed ship and is recorded; if no entry matches, bid stays 0.
			if(cell.data.type == 1000 || cell.data.type == 1002) {
				int len = GlVar.islandInfor.ships.Count;
				DBIslandUnit unit=null;
				int bid=0;
				for(int k = 0; k < len; k++) {
					unit = GlVar.islandInfor.ships[k] as DBIslandUnit;
					if(unit.num > 0 && unit.gid == cell.data.gid) {
						unit.num--;
						bid=unit.bid;
						if(unit.num <= 0) {
							GlVar.islandInfor.ships.RemoveAt(k);
						} else {
							GlVar.islandInfor.ships[k] = unit;
						}
						break;
					}
				}
				SShip sship = null;
				SEffect.play("EffectDeploy", pos, null, null, true);
				sship = FPublic.deployCharacter(cell.data.gid, cell.data.lev, bid, pos, true);
				// The recorded deploy uses kind 1 for ships; doPlayBackDeploy reads kind 1 as a
				// ship and kind 3 as a spell when replaying.
				data.deployArmy(cell.data.gid, cell.data.lev, 1, bid, pos);
				if(offense != null) {
					offense.runShips.Add(sship);
				}
               Utl.playSound("aif/water_craft_place_01",1,3);
			   setUsedUnits(sship);
               FPublic.someOneJoin(sship);
            } else if(cell.data.type == 8) {
				SMagic magic=WarUnitPool.borrowMagic();
				magic.init(cell.data.gid, cell.data.lev, pos);
				magic.playMagic();
				offense.usedSpells.Add(magic);
				setUsedUnits(magic);
				data.deployArmy(cell.data.gid, cell.data.lev, 3, 0, pos);
			}
		} else {
			SGrid4Terrain.self.showDeploy(Color.red, false);
			NAlertTxt.add(Utl.getLocString("CannotDeploy"), Color.red);
		}
	}
	
	/// <summary>
	/// Keeps one entry per gid and counts deploys in text1 as a decimal string; for example "2"
	/// becomes "3" on the next deploy. The level stored is that of the latest deploy.
	/// </summary>
	private void setUsedUnits(SUnit u){
		SubUnitSimple sp=null;
		object o=usedUnits[u.gid];
		if(o!=null) {
			sp=(SubUnitSimple)o;
		}else{
			sp=new SubUnitSimple();
		}
		sp.gid = u.gid;
		sp.lev = u.lev;
		if(u.isShip || u.isHero){
			sp.icon = DBUtl.getShipIcon(u.gid);
			sp.type = 1000;
		}else if(u.isMagic){
			sp.icon=DBUtl.getSkillIcon(u.gid);
			sp.type=8;
		}
		
		sp.text1=(NumEx.stringToInt(sp.text1)+1).ToString();
		usedUnits[u.gid]=sp;
	}
	
	private bool allowDeploy(Vector3 pos) {
		bool ret = false;
		
		ret=SGrid4Terrain.self.canDeployOnlySea (pos);
		return ret;
	}
	private bool isFirstDeployShip = true;

	/// <summary>
	/// Drains the queued attack events and, if there are any, also drains the dead-offense and
	/// dead-defense queues and sends them: pve sends only the attack events, and pvp sends all
	/// three with the battle id. It schedules itself again after two seconds, except for the guid
	/// type, which returns at once and ends the loop.
	/// </summary>
	private void sendAttackInfo() {
		if(type == Type.guid) {
			return;
		}
		// Other threads may add to this queue, so it is emptied while holding its lock.
		lock(data.attackInfors) {
			if(data.attackInfors.Count > 0) {
				ServiceClientBuilder.NAttackInfos ais = new ServiceClientBuilder.NAttackInfos();
				ais.infos = new ArrayList();
				while(data.attackInfors.Count > 0) {
					ais.infos.Add(data.attackInfors.Dequeue());
				}
				
				ServiceClientBuilder.NAttackInfos nOffenses = new ServiceClientBuilder.NAttackInfos();
				nOffenses.infos = new ArrayList();
				while(data.deadOffenseInfors.Count > 0) {
					nOffenses.infos.Add(data.deadOffenseInfors.Dequeue());
				}
				
				ServiceClientBuilder.NAttackInfos nDefenses = new ServiceClientBuilder.NAttackInfos();
				nDefenses.infos = new ArrayList();
				while(data.deadDefenseInfors.Count > 0) {
					nDefenses.infos.Add(data.deadDefenseInfors.Dequeue());
				}
				
				if(type == FBattle.Type.pve) {
					Net.pveAttackInfo(npcID, ais);
                } else if(type == FBattle.Type.pvp) {
					Net.attackInfor(data.fid, ais, nOffenses, nDefenses);
				}

                ais.infos.Clear();
                ais.infos = null;
                ais = null;
                nOffenses.infos.Clear();
                nOffenses.infos = null;
                nOffenses = null;
                nDefenses.infos.Clear();
                nDefenses.infos = null;
                nDefenses = null;
            }
		}
		Invoke("sendAttackInfo", 2);
	}
	
	/// <summary>
	/// Removes a dead unit from its side's list, records ship deaths for the report, updates stars
	/// for buildings, and returns the unit to its pool. Then it checks whether the battle has ended
	/// and, if so, schedules notifyBattleEnd two seconds later.
	/// </summary>
	public void someOneDead(SUnit unit) {
		if(offense == null || defense == null) {
			return;
		}
		
		if(unit.isOffense) {
			offense.runShips.Remove(unit);
			if(type != Type.guid) {
				// Offense units are cast to SShip here, so every offense unit passed in must be a
				// ship.
				data.deadArmy(unit.gid, unit.lev, 1, ((SShip)unit).data.bid, true);
			}
		} else if(unit.isDefense) {
			if(unit.isShip) {
				defense.ships.Remove(unit);
				if(type != Type.guid) {
					data.deadArmy(unit.gid, unit.lev, 1, ((SShip)unit).data.bid, false);
				}
			} else if(unit.isBuilding) {
				defense.buildings.Remove(unit);
				calculationResult(unit);
				result.addBlastBuildings((SBuilding)unit);
			} else if(unit.isTrap) {
				defense.traps.Remove(unit);
				result.addBlastBuildings((SBuilding)unit);
			} else if(unit.isWall) {
				defense.buildings.Remove(unit);
			}
			if(unit.isWall|| unit.isDefenseBuilding || unit.isBuilding ) { // update the grid of the path finding
				// Rebuilds the A* path graph in a 4x4x4 box around the destroyed structure, so
				// units can path through the freed cells.
				AstarPath.active.UpdateGraphs(new Bounds(unit.transform.position, new Vector3(4, 4, 4)));
			}
		}
		
		FPublic.someOneDead(unit);
		returnUnit(unit);
		
		if(type == Type.arena){
			NPanelFightArena.self().someDead(unit.isOffense);
		}
		if(GlVar.gameMode == GameMode.fight) {
			// In fight mode the battle ends when every defender is gone, or when every attacker is
			// gone and none are still waiting in watingSailor. In arena mode only the defense
			// ships count.
			if((!defense.isLived()) || ((!offense.isLived()) && offense.watingSailor.Count <= 0)) {
				Invoke("notifyBattleEnd", 2);
				return;
			}
		} else if(GlVar.gameMode == GameMode.arena) {
			if(!defense.isShipsLived() || !offense.isLived()) {
				Invoke("notifyBattleEnd", 2);
				return;
			}
		}
	}
	
	/// <summary>
	/// Stars are 1 for a destroyed headquarters plus the damage ratio times two, truncated. For
	/// example, with buildingsLevCount 40 and 20 destroyed levels the ratio is 0.5, which gives 1
	/// star, or 2 if the headquarters fell; destroying everything including the headquarters gives
	/// 3.
	/// </summary>
	private void calculationResult(SUnit unit) {
		if(type == Type.guid) {
			return;
		}

		float hurtRatio = 0;
		
		if(unit is SBuildingHeadquarters) {
			mainBaseDetroied=true;
		}
		
		deadBuildingsLev += unit.lev;
		hurtRatio = (float)deadBuildingsLev / (float)buildingsLevCount;
		result.stars =(mainBaseDetroied?1:0)+ (int)(hurtRatio * 2);
		if(GlVar.gameMode == GameMode.fight) {
			NPanelFightBattle.self().refershPersent(hurtRatio, result.stars);
		} else if(GlVar.gameMode == GameMode.playback) {
			NPanelFightReplay.self().refershPersent(hurtRatio, result.stars);
		}
	}
	
	/// <summary>
	/// Adds looted resources to the result, clamped first to the target's stock and then to the
	/// room left in the player's warehouse. Example: max 1000, island gold 700, result 100, loot
	/// 500, target 400; 800 &lt; 1000 so the gold rises to 600, is clamped to 400, and 400 + 700
	/// &gt; 1000 makes it 300. totalRobGold and totalRobOil count all loot without any clamp.
	/// </summary>
	public void robRes(string resType, long res) {
		if(GlVar.gameMode == GameMode.playback) {
			return;
		}
        bool canRob = true;
        if (DBUtl.isGold(resType))
        {
			result.totalRobGold+=res;
			// Once the warehouse is already full, no more loot is added and canRob is false, which
			// tells the panel not to show the loot as gained.
			if (result.gold + GlVar.islandInfor.gold >= maxStoredGold)
            {
                if (!GlVar.newGuidMode)
                {
                    NAlertTxt.add(Utl.getLocString("WarehouseIsFull"), Color.red, 1f);
                }
                canRob = false;
			}else{
				result.gold += res;

				result.gold=result.gold>targetGold?targetGold:result.gold;
				result.gold=(result.gold+GlVar.islandInfor.gold)>maxStoredGold?(maxStoredGold-GlVar.islandInfor.gold):result.gold;
			}
		} else {
			result.totalRobOil+=res;
            if (result.oil + GlVar.islandInfor.oil >= maxStoredOil)
            {
                if (!GlVar.newGuidMode)
                {
                    NAlertTxt.add(Utl.getLocString("WarehouseIsFull"), Color.red, 1f);
                }
                canRob = false;
			}else{
				result.oil += res;
				
				result.oil=result.oil>targetOil?targetOil:result.oil;
				result.oil=(result.oil+GlVar.islandInfor.oil)>maxStoredOil?(maxStoredOil-GlVar.islandInfor.oil):result.oil;
			}
		}
		
		NPanelFightBattle.self().refereshRes(resType, res, canRob);
	}
	//end roberRes
	
	public void notifyBattleEnd() {
		if(isNofityEnd) {
			return;
		}
		isNofityEnd = true;
		
		pause();
		Cfg.self.s_MainCamera.audio.Pause();
		if(type == FBattle.Type.pve) {
            // Adds this battle's gold and oil to the running totals kept for this npc.
            int radio = MapEx.getInt(GlVar.userInfor.npcsGoldRes, npcID);
            GlVar.userInfor.npcsGoldRes[npcID] = result.gold + radio;
            radio = MapEx.getInt(GlVar.userInfor.npcsOilRes, npcID);
            GlVar.userInfor.npcsOilRes[npcID] = result.oil + radio;

            // This check runs before currNpc is increased below, so it compares against the npc
            // that was current when the battle started. The dialogue's callback finishTalking
            // closes the battle panel later.
            if (result.stars > 0 && npcID == GlVar.userInfor.currNpc && npcID>1)
            {
                ArrayList talkings = DBCFTalking.getbyTypeAndGid(0, 0, npcID, 2);
                NPanelRoleTalking.show(talkings, new DelegateWithNoneParam(finishTalking), TalkingDir.left);
            }
            else
            {
                NPanelFightBattle.self().end();
			}
			
			if(result.stars>=1 && npcID == GlVar.userInfor.currNpc) {
				GlVar.userInfor.currNpc++;
            }

            // The stored star count for the npc is only replaced by an equal or higher score.
            if (MapEx.getInt(GlVar.userInfor.npcsStars, npcID) <= result.stars)
            {
                GlVar.userInfor.npcsStars[npcID] = result.stars;
            }
            DBUtl.saveUser(GlVar.userInfor);
            Net.pveResult(GlVar.userInfor.currNpc, (int)result.gold, (int)result.oil, NetDataTrans.getNpcs(GlVar.userInfor));
        } else if(type == FBattle.Type.pvp) {
			NPanelFightBattle.self().end();
			
		} else if(type == FBattle.Type.arena) {
			NPanelFightArena.self().end();
		}
		
		// Stops the repeating timer and flushes the remaining events once, so nothing queued is
		// lost before the final report.
		CancelInvoke("sendAttackInfo");
		sendAttackInfo();
		if(type == FBattle.Type.pvp) {
			// Drains any dead-unit events left after the flush and sends them with the final
			// stars, renown, loot and warehouse limits under the same mail id that became
			// data.fid.
			int baRenown = result.attackRenown;
            int bdRenown = result.defenseRenown;
            ServiceClientBuilder.NAttackInfos nOffenses = new ServiceClientBuilder.NAttackInfos();
            nOffenses.infos = new ArrayList();
            while (data.deadOffenseInfors.Count > 0)
            {
                nOffenses.infos.Add(data.deadOffenseInfors.Dequeue());
            }

            ServiceClientBuilder.NAttackInfos nDefenses = new ServiceClientBuilder.NAttackInfos();
            nDefenses.infos = new ArrayList();
            while (data.deadDefenseInfors.Count > 0)
            {
                nDefenses.infos.Add(data.deadDefenseInfors.Dequeue());
            }
            Net
				.endAttack(GlVar.userInfor.maxAttMailId, result.stars, baRenown, bdRenown, (int)result.gold, (int)result.oil, maxStoredGold, maxStoredOil,
                    new ServiceClientBuilder.NAttackInfos(), result.blastBuildings, nOffenses, nDefenses);

            nOffenses.infos.Clear();
            nOffenses.infos = null;
            nDefenses.infos.Clear();
            nDefenses.infos = null;
            nOffenses = null;
            nDefenses = null;
        }
	}

    private void finishTalking() {
        NPanelFightBattle.self().end();
    }
	
    private void finishLoadIsland(){
        NHotWheel.hide();
    }
	
	
	/// <summary>
	/// Ships are cleaned and returned to the ship pool; buildings are only cleaned; any other unit
	/// is left as it is.
	/// </summary>
	private void returnUnit(object obj) {
		if(obj == null)
			return;
		SUnit unit=(SUnit)obj;
		if(unit.isShip) {
			SShip ship = (SShip)unit;
			ship.clean();
			WarUnitPool.returnShip(ship);
		}else if(unit.isBuilding){
			unit.clean();
		}
	}
	
	/// <summary>
	/// Runs only once until playBack clears isEndBattle again. It stops both timers and all
	/// coroutines, clears every unit list, detaches the click handler and sets the game mode back
	/// to normal.
	/// </summary>
	public void end() {
		if(isEndBattle) {
			return;
		}
		CancelInvoke("sendAttackInfo");
		CancelInvoke("doPlayBackDeploy");
		CancelInvoke("endPlayBack");
		StopAllCoroutines();
		clean();
		isEndBattle = true;
		SBackGround.self.onClickCallback=null;
		GlVar.gameMode = GameMode.normal;
	}
	
	/// <summary>
	/// Pauses every unit in all four tracked lists; regain reverses this.
	/// </summary>
	public void pause() {
		isPause = true;
		foreach(SBuilding building in defense.buildings) {
			building.pause();
		}
		foreach(SUnit ship in defense.ships) {
			ship.pause();
		}
		foreach(SUnit trap in defense.traps) {
			trap.pause();
		}
		foreach(SUnit ship in offense.runShips) {
			ship.pause();
		}
	}
	
	public void regain() {
		isPause = false;
		foreach(SBuilding building in defense.buildings) {
			building.regain(false);
		}
		foreach(SUnit ship in defense.ships) {
			ship.regain(false);
		}
		foreach(SUnit trap in defense.traps) {
			trap.regain(false);
		}
		foreach(SUnit ship in offense.runShips) {
			ship.regain(false);
		}
	}
	
	/// <summary>
	/// Ships from the defense, running and waiting lists are cleaned, returned to the pool and
	/// deactivated, and spells go back to the magic pool. Buildings, decos, traps and obstacles are
	/// only removed from their lists.
	/// </summary>
	public void clean() {
		defense.buildings.Clear();
		foreach(SUnit ship in defense.ships) {
			SShip sship = (SShip)ship;
			sship.clean();
			WarUnitPool.returnShip(sship);
			NGUITools.SetActive(sship.gameObject, false);
		}
		defense.ships.Clear();
		defense.decos.Clear();
		defense.traps.Clear();
		defense.obstacles.Clear();
		defense.spells.Clear();
		attackersCount.Clear();
		
		foreach(SUnit ship in offense.runShips) {
			SShip sship = (SShip)ship;
			sship.clean();
			WarUnitPool.returnShip(sship);
			NGUITools.SetActive(sship.gameObject, false);
		}
		offense.runShips.Clear();
		
		foreach(SUnit ship in offense.watingSailor) {
			SShip sship = (SShip)ship;
			sship.clean();
			WarUnitPool.returnShip(sship);
			NGUITools.SetActive(sship.gameObject, false);
		}
		offense.watingSailor.Clear();
		
		foreach(SMagic spell in offense.usedSpells) {
			spell.clean();
			WarUnitPool.returnMagic(spell);
		}
		offense.usedSpells.Clear();
		
		SCannon.clean();

		isPause = false;
	}
	
	/// <summary>
	/// Needs attackInfors and longOfBattle set beforehand. Each recorded deploy gets its own
	/// coroutine, and the replay ends after longOfBattle milliseconds.
	/// </summary>
	public void playBack() {
		isEndBattle = false;
		SBackGround.self.onClickCallback = null;
		playBackDeploy();
		Invoke("endPlayBack", (float)(longOfBattle / 1000.0f));
	}
	
	private void endPlayBack() {
		StopCoroutine("doPlayBackDeploy");
		end();
		if(GlVar.newGuidMode)
		{
		    NPanelPrologue.self().finishReplay();
		}else{
		    NPanelFightReplay.self().finishReplay();
		}
	}
	
	private void playBackDeploy() {
		ServiceClientBuilder.NAttackInfo ed = null;
		for(int i = 0; i < attackInfors.Count; i++) {
			ed = (ServiceClientBuilder.NAttackInfo)attackInfors[i];
			StartCoroutine(doPlayBackDeploy(ed));
		}
	}
	
	/// <summary>
	/// Waits for the event's recorded offset in milliseconds from the start, then deploys a ship
	/// (kind 1) or casts a spell (kind 3); any other kind does nothing.
	/// </summary>
	private IEnumerator doPlayBackDeploy(ServiceClientBuilder.NAttackInfo ed) {
		yield return new WaitForSeconds((float)ed.diffTime / 1000.0f);
		if(ed.type == 1) {
			deployCharacter(ed.gid, ed.lvl, new Vector3((float)ed.x, 0.0f, (float)ed.y), true);
		} else if(ed.type == 3) {
			SMagic magic=WarUnitPool.borrowMagic();
			magic.init(ed.gid, ed.lvl, new Vector3((float)ed.x, 0.0f, (float)ed.y));
			magic.playMagic();
		}
	}
	
	public void deployCharacter(int gid, int lev, Vector3 position, bool offense) {
		SEffect.play("EffectDeploy", position, null, null, true);
		// Replayed ships are deployed with bid 0 and added to the offense's running ships.
		SShip sship = FPublic.deployCharacter(gid, lev, 0, position, offense);
		self.offense.runShips.Add(sship);
        Utl.playSound("aif/water_craft_place_01",1,3);
        FPublic.someOneJoin(sship);
    }
	
	/// <summary>
	/// Builds DBHero records from server hero data, keyed by hero gid, for replay lookups; a later
	/// entry with the same gid replaces an earlier one. A status of 0 maps to state 1, and any
	/// other status maps to state 2.
	/// </summary>
	public void setOffHero4Replay(ArrayList list) {
		ServiceClientBuilder.NHero nh = null;
		DBHero hero=null;
		for(int i = 0; i < list.Count; i++) {
			nh = (ServiceClientBuilder.NHero)list[i];
			hero=new DBHero();
			hero.gid=nh.hgid;
			hero.Damage=nh.damage;
			hero.maxDamage=nh.maxDamage;
			hero.Hitpoints=nh.hp;
			hero.maxHitpoints=nh.maxHp;
			hero.AttackSpeedMS=nh.speed;
			hero.maxAttackSpeedMS=nh.maxSpeed;
			hero.state=(nh.status==0?1:2);
			hero.deadTime=nh.deadTime;
			hero.skillGid=nh.skillGid;
			hero.pos=nh.fightPos;
			
			offHeros4Replay[nh.hgid] = hero;
		}
	}
	
	/// <summary>
	/// Returns null when no hero was stored for the gid.
	/// </summary>
	public DBHero getOffHero4Replay(int gid) {
		return (DBHero)(offHeros4Replay[gid]);
	}
	
	public enum Type {
		none,
		pvp,
		pve,
		arena,
		defense,
		guid
	}
}
