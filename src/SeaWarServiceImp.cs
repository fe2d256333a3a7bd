/*
 * Handles every server response the client receives, one override per request type, and hands each
 * result to the UI. Status 0 in the ReturnStatus counts as success; only then are the GlVar
 * globals, the island scene's data, the battle result or the local chat store updated from the
 * server's objects. Each handler then calls NPanelManager.topPanel.onNetwork with its operation
 * constant, the status and a payload, which is usually val.msg but becomes response data or a
 * packed ArrayList for some successes. A few handlers change the status before forwarding, and
 * onHeart only reports failures.
 */
using System.Collections.Generic;
using System.Collections;
using ServiceClientBuilder;
using UnityEngine;

/// <summary>
/// Base class CallSeaWarServiceI provides the const_ operation codes, the static __uid and the
/// abstract callbacks overridden here.
/// </summary>
public class SeaWarServiceImp : CallSeaWarServiceI {
	/// <summary>
	/// The TCP channel is passed straight to the base class; this class keeps no fields of its own.
	/// </summary>
	public SeaWarServiceImp(TcpChannel chl) : base(chl) {}
	
	/// <summary>
	/// On login success the session key and both the user and home island globals are rebuilt from
	/// the full set of player data sent by the server.
	/// </summary>
	public override void onLoginUPlayer(NSession session, NPlayer player, 
			NNPCBeFighteds npcs, NBuilds builds, NTeches teches, NArmys armys, 
			NProductes army_produtes, NSpells nspells, NHeros heros, ReturnStatus val) 
	{
		if(val.succ == 0) {
			// __uid is a static field of the base class, so the key is shared by every instance
			// rather than held per object.
			CallSeaWarServiceI.__uid = session.sessionKey;
			if(player!=null) {
				// The null check guards only the clock adjustment; transUser and transIsland below
				// still receive player even when it is null.
				Utl.adjustTime(player.sys_time);
			}
			GlVar.userInfor = NetDataTrans.transUser(player, npcs);
			GlVar.islandInfor = NetDataTrans.transIsland(player, builds, teches, armys, 
				army_produtes, nspells, heros);
			// The panel is notified only after the globals are filled, so it can read the new user
			// and island data when it handles the success.
			NPanelManager.topPanel.onNetwork(const_LoginUPlayer, val.succ,val.msg);
		}else if(val.succ == -20){
			// Status -20 is the one case where the payload is val.dt instead of val.msg.
			NPanelManager.topPanel.onNetwork(const_LoginUPlayer, val.succ,val.dt);
		}else{
			NPanelManager.topPanel.onNetwork(const_LoginUPlayer, val.succ,val.msg);
		}
	}
	/// <summary>
	/// On success the payload is the uplayers collection; players is read without a null check in
	/// that branch.
	/// </summary>
	public override void onLoginUserByUid(NPlayers players, ReturnStatus val) {
		object obj = null;
		if(val.succ == 0) {
			obj = players.uplayers;
		}else{
			obj = val.msg;
		}
		NPanelManager.topPanel.onNetwork(const_LoginUserByUid, val.succ,obj);
	}
	
	/// <summary>
	/// Like the other handlers that get only a ReturnStatus, this changes no local state and just
	/// forwards constant, status and message.
	/// </summary>
	public override void onCreateBuilding(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_CreateBuilding,val.succ,val.msg);
	}
	public override void onUpBuilding(ReturnStatus val) {	
		NPanelManager.topPanel.onNetwork(const_UpBuilding, val.succ,val.msg);
	}
	public override void onFinishBuild(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_FinishBuild,val.succ,val.msg);
	}
	public override void onRemoveBuild(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_RemoveBuild,val.succ,val.msg);
	}
	public override void onMoveBuild(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_MoveBuild,val.succ,val.msg);
	}
	
	public override void onHarvestRes(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_HarvestRes,val.succ,val.msg);
	}
	
	public override void onProduceArmy(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_ProduceArmy,val.succ,val.msg);
	}
	
	public override void onFinishProduceArmy(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_FinishProduceArmy,val.succ,val.msg);
	}
	
	public override void onPveResult(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_PveResult,val.succ,val.msg);
	}
	
	public override void onUpTechnolgy(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_UpTechnolgy,val.succ,val.msg);
	}
	
	public override void onFinishUpTech(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_FinishUpTech,val.succ,val.msg);
	}
	
	public override void onFastFinishProduceArmy(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_FastFinishProduceArmy,val.succ,val.msg);
	}
	
	/// <summary>
	/// Fills the target globals with the defender's player, buildings, techs, armies, heroes and
	/// clan; produces and spells are passed as null because they are not sent for a target.
	/// </summary>
	public override void onFindBeAttactPlayer(NPlayer beAttPlayer, NTeches bePTeches, NArmys bePArmys, NBuilds bePBuilds,
			NHeros heros, NClan nclan, NInt canGetGold, NInt canGetOil, ReturnStatus val) 
	{		
		if(val.succ == 0) {
			GlVar.targetUser = NetDataTrans.transUser(beAttPlayer, null);
			GlVar.targetIslandInfor = NetDataTrans.transIsland(beAttPlayer, bePBuilds, bePTeches, bePArmys, null, null, heros);
			
			GlVar.allianceTarget = NetDataTrans.transAlliance(nclan, null);
			
			// These assignments must follow transIsland, since they overwrite whatever gold and
			// oil it set with the amounts that can be looted.
			GlVar.targetIslandInfor.oil = canGetOil.val;
			GlVar.targetIslandInfor.gold = canGetGold.val;
			// A target with no headquarters is turned into a failure: status becomes -1 with a
			// fixed message, although the target globals above have already been replaced.
			if(GlVar.targetIslandInfor.Headquarters == null) {
				val.succ = -1;
				val.msg = "Data error!";
				Debug.LogError("Data error:"+GlVar.targetIslandInfor.uid+":"+GlVar.targetIslandInfor.name);
			}
		}
		NPanelManager.topPanel.onNetwork(const_FindBeAttactPlayer,val.succ,val.msg);
	}
	
	/// <summary>
	/// The energy piece is stored in the battle result only while in fight mode, where FBattle.self
	/// is expected to hold the running battle.
	/// </summary>
	public override void onBeginAttact(NEnergy energy, ReturnStatus val) {
		if(val.succ == 0 && GlVar.gameMode == GameMode.fight) {
			FBattle.self.result.pieceGid = energy.egid;
			FBattle.self.result.pieceNum = energy.num;
		}
		NPanelManager.topPanel.onNetwork(const_BeginAttact,val.succ,val.msg);
	}
	
	/// <summary>
	/// Plain forward; attack info sent during a battle keeps no client state here.
	/// </summary>
	public override void onAttactInfos(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_AttactInfos,val.succ,val.msg);
	}
	
	public override void onEndAttact(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_EndAttact,val.succ,val.msg);
	}
	
	/// <summary>
	/// Rebuilds the home user and island the same way as login, but leaves the session key and
	/// clock untouched.
	/// </summary>
	public override void onGoHome(NPlayer player, 
			NNPCBeFighteds npcs, NBuilds builds, NTeches teches, NArmys armys, 
			NProductes produtes, NSpells nspells, NHeros heros, ReturnStatus val) 
	{
		if(val.succ == 0) {
			GlVar.userInfor = NetDataTrans.transUser(player, npcs);
			GlVar.islandInfor = NetDataTrans.transIsland(player, builds, teches, armys, 
				produtes, nspells, heros);
		}
		NPanelManager.topPanel.onNetwork(const_GoHome,val.succ,val.msg);
	}
	
	public override void onPveAttackInfo(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_PveAttackInfo,val.succ,val.msg);
	}
	
	public override void onGetAttMails(NAttMails attMails,ReturnStatus val) {
		// Only a non-empty batch is merged; an empty or missing list leaves the stored reports and
		// the new-mail flag as they were.
		if(val.succ == 0 && attMails != null && attMails.attMails != null 
				&& attMails.attMails.Count > 0) 
		{
			// New reports come first and older ones follow: 2 new plus 3 stored gives a 5-item
			// list. AddRange copies the items before Clear empties the old list.
			attMails.attMails.AddRange(GlVar.fightReports);
			GlVar.fightReports.Clear();
			// The server's list object becomes the stored one, so any other holder of the old list
			// now sees it empty.
			GlVar.fightReports = attMails.attMails;
			GlVar.isGetNewFightMail = true;
		}
		NPanelManager.topPanel.onNetwork(const_GetAttMails,val.succ,val.msg);
	}
	
	/// <summary>
	/// Heartbeat success is silent; the panel hears only about non-zero statuses.
	/// </summary>
	public override void onHeart(NInt heat,ReturnStatus val) {
		// Statuses -29 and -32 drop the stored alliance before the status is reported.
		if(val.succ == -29 || val.succ == -32) {
			GlVar.setAlliance(null);
		}
		if(val.succ != 0) {
			Debug.LogError(val.succ);
			NPanelManager.topPanel.onNetwork(const_Heart,val.succ,val.msg);
		}
	}
	
	public override void onSetPlayerName(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_SetPlayerName, val.succ,val.msg);
	}
	
	/// <summary>
	/// Only the resource values are refreshed from player; the rest of the user and island data
	/// stay as they are.
	/// </summary>
	public override void onBuyRes(NPlayer player, ReturnStatus val) {
		if(val.succ == 0) {
			NetDataTrans.refreshRes(player);
		}
		NPanelManager.topPanel.onNetwork(const_BuyRes, val.succ,val.msg);
	}
	
	public override void onRepairTrap(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_RepairTrap, val.succ,val.msg);
	}
	
	/// <summary>
	/// Same target setup as onFindBeAttactPlayer but with no loot amounts and no headquarters
	/// check.
	/// </summary>
	public override void onHitBack(NPlayer beAttPlayer, NTeches bePTeches, NArmys bePArmys,
			NBuilds builds, NHeros heros, NClan clan, ReturnStatus val) {
		if(val.succ == 0) {
			GlVar.targetUser = NetDataTrans.transUser(beAttPlayer, null);
			GlVar.targetIslandInfor = NetDataTrans.transIsland(beAttPlayer, builds, bePTeches, bePArmys, null, null, heros);
			GlVar.allianceTarget = NetDataTrans.transAlliance(clan, null);
		}
		NPanelManager.topPanel.onNetwork(const_HitBack, val.succ,val.msg);
	}
		
	/// <summary>
	/// Loads the defender as the target and adds both clans to the alliance globals before the
	/// replay data is sent on.
	/// </summary>
	public override void onReplayAttMail(NPlayer player, NTeches teches, NArmys amrys, NBuilds builds, 
			NAttackInfos attInfo, NLong longTime, NHeros defHeros, NHeros offHeros, NClan offNclan,
			NClan defNclan, ReturnStatus val) {
		if(val.succ == 0) {
			GlVar.targetUser = NetDataTrans.transUser(player, null);
			GlVar.targetIslandInfor = NetDataTrans.transIsland(player, 
				builds, teches, amrys, null, null, defHeros);
			GlVar.setAllianceAdd(NetDataTrans.transAlliance(offNclan, null));
			GlVar.setAllianceTargetAdd(NetDataTrans.transAlliance(defNclan, null));
			// Payload order is attack info, then the time value, then the attacker's hero list
			// only when it is non-empty, so the panel receives two or three items.
			ArrayList arrDt = new ArrayList();
			arrDt.Add(attInfo);
			arrDt.Add(longTime.val);
			if(offHeros != null && offHeros.lists != null && offHeros.lists.Count > 0) {
				arrDt.Add(offHeros.lists);
			}
			NPanelManager.topPanel.onNetwork(const_ReplayAttMail, val.succ,arrDt);
		}else{
			NPanelManager.topPanel.onNetwork(const_ReplayAttMail, val.succ,val.msg);
		}
	}
	
	/// <summary>
	/// The offline handling runs before the panel is told, and it runs whatever the status is.
	/// </summary>
	public override void onDownLine(ReturnStatus val) {
		Main.self.onOffline();
		NPanelManager.topPanel.onNetwork(const_DownLine, val.succ,val.msg);
	}
	
	public override void onBuyCrystalForOpenness(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_BuyCrystalForOpenness, val.succ,val.msg);
	}
	
	public override void onGuidNewPlayer(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_GuidNewPlayer, val.succ,val.msg);
	}
	
	/// <summary>
	/// On success the payload is the generated name string; otherwise the server message.
	/// </summary>
	public override void onRandomPlayerName(NStrVal randomName, ReturnStatus val) { 
		object obj = null;
		if(val.succ == 0) {
			obj = randomName.val;
		}else{
			obj = val.msg;
		}
		NPanelManager.topPanel.onNetwork(const_RandomPlayerName, val.succ,obj);
	}	
	public override void onSendChat(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_SendChat, val.succ,val.msg);
	}
	public override void onBuyOrder(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_BuyOrder, val.succ,val.msg);
	}
	/// <summary>
	/// Received chats are handed to DBUtl.addChat and the server list is then emptied, so the chat
	/// store is the only holder of them; the flag tells the UI new chat arrived.
	/// </summary>
	public override void onGetNChats(NChats nchats, ReturnStatus val) {
		if(val.succ == 0 && nchats != null && nchats.lists != null 
			&& nchats.lists.Count > 0) 
		{
			DBUtl.addChat(nchats.lists);
			nchats.lists.Clear();
			nchats.lists = null;
			nchats = null;
			GlVar.isGetNewChat = true;
		}
		NPanelManager.topPanel.onNetwork(const_GetNChats, val.succ,val.msg);
	}	
	
	/// <summary>
	/// Merges mails the same way as attack reports, new ones ahead of the stored ones, but without
	/// checking for a missing or empty list.
	/// </summary>
	public override void onGetNMails(NMails nmails, ReturnStatus val) {
		if(val.succ == 0) {
			nmails.lists.AddRange(GlVar.mails);
			GlVar.mails.Clear();
			GlVar.mails = nmails.lists;
			GlVar.isGetNewMail = true;
		}
		NPanelManager.topPanel.onNetwork(const_GetNMails, val.succ,val.msg);
	}
	
	public override void onSendMail(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_SendMail, val.succ,val.msg);
	}
	
	/// <summary>
	/// After the guide only player and buildings are sent, so techs, armies, produces, spells and
	/// heroes are passed as null to transIsland.
	/// </summary>
	public override void onFinishGuid(NPlayer player, 
			NBuilds builds, ReturnStatus val)
	{
		if(val.succ == 0) {
			GlVar.userInfor = NetDataTrans.transUser(player, null);
			GlVar.islandInfor = NetDataTrans.transIsland(player, builds, null, null, null, null, null);
		}
		NPanelManager.topPanel.onNetwork(const_FinishGuid, val.succ,val.msg);
	}
	
	public override void onFinishRemoveBuild(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_FinishRemoveBuild, val.succ,val.msg);
	}
	public override void onBuySpell(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_BuySpell, val.succ,val.msg);
	}
	public override void onAddExp(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_AddExp, val.succ,val.msg);
	}
	public override void onAchievementReward(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_AchievementReward, val.succ,val.msg);
	}
	public override void onAddObst(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_AddObst, val.succ,val.msg);
	}
	/// <summary>
	/// Achievements are replaced only by a non-empty list; an empty response keeps the previous
	/// ones.
	/// </summary>
	public override void onGetAchievements(NAchievements marks, ReturnStatus val) {
		if(val.succ == 0 && marks != null && marks.lists != null 
			&& marks.lists.Count > 0) 
		{
			GlVar.achievements.Clear();
			GlVar.achievements = marks.lists;
		}
		NPanelManager.topPanel.onNetwork(const_GetAchievements, val.succ,val.msg);
	}
	
	public override void onReadNMail(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_ReadNMail, val.succ,val.msg);
	}
	
	/// <summary>
	/// On success the payload is the rank user list; the rank handlers below follow the same
	/// pattern.
	/// </summary>
	public override void onGetNRankUse(NRankUsers rankUses, ReturnStatus val) {
		object obj = null;
		if(val.succ == 0) {
			obj = rankUses.lists;
		}else{
			obj = val.msg;
		}
		NPanelManager.topPanel.onNetwork(const_GetNRankUse, val.succ,obj);
	}
	
	public override void onFinishRemoveObst(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_FinishRemoveObst, val.succ,val.msg);
	}
	
	public override void onAddObstWall(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_AddObstWall, val.succ,val.msg);
	}
	
	public override void onUpObstWall(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_UpObstWall, val.succ,val.msg);
	}
	
	public override void onRemoveObst(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_RemoveObst, val.succ,val.msg);
	}
	
	public override void onMoveObst(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_MoveObst, val.succ,val.msg);
	}
	
	/// <summary>
	/// Viewing another player fills only the target globals; the home island is untouched.
	/// </summary>
	public override void onViewPlayer(NPlayer player, NBuilds builds, NTeches teches, NArmys armys, NHeros heros, ReturnStatus val) {
			if(val.succ == 0) {
			GlVar.targetUser = NetDataTrans.transUser(player, null);
		GlVar.targetIslandInfor = NetDataTrans.transIsland(player, builds, teches, armys, null, null, heros);
		}
		NPanelManager.topPanel.onNetwork(const_ViewPlayer, val.succ,val.msg);
	}
	
	public override void onBuyShield(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_BuyShield, val.succ,val.msg);
	}
	
	/// <summary>
	/// Gold and oil are written both to the global island and, when an island scene is loaded, to
	/// its own data object, because the two are kept separately.
	/// </summary>
	public override void onGetPInfo(NPInfo pinfo, ReturnStatus val) {
		if(val.succ == 0) {
			GlVar.userInfor.crystal = pinfo.crystal;
			
			GlVar.islandInfor.gold = pinfo.storedGold;
			GlVar.islandInfor.oil = pinfo.storedOil;
			if(SIsland.self.data != null) {
				SIsland.self.data.gold = pinfo.storedGold;
				SIsland.self.data.oil = pinfo.storedOil;
			}
			
			GlVar.userInfor.protectTime = pinfo.protectTime;
			GlVar.userInfor.maxOrderNum = pinfo.maxOrderNum;
			GlVar.userInfor.firstPayStatus = pinfo.firstPayStatus;
			// The flag asks the main panel to redraw with the new values.
			NPanelMain.isRefreshPanel = true;
		}
		NPanelManager.topPanel.onNetwork(const_GetPInfo, val.succ,val.msg);
	}
	public override void onRewardDay(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_RewardDay, val.succ,val.msg);
	}
	public override void onRewardFirstPay(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_RewardFirstPay, val.succ,val.msg);
	}
	public override void onBuyHero(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_BuyHero, val.succ,val.msg);
	}
	public override void onLiveHero(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_LiveHero, val.succ,val.msg);
	}
	public override void onDeadHero(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_DeadHero, val.succ,val.msg);
	}
	/// <summary>
	/// Heroes are always refreshed on the global island, but the scene's copy only in normal mode,
	/// so a battle scene's data is left alone.
	/// </summary>
	public override void onRefreshHeros(NHeros heros, ReturnStatus val) {
		if(val.succ == 0) {
			NetDataTrans.refreshHero(GlVar.islandInfor, heros);
			if(GlVar.gameMode == GameMode.normal) {
				NetDataTrans.refreshHero(SIsland.self.data, heros);
			}
		}
		NPanelManager.topPanel.onNetwork(const_RefreshHeros, val.succ,val.msg);
	}
	/// <summary>
	/// Applies a hero energy use: updates the patch count for the energy type and raises the
	/// matching hero stat by the added value.
	/// </summary>
	public override void onAddHeroEnergy(NInt outHgid, NInt outEgid, NInt curEnergyNum, 
			NInt addval, ReturnStatus val) 
	{
		if(val.succ == 0) {
			int egId = outEgid.val;
			// heros is keyed by hero id and heroPatchs by energy id; a missing hero here would
			// fail at the cast or at the stat change below.
			DBHero hero = (DBHero)GlVar.islandInfor.heros[outHgid.val];
			object heroPathObj = GlVar.userInfor.heroPatchs[egId];
			DBHeroPatch heroPath = null;
			// A missing patch entry is created and stored under its energy id so that the count
			// below has somewhere to go.
			if(heroPathObj != null) {
				heroPath = (DBHeroPatch)heroPathObj;
			}else {
				heroPath = new DBHeroPatch();
				heroPath.gid = egId;
				GlVar.userInfor.heroPatchs[egId] = heroPath;
			}
			heroPath.num = curEnergyNum.val;
			// Energy id 1 adds to hit points (1000 with addval 50 gives 1050), 2 to damage and 3
			// to attack speed; any other id changes no stat.
			switch(egId)
			{
			case 1:
				hero.Hitpoints += addval.val;
				break;
			case 2:
				// For the hero whose gid is 1023 the added value is subtracted from damage
				// instead.
				if(hero.gid == 1023)
					hero.Damage -= addval.val;
				else
					hero.Damage += addval.val;
				break;
			case 3:
				hero.AttackSpeedMS += addval.val;
				break;
			}
			// The changed hero is written into the displayed island's table under the same hgid,
			// when an island scene is loaded.
			if(SIsland.self.data != null) {
				SIsland.self.data.heros[outHgid.val] = hero;
			}
			// Payload order is hero id, energy id, current energy count, added value.
			ArrayList arrDt = new ArrayList();
			arrDt.Add(outHgid.val);
			arrDt.Add(outEgid.val);
			arrDt.Add(curEnergyNum.val);
			arrDt.Add(addval.val);
			NPanelManager.topPanel.onNetwork(const_AddHeroEnergy, val.succ,arrDt);
		}else {
				NPanelManager.topPanel.onNetwork(const_AddHeroEnergy, val.succ,val.msg);
		}
	}
	
	/// <summary>
	/// Same storage rule as onBeginAttact: spoils go into the battle result only in fight mode.
	/// </summary>
	public override void onPveFightSpoils(NEnergy energy, ReturnStatus val) {
		if(val.succ == 0 && GlVar.gameMode == GameMode.fight) {
			FBattle.self.result.pieceGid = energy.egid;
			FBattle.self.result.pieceNum = energy.num;
		}
		NPanelManager.topPanel.onNetwork(const_PveFightSpoils,val.succ,val.msg);
	}
	/// <summary>
	/// On success the panel always receives a list, empty when the server sent none.
	/// </summary>
	public override void onOpenTreasureBox(NEnergys energys,ReturnStatus val) {
		if(val.succ == 0) {
			ArrayList energysArray = null;
			if(energys != null && energys.list != null) {
				energysArray = energys.list;
			}else{
				energysArray = new ArrayList();
			}
			NPanelManager.topPanel.onNetwork(const_OpenTreasureBox, val.succ,energysArray);
		}else{
				NPanelManager.topPanel.onNetwork(const_OpenTreasureBox, val.succ,val.msg);
		}
	}
	/// <summary>
	/// A success without an order id is reported as status -47, still carrying the server's
	/// message.
	/// </summary>
	public override void onCreateOrderPayMoney(NStrVal oriderCid, ReturnStatus val) {
		if(val.succ == 0 && !string.IsNullOrEmpty(oriderCid.val)) {
			NPanelManager.topPanel.onNetwork(const_CreateOrderPayMoney, val.succ,oriderCid.val);
		}else{
			val.succ = -47;
			NPanelManager.topPanel.onNetwork(const_CreateOrderPayMoney, val.succ,val.msg);
		}
	}
	/// <summary>
	/// The token is kept on PlfQh360.self and also passed on with the uid as a two-item payload.
	/// </summary>
	public override void onLoginQH360(NStrVal strToken, NStrVal strUID, ReturnStatus val) {
		object obj = null;
		if(val.succ == 0) {
			ArrayList newDt = new ArrayList();
			PlfQh360.self.accessToken = strToken.val;
			newDt.Add(strToken.val);
			newDt.Add(strUID.val);
			obj = newDt;
		}else{
			obj = val.msg;
		}
		NPanelManager.topPanel.onNetwork(const_LoginQH360, val.succ,obj);
	}
	public override void onDayTasksReward(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_DayTasksReward, val.succ,val.msg);
	}
	public override void onGetNRankUsersByAll(NRankUsers rankUses, ReturnStatus val) {
		object obj = null;
		if(val.succ == 0) {
			obj = rankUses.lists;
		}else{
			obj = val.msg;
		}
		NPanelManager.topPanel.onNetwork(const_GetNRankUsersByAll, val.succ,obj);
	}
	
	/// <summary>
	/// Rebuilds the member list of the current alliance object in place; an empty server list
	/// leaves it with no members.
	/// </summary>
	public override void onGetOwnClanMember(NClanMembers members, ReturnStatus val) {
		if(val.succ == 0 && members != null && members.list != null) {
			DBAlliance al = GlVar.getAlliance();
			DBAllianceMember member = null;
			al.members.Clear();
			for(int i=0;i<members.list.Count;i++) {
				NClanMember mb = (NClanMember)members.list[i];
				member = new DBAllianceMember();
				member.cid = mb.ccid;
				member.donateGold = mb.donateGold;
				member.donateOil = mb.donateOil;
				member.lastDGold = mb.lastDGold;
				member.lastDOil = mb.lastDOil;
				member.pid = mb.pcid;
				member.pName = mb.pname;
				member.post = mb.post;
				member.renownAll = mb.renownAll;
				member.renownWeek = mb.renownWeek;
				al.members.Add(member);
				// The player's own post in the clan is taken from the entry whose pid matches the
				// logged-in uid.
				if(member.pid == GlVar.userInfor.uid) {
					al.post = mb.post;
				}
			}
			GlVar.setAlliance(al);
		}
		NPanelManager.topPanel.onNetwork(const_GetOwnClanMember, val.succ,val.msg);
	}
	/// <summary>
	/// Pending join requests are replaced wholesale, not merged.
	/// </summary>
	public override void onGetOwnClanRequest(NClanRequests clanreqes, ReturnStatus val) {
		if(val.succ == 0 && clanreqes != null && clanreqes.list != null ) {
			GlVar.clanRequests.Clear();
			GlVar.clanRequests.AddRange(clanreqes.list);
		}
		NPanelManager.topPanel.onNetwork(const_GetOwnClanRequest, val.succ,val.msg);
	}
	public override void onGetNRankClanByAll(NRankClans rankClans, ReturnStatus val) {
		if(val.succ == 0) {
			NPanelManager.topPanel.onNetwork(const_GetNRankClanByAll, val.succ,rankClans.list);
		}else{
			NPanelManager.topPanel.onNetwork(const_GetNRankClanByAll, val.succ,val.msg);
		}
	}
	/// <summary>
	/// A success without a clan id is reported as status -9999 with a fixed message; otherwise the
	/// id is written on the current alliance object.
	/// </summary>
	public override void onCreatClan(NStrVal ccid, ReturnStatus val) {
		if(val.succ == 0) {
			if(ccid == null || string.IsNullOrEmpty(ccid.val)) {
				NPanelManager.topPanel.onNetwork(const_CreatClan, -9999,"Create clan failed!");
			}else{
				GlVar.getAlliance().id = ccid.val;
				NPanelManager.topPanel.onNetwork(const_CreatClan, val.succ,ccid.val);
			}
		}else{
			NPanelManager.topPanel.onNetwork(const_CreatClan, val.succ,val.msg);
		}
	}
	/// <summary>
	/// Leaving the clan clears the stored alliance only on success.
	/// </summary>
	public override void onExitClan(ReturnStatus val) {
		if(val.succ == 0) {
			GlVar.setAlliance(null);
		}
		NPanelManager.topPanel.onNetwork(const_ExitClan, val.succ,val.msg);
	}
	public override void onJoinInClan(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_JoinInClan, val.succ,val.msg);
	}
	public override void onAcceptJoinIn(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_AcceptJoinIn, val.succ,val.msg);
	}
	public override void onRefuseJoinIn(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_RefuseJoinIn, val.succ,val.msg);
	}
	public override void onSearchClan(NClans clans, ReturnStatus val) {
		if(val.succ == 0) {
			NPanelManager.topPanel.onNetwork(const_SearchClan, val.succ,clans.list);
		}else{
			NPanelManager.topPanel.onNetwork(const_SearchClan, val.succ,val.msg);
		}
	}
	/// <summary>
	/// Payload order is the clan, then its member list.
	/// </summary>
	public override void onSeeClan(NClan clan, NClanMembers members, ReturnStatus val) {
		if(val.succ == 0) {
			ArrayList arrDt = new ArrayList();
			arrDt.Add(clan);
			arrDt.Add(members.list);
			NPanelManager.topPanel.onNetwork(const_SeeClan, val.succ,arrDt);
		}else{
			NPanelManager.topPanel.onNetwork(const_SeeClan, val.succ,val.msg);
		}
	}
	/// <summary>
	/// The member list is read before the alliance is rebuilt, because transAlliance returns a new
	/// object that would otherwise come without the members fetched earlier.
	/// </summary>
	public override void onGetOwnClan(NClan clan, ReturnStatus val) {
		if(val.succ == 0 && clan != null) {
			ArrayList members = GlVar.getAlliance().members;
			DBAlliance al = NetDataTrans.transAlliance(clan, null);
			al.members = members;
			GlVar.setAlliance(al);
		}
		NPanelManager.topPanel.onNetwork(const_GetOwnClan, val.succ,val.msg);
	}
	public override void onGetNRankClan(NRankClans rankClans, ReturnStatus val) {
		if(val.succ == 0) {
			NPanelManager.topPanel.onNetwork(const_GetNRankClan, val.succ,rankClans.list);
		}else{
			NPanelManager.topPanel.onNetwork(const_GetNRankClan, val.succ,val.msg);
		}
	}
	public override void onDonateClanGold(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_DonateClanGold, val.succ,val.msg);
	}
	public override void onOutClanMember(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_OutClanMember, val.succ,val.msg);
	}
	public override void onChangeClan(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_ChangeClan, val.succ,val.msg);
	}
	public override void onAllotClanPost(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_AllotClanPost, val.succ,val.msg);
	}
	public override void onDonateClanOil(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_DonateClanOil, val.succ,val.msg);
	}
	public override void onRename(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_Rename, val.succ,val.msg);
	}

	/// <summary>
	/// No panel is notified for this response.
	/// </summary>
	public override void onDownBuildLvl(ReturnStatus val) {
	}

	/// <summary>
	/// On success the payload is the generated login id followed by its password.
	/// </summary>
	public override void onCmRegistFast(NStrVal outLgId, NStrVal outLgPwd, ReturnStatus val) {
		if(val.succ == 0) {
			ArrayList dt = new ArrayList();
			dt.Add(outLgId.val);
			dt.Add(outLgPwd.val);
			NPanelManager.topPanel.onNetwork(const_CmRegistFast, val.succ,dt);
		}else {
			NPanelManager.topPanel.onNetwork(const_CmRegistFast, val.succ,val.msg);
		}
	}

	public override void onCmRegist(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_CmRegist, val.succ,val.msg);
	}

	/// <summary>
	/// No panel is notified for this response.
	/// </summary>
	public override void onShareSuccess(ReturnStatus val) {
	}
	/// <summary>
	/// Plain forward of the status and message.
	/// </summary>
	public override void onLootMerchant(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork(const_LootMerchant, val.succ,val.msg);
	}
}
