/*
 * Sends each request as an int-keyed frame and turns each reply frame back into a call on one of
 * the abstract onXxx handlers. A request method passes its name and arguments to call, which adds
 * the static __uid and hands the frame to the channel without waiting for an answer. A subclass
 * implements the handlers. pump, run repeatedly, drains the channel: a received IOException
 * becomes an onDownLine call, and any other item goes to dispatch. dispatch finds the handler
 * named by the reply through reflection, builds each argument with its parameter type's static
 * parse method, and invokes the handler.
 */
using System.Collections;
using System.IO;
using System.Reflection;
using ServiceClientBuilder;
using UnityEngine;

// The protocol's frames: one BIO2 map each way, sent through TcpChannel.
//   request: { -1: the request's name, e.g. "createBuilding", -2: __uid, 0..n-1: its arguments }
//   reply:   { -1: the handler's name, e.g. "onCreateBuilding", 0..n-1: the handler's arguments }
// Arguments keep their order; ints, longs, strings and bools go as themselves, messages as their
// toMap() (null stays null), and a reply's last argument is its ReturnStatus. The server answers
// every request once, in order, and may send a reply nobody asked for (onDownLine) at any time.

/// <summary>
/// The client of the game's service: a request method for each remote call, and an onXxx handler
/// for each reply, which pump() calls on the main thread with the parsed messages.
/// </summary>
public abstract class CallSeaWarServiceI
{
	/// <summary>
	/// The session key the login gives; every request carries it.
	/// </summary>
	public static int __uid;

	/// <summary>
	/// The only channel, set once at construction: call sends through it and pump receives from it,
	/// so requests and replies share one connection for the life of the client.
	/// </summary>
	readonly TcpChannel chl;

	/// <summary>
	/// Only a subclass can construct this, because the handlers are abstract. The channel is stored
	/// as given, with no check here.
	/// </summary>
	protected CallSeaWarServiceI(TcpChannel chl)
	{
		this.chl = chl;
	}

	// Each handler's name: the panels compare OnNetWorkData.interfaceName with these.
	public const string const_LoginUPlayer = "onLoginUPlayer";
	/// <summary>
	/// Each value is the exact name of its handler below, the same string dispatch reads from a
	/// reply's -1 entry. A renamed handler therefore needs its constant renamed too, or the panels'
	/// comparisons stop matching even though dispatch still finds the method.
	/// </summary>
	public const string const_LoginUserByUid = "onLoginUserByUid";
	public const string const_CreateBuilding = "onCreateBuilding";
	public const string const_UpBuilding = "onUpBuilding";
	public const string const_FinishBuild = "onFinishBuild";
	public const string const_RemoveBuild = "onRemoveBuild";
	public const string const_MoveBuild = "onMoveBuild";
	public const string const_HarvestRes = "onHarvestRes";
	public const string const_ProduceArmy = "onProduceArmy";
	public const string const_FinishProduceArmy = "onFinishProduceArmy";
	public const string const_PveResult = "onPveResult";
	public const string const_UpTechnolgy = "onUpTechnolgy";
	public const string const_FinishUpTech = "onFinishUpTech";
	public const string const_FastFinishProduceArmy = "onFastFinishProduceArmy";
	public const string const_FindBeAttactPlayer = "onFindBeAttactPlayer";
	public const string const_BeginAttact = "onBeginAttact";
	public const string const_AttactInfos = "onAttactInfos";
	public const string const_EndAttact = "onEndAttact";
	public const string const_GoHome = "onGoHome";
	public const string const_PveAttackInfo = "onPveAttackInfo";
	public const string const_GetAttMails = "onGetAttMails";
	public const string const_Heart = "onHeart";
	public const string const_SetPlayerName = "onSetPlayerName";
	public const string const_BuyRes = "onBuyRes";
	public const string const_RepairTrap = "onRepairTrap";
	public const string const_HitBack = "onHitBack";
	public const string const_ReplayAttMail = "onReplayAttMail";
	public const string const_DownLine = "onDownLine";
	public const string const_BuyCrystalForOpenness = "onBuyCrystalForOpenness";
	public const string const_GuidNewPlayer = "onGuidNewPlayer";
	public const string const_RandomPlayerName = "onRandomPlayerName";
	public const string const_SendChat = "onSendChat";
	public const string const_BuyOrder = "onBuyOrder";
	public const string const_GetNChats = "onGetNChats";
	public const string const_GetNMails = "onGetNMails";
	public const string const_SendMail = "onSendMail";
	public const string const_FinishGuid = "onFinishGuid";
	public const string const_FinishRemoveBuild = "onFinishRemoveBuild";
	public const string const_BuySpell = "onBuySpell";
	public const string const_AddExp = "onAddExp";
	public const string const_AchievementReward = "onAchievementReward";
	public const string const_AddObst = "onAddObst";
	public const string const_GetAchievements = "onGetAchievements";
	public const string const_ReadNMail = "onReadNMail";
	public const string const_GetNRankUse = "onGetNRankUse";
	public const string const_FinishRemoveObst = "onFinishRemoveObst";
	public const string const_AddObstWall = "onAddObstWall";
	public const string const_UpObstWall = "onUpObstWall";
	public const string const_RemoveObst = "onRemoveObst";
	public const string const_MoveObst = "onMoveObst";
	public const string const_ViewPlayer = "onViewPlayer";
	public const string const_BuyShield = "onBuyShield";
	public const string const_GetPInfo = "onGetPInfo";
	public const string const_RewardDay = "onRewardDay";
	public const string const_RewardFirstPay = "onRewardFirstPay";
	public const string const_BuyHero = "onBuyHero";
	public const string const_LiveHero = "onLiveHero";
	public const string const_DeadHero = "onDeadHero";
	public const string const_RefreshHeros = "onRefreshHeros";
	public const string const_AddHeroEnergy = "onAddHeroEnergy";
	public const string const_PveFightSpoils = "onPveFightSpoils";
	public const string const_OpenTreasureBox = "onOpenTreasureBox";
	public const string const_CreateOrderPayMoney = "onCreateOrderPayMoney";
	public const string const_LoginQH360 = "onLoginQH360";
	public const string const_DayTasksReward = "onDayTasksReward";
	public const string const_GetNRankUsersByAll = "onGetNRankUsersByAll";
	public const string const_GetOwnClanMember = "onGetOwnClanMember";
	public const string const_GetOwnClanRequest = "onGetOwnClanRequest";
	public const string const_GetNRankClanByAll = "onGetNRankClanByAll";
	public const string const_CreatClan = "onCreatClan";
	public const string const_ExitClan = "onExitClan";
	public const string const_JoinInClan = "onJoinInClan";
	public const string const_AcceptJoinIn = "onAcceptJoinIn";
	public const string const_RefuseJoinIn = "onRefuseJoinIn";
	public const string const_SearchClan = "onSearchClan";
	public const string const_SeeClan = "onSeeClan";
	public const string const_GetOwnClan = "onGetOwnClan";
	public const string const_GetNRankClan = "onGetNRankClan";
	public const string const_DonateClanGold = "onDonateClanGold";
	public const string const_OutClanMember = "onOutClanMember";
	public const string const_ChangeClan = "onChangeClan";
	public const string const_AllotClanPost = "onAllotClanPost";
	public const string const_DonateClanOil = "onDonateClanOil";
	public const string const_Rename = "onRename";
	public const string const_CmRegistFast = "onCmRegistFast";
	public const string const_CmRegist = "onCmRegist";
	public const string const_LootMerchant = "onLootMerchant";

	// The replies, in the order of their arguments on the wire.
	public abstract void onLoginUPlayer(NSession session, NPlayer player, NNPCBeFighteds npcs, NBuilds builds, NTeches teches, NArmys armys, NProductes army_produtes, NSpells nspells, NHeros heros, ReturnStatus val);
	/// <summary>
	/// Handlers that take only a ReturnStatus just report how the request went. Every handler here
	/// is run from inside pump, never directly by the channel.
	/// </summary>
	public abstract void onLoginUserByUid(NPlayers players, ReturnStatus val);
	public abstract void onCreateBuilding(ReturnStatus val);
	public abstract void onUpBuilding(ReturnStatus val);
	public abstract void onFinishBuild(ReturnStatus val);
	public abstract void onRemoveBuild(ReturnStatus val);
	public abstract void onMoveBuild(ReturnStatus val);
	public abstract void onHarvestRes(ReturnStatus val);
	public abstract void onProduceArmy(ReturnStatus val);
	public abstract void onFinishProduceArmy(ReturnStatus val);
	public abstract void onPveResult(ReturnStatus val);
	public abstract void onUpTechnolgy(ReturnStatus val);
	public abstract void onFinishUpTech(ReturnStatus val);
	public abstract void onFastFinishProduceArmy(ReturnStatus val);
	/// <summary>
	/// Parameter order is the key order on the wire: here beAttPlayer is parsed from key 0,
	/// canGetOil from key 7 and the ReturnStatus from key 8.
	/// </summary>
	public abstract void onFindBeAttactPlayer(NPlayer beAttPlayer, NTeches bePTeches, NArmys bePArmys, NBuilds bePBuilds, NHeros heros, NClan nclan, NInt canGetGold, NInt canGetOil, ReturnStatus val);
	public abstract void onBeginAttact(NEnergy energy, ReturnStatus val);
	public abstract void onAttactInfos(ReturnStatus val);
	public abstract void onEndAttact(ReturnStatus val);
	public abstract void onGoHome(NPlayer player, NNPCBeFighteds npcs, NBuilds builds, NTeches teches, NArmys armys, NProductes produtes, NSpells nspells, NHeros heros, ReturnStatus val);
	public abstract void onPveAttackInfo(ReturnStatus val);
	public abstract void onGetAttMails(NAttMails attMails, ReturnStatus val);
	public abstract void onHeart(NInt heat, ReturnStatus val);
	public abstract void onSetPlayerName(ReturnStatus val);
	public abstract void onBuyRes(NPlayer player, ReturnStatus val);
	public abstract void onRepairTrap(ReturnStatus val);
	public abstract void onHitBack(NPlayer beAttPlayer, NTeches bePTeches, NArmys bePArmys, NBuilds builds, NHeros heros, NClan clan, ReturnStatus val);
	/// <summary>
	/// With eleven parameters, dispatch reads keys 0 through 10 for this reply, and the
	/// ReturnStatus comes from key 10.
	/// </summary>
	public abstract void onReplayAttMail(NPlayer player, NTeches teches, NArmys amrys, NBuilds builds, NAttackInfos attInfo, NLong longTime, NHeros defHeros, NHeros offHeros, NClan offNclan, NClan defNclan, ReturnStatus val);
	/// <summary>
	/// This is reached two ways: by a server reply named onDownLine, and by pump itself when the
	/// channel yields an IOException, in which case succ is -9999 and msg is the exception's
	/// message.
	/// </summary>
	public abstract void onDownLine(ReturnStatus val);
	public abstract void onBuyCrystalForOpenness(ReturnStatus val);
	public abstract void onGuidNewPlayer(ReturnStatus val);
	public abstract void onRandomPlayerName(NStrVal randomName, ReturnStatus val);
	public abstract void onSendChat(ReturnStatus val);
	public abstract void onBuyOrder(ReturnStatus val);
	public abstract void onGetNChats(NChats nchats, ReturnStatus val);
	public abstract void onGetNMails(NMails nmails, ReturnStatus val);
	public abstract void onSendMail(ReturnStatus val);
	public abstract void onFinishGuid(NPlayer player, NBuilds builds, ReturnStatus val);
	public abstract void onFinishRemoveBuild(ReturnStatus val);
	public abstract void onBuySpell(ReturnStatus val);
	public abstract void onAddExp(ReturnStatus val);
	public abstract void onAchievementReward(ReturnStatus val);
	public abstract void onAddObst(ReturnStatus val);
	public abstract void onGetAchievements(NAchievements marks, ReturnStatus val);
	public abstract void onReadNMail(ReturnStatus val);
	public abstract void onGetNRankUse(NRankUsers rankUses, ReturnStatus val);
	public abstract void onFinishRemoveObst(ReturnStatus val);
	public abstract void onAddObstWall(ReturnStatus val);
	public abstract void onUpObstWall(ReturnStatus val);
	public abstract void onRemoveObst(ReturnStatus val);
	public abstract void onMoveObst(ReturnStatus val);
	public abstract void onViewPlayer(NPlayer player, NBuilds builds, NTeches teches, NArmys armys, NHeros heros, ReturnStatus val);
	public abstract void onBuyShield(ReturnStatus val);
	public abstract void onGetPInfo(NPInfo pinfo, ReturnStatus val);
	public abstract void onRewardDay(ReturnStatus val);
	public abstract void onRewardFirstPay(ReturnStatus val);
	public abstract void onBuyHero(ReturnStatus val);
	public abstract void onLiveHero(ReturnStatus val);
	public abstract void onDeadHero(ReturnStatus val);
	public abstract void onRefreshHeros(NHeros heros, ReturnStatus val);
	public abstract void onAddHeroEnergy(NInt outHgid, NInt outEgid, NInt curEnergyNum, NInt addval, ReturnStatus val);
	public abstract void onPveFightSpoils(NEnergy energy, ReturnStatus val);
	public abstract void onOpenTreasureBox(NEnergys energys, ReturnStatus val);
	public abstract void onCreateOrderPayMoney(NStrVal oriderCid, ReturnStatus val);
	public abstract void onLoginQH360(NStrVal strToken, NStrVal strUID, ReturnStatus val);
	public abstract void onDayTasksReward(ReturnStatus val);
	public abstract void onGetNRankUsersByAll(NRankUsers rankUses, ReturnStatus val);
	public abstract void onGetOwnClanMember(NClanMembers members, ReturnStatus val);
	public abstract void onGetOwnClanRequest(NClanRequests clanreqes, ReturnStatus val);
	public abstract void onGetNRankClanByAll(NRankClans rankClans, ReturnStatus val);
	public abstract void onCreatClan(NStrVal ccid, ReturnStatus val);
	public abstract void onExitClan(ReturnStatus val);
	public abstract void onJoinInClan(ReturnStatus val);
	public abstract void onAcceptJoinIn(ReturnStatus val);
	public abstract void onRefuseJoinIn(ReturnStatus val);
	public abstract void onSearchClan(NClans clans, ReturnStatus val);
	public abstract void onSeeClan(NClan clan, NClanMembers members, ReturnStatus val);
	public abstract void onGetOwnClan(NClan clan, ReturnStatus val);
	public abstract void onGetNRankClan(NRankClans rankClans, ReturnStatus val);
	public abstract void onDonateClanGold(ReturnStatus val);
	public abstract void onOutClanMember(ReturnStatus val);
	public abstract void onChangeClan(ReturnStatus val);
	public abstract void onAllotClanPost(ReturnStatus val);
	public abstract void onDonateClanOil(ReturnStatus val);
	public abstract void onRename(ReturnStatus val);
	/// <summary>
	/// Like every abstract handler, this is reached only by a reply whose -1 entry is exactly
	/// "onDownBuildLvl". No constant above carries this name.
	/// </summary>
	public abstract void onDownBuildLvl(ReturnStatus val);
	public abstract void onCmRegistFast(NStrVal outLgId, NStrVal outLgPwd, ReturnStatus val);
	public abstract void onCmRegist(ReturnStatus val);
	public abstract void onShareSuccess(ReturnStatus val);
	public abstract void onLootMerchant(ReturnStatus val);

	// The requests that Net sends.
	public void achievementReward(int localId, int nextLocalId, NRewards rewards) { call("achievementReward", localId, nextLocalId, rewards.toMap()); }
	/// <summary>
	/// Request methods forward their parameters in declared order, so they land at keys 0..n-1. For
	/// example, dayTasksReward(3, r) sends {-1: "dayTasksReward", -2: __uid, 0: 3, 1: r.toMap()}.
	/// </summary>
	public void dayTasksReward(int localId, NRewards rewards) { call("dayTasksReward", localId, rewards.toMap()); }
	public void acceptJoinIn(string ccid, int pcid) { call("acceptJoinIn", ccid, pcid); }
	public void refuseJoinIn(string ccid, int pcid) { call("refuseJoinIn", ccid, pcid); }
	/// <summary>
	/// A single frame can mix types: the heroes go at key 0 as a map and isHitBack at key 1 as a
	/// bool.
	/// </summary>
	public void beginAttact(NHeros heros, bool isHitBack) { call("beginAttact", heros.toMap(), isHitBack); }
	public void pveFightSpoils(int npcId) { call("pveFightSpoils", npcId); }
	public void pveAttackInfo(int npcId, NAttackInfos infos) { call("pveAttackInfo", npcId, infos.toMap()); }
	public void attactInfos(int fid, NAttackInfos infos, NAttackInfos deadOffenses, NAttackInfos deadDefenses) { call("attactInfos", fid, infos.toMap(), deadOffenses.toMap(), deadDefenses.toMap()); }
	public void pveResult(int curNpc, int gold, int oil, NNPCBeFighteds npcs) { call("pveResult", curNpc, gold, oil, npcs.toMap()); }
	/// <summary>
	/// Twelve arguments take keys 0..11. infos sits at key 8, blastBuildings at 9, and the two dead
	/// lists at 10 and 11, and the server reads them by these positions.
	/// </summary>
	public void endAttact(int fid, int stars, int attRenown, int defRenown, int gold, int oil, int maxStoredGold, int maxStoredOil, NAttackInfos infos, NBuildBlast blastBuildings, NAttackInfos deadOffenses, NAttackInfos deadDefenses) { call("endAttact", fid, stars, attRenown, defRenown, gold, oil, maxStoredGold, maxStoredOil, infos.toMap(), blastBuildings.toMap(), deadOffenses.toMap(), deadDefenses.toMap()); }
	public void addObstWall(int bid, int gid, int gIndex, string rscType, int cost, int crystal, int buildTimeMs) { call("addObstWall", bid, gid, gIndex, rscType, cost, crystal, buildTimeMs); }
	public void addObst(int bid, int gid, int gIndex) { call("addObst", bid, gid, gIndex); }
	/// <summary>
	/// Traced example: createBuilding(5, 20, 37, "gold", 300, 0, 60000) gives keys 0..6 holding 5,
	/// 20, 37, "gold", 300, 0 and 60000, plus the name and __uid.
	/// </summary>
	public void createBuilding(int bid, int gid, int gIndex, string rscType, int cost, int crystal, int buildTimeMs) { call("createBuilding", bid, gid, gIndex, rscType, cost, crystal, buildTimeMs); }
	public void downBuildLvl(int bid, int lev) { call("downBuildLvl", bid, lev); }
	public void removeObst(int bid, string rscType, int cost, int crystal, int timeMs, string refundRscType, int refund) { call("removeObst", bid, rscType, cost, crystal, timeMs, refundRscType, refund); }
	/// <summary>
	/// Key order: bid 0, rscType 1, cost 2, crystal 3, timeMs 4, refundRscType 5, refund 6.
	/// removeObst above uses the same layout.
	/// </summary>
	public void removeBuild(int bid, string rscType, int cost, int crystal, int timeMs, string refundRscType, int refund) { call("removeBuild", bid, rscType, cost, crystal, timeMs, refundRscType, refund); }
	public void repairTrap(int bid, string rscType, int cost, int crystal) { call("repairTrap", bid, rscType, cost, crystal); }
	/// <summary>
	/// The wall ids go as one map at key 0 rather than as separate arguments, so the resource
	/// fields follow at keys 1..3.
	/// </summary>
	public void upObstWall(NInts wallBids, string rscType, int cost, int crystal) { call("upObstWall", wallBids.toMap(), rscType, cost, crystal); }
	public void produceArmy(int bid, int gid, int num, string rscType, int resDelta) { call("produceArmy", bid, gid, num, rscType, resDelta); }
	public void replayAttMail(string mcid) { call("replayAttMail", mcid); }
	public void hitBack(string mcid) { call("hitBack", mcid); }
	public void liveHero(int hgid, int crystal) { call("liveHero", hgid, crystal); }
	public void addHeroEnergy(int hgid, int egid, int gold, int oil, int crystal) { call("addHeroEnergy", hgid, egid, gold, oil, crystal); }
	public void donateClanGold(int donateGold, int goldPaid, int crystal) { call("donateClanGold", donateGold, goldPaid, crystal); }
	public void donateClanOil(int donateOil, int oilPaid, int crystal) { call("donateClanOil", donateOil, oilPaid, crystal); }
	public void exitClan(string ccid) { call("exitClan", ccid); }
	public void creatClan(int icon, string name, string desc, string rscType, int cost, int crystal) { call("creatClan", icon, name, desc, rscType, cost, crystal); }
	public void joinInClan(string ccid) { call("joinInClan", ccid); }
	public void viewPlayer(int pid) { call("viewPlayer", pid); }
	public void seeClan(string ccid) { call("seeClan", ccid); }
	public void outClanMember(int pid) { call("outClanMember", pid); }
	public void allotClanPost(int pid, int post) { call("allotClanPost", pid, post); }
	public void searchClan(string name) { call("searchClan", name); }
	public void sendChat(NChat chat) { call("sendChat", chat.toMap()); }
	public void buyCrystalForOpenness(int gems) { call("buyCrystalForOpenness", gems); }
	public void findBeAttactPlayer(string rscType, int cost, int crystal) { call("findBeAttactPlayer", rscType, cost, crystal); }
	/// <summary>
	/// With no arguments, the frame holds only the -1 name and the -2 __uid.
	/// </summary>
	public void goHome() { call("goHome"); }
	public void guidNewPlayer(int guidStep) { call("guidNewPlayer", guidStep); }
	public void buyHero(int hgid, int cost) { call("buyHero", hgid, cost); }
	public void rewardDay(NRewards rewards) { call("rewardDay", rewards.toMap()); }
	public void readNMail(int mid) { call("readNMail", mid); }
	public void sendMail(NMail mail) { call("sendMail", mail.toMap()); }
	public void getNRankUse(int page) { call("getNRankUse", page); }
	public void getNRankUsersByAll(int page) { call("getNRankUsersByAll", page); }
	public void getNRankClan(int page) { call("getNRankClan", page); }
	public void getNRankClanByAll(int page) { call("getNRankClanByAll", page); }
	public void finishGuid(int guidStep) { call("finishGuid", guidStep); }
	public void setPlayerName(string name) { call("setPlayerName", name); }
	public void rename(string name) { call("rename", name); }
	public void randomPlayerName() { call("randomPlayerName"); }
	public void buyShield(int crystalCost, int durationMs) { call("buyShield", crystalCost, durationMs); }
	public void buyOrder(int crystalCost) { call("buyOrder", crystalCost); }
	public void openTreasureBox(int crystalCost, int buyResValue) { call("openTreasureBox", crystalCost, buyResValue); }
	public void buyRes(string resType, int amount, int crystalCost) { call("buyRes", resType, amount, crystalCost); }
	public void createOrderPayMoney(string identifier, string content) { call("createOrderPayMoney", identifier, content); }
	public void buySpell(string rscType, int cost, int crystal, int spellGid) { call("buySpell", rscType, cost, crystal, spellGid); }
	/// <summary>
	/// Here buildTimeMs is at key 4 and crystal at key 5, the reverse of upBuilding on the next
	/// line. A change to either signature moves the values the server reads.
	/// </summary>
	public void upTechnolgy(int techCenterBid, int techGid, string rscType, int cost, int buildTimeMs, int crystal) { call("upTechnolgy", techCenterBid, techGid, rscType, cost, buildTimeMs, crystal); }
	public void upBuilding(int bid, string rscType, int cost, int crystal, int buildTimeMs) { call("upBuilding", bid, rscType, cost, crystal, buildTimeMs); }
	public void finishRemoveObst(int bid, int crystal) { call("finishRemoveObst", bid, crystal); }
	public void finishBuild(int bid, int crystal) { call("finishBuild", bid, crystal); }
	public void addExp(int exp) { call("addExp", exp); }
	public void fastFinishProduceArmy(int bid, int crystal, NProductes produced) { call("fastFinishProduceArmy", bid, crystal, produced.toMap()); }
	public void finishProduceArmy(int bid, NProductes produced) { call("finishProduceArmy", bid, produced.toMap()); }
	/// <summary>
	/// harvestRes sends bid, rscType and amount at keys 0, 1 and 2. The outcome arrives later as
	/// onHarvestRes.
	/// </summary>
	public void harvestRes(int bid, string rscType, int amount) { call("harvestRes", bid, rscType, amount); }
	public void finishUpTech(int bid, int techGid, int crystal) { call("finishUpTech", bid, techGid, crystal); }
	public void deadHero(int hgid) { call("deadHero", hgid); }
	public void lootMerchant(string rscType, int amount) { call("lootMerchant", rscType, amount); }
	public void moveObst(int bid, int gIndex) { call("moveObst", bid, gIndex); }
	/// <summary>
	/// moveBuild sends the building's bid at key 0 and its new gIndex at key 1. moveObst above has
	/// the same shape.
	/// </summary>
	public void moveBuild(int bid, int gIndex) { call("moveBuild", bid, gIndex); }

	// Login, the session's polls and the rest, sent by the start, Main and the panels.
	// A mail poll gives the newest mid the client holds (0: none) and gets the newer ones; chats
	// keep no id on the client, so the server sends each session the chats it hasn't had yet.
	public void loginUPlayer(NUser user) { call("loginUPlayer", user.toMap()); }
	/// <summary>
	/// The heartbeat sends no arguments. Its reply comes to onHeart with an NInt and the status.
	/// </summary>
	public void heart() { call("heart"); }
	public void getAttMails(int lastMid) { call("getAttMails", lastMid); }
	public void getNMails(int lastMid) { call("getNMails", lastMid); }
	public void getNChats() { call("getNChats"); }
	public void getPInfo() { call("getPInfo"); }
	public void getAchievements() { call("getAchievements"); }
	public void refreshHeros() { call("refreshHeros"); }
	public void getOwnClan() { call("getOwnClan"); }
	public void getOwnClanMember() { call("getOwnClanMember"); }
	public void getOwnClanRequest() { call("getOwnClanRequest"); }
	/// <summary>
	/// changeClan puts icon at key 0 and desc at key 1. Unlike most clan calls it names no ccid.
	/// </summary>
	public void changeClan(int icon, string desc) { call("changeClan", icon, desc); }
	public void rewardFirstPay() { call("rewardFirstPay"); }

	/// <summary>
	/// args holds the values exactly as the request method passed them; call converts nothing. A
	/// request with no arguments gives an empty array, so the loop below adds no keys.
	/// </summary>
	void call(string name, params object[] args)
	{
		NewMap frame = new NewMap();
		// The header keys -1 and -2 are negative, so they can never collide with argument keys,
		// which start at 0 whatever the count.
		frame[-1] = name;
		// __uid is read at send time, not at construction. A request sent before login assigns it
		// carries its earlier value, which is 0 for a static int never set.
		frame[-2] = __uid;
		for (int i = 0; i < args.Length; i++)
			frame[i] = args[i];
		// Nothing is returned here, and nothing ties the later reply to this call except its
		// handler name and its place in the reply order.
		chl.send(frame);
	}

	/// <summary>
	/// Runs the handler of every reply that has arrived, in order; called once a frame on the main
	/// thread. A lost connection comes to onDownLine as the go-offline code -9999.
	/// </summary>
	public void pump()
	{
		object reply;
		// The loop runs until receive returns null, so one pump can run many handlers back to
		// back.
		while ((reply = chl.receive()) != null) {
			// A connection failure arrives as an item rather than being thrown, so the loop goes
			// on to any items after it. Any item that is not a Hashtable becomes null through the
			// as cast, and dispatch logs it and drops it.
			if (reply is IOException)
				onDownLine(new ReturnStatus() { succ = -9999, msg = ((IOException)reply).Message });
			else
				dispatch(reply as Hashtable);
		}
	}

	// Each argument is parsed by its message class; a reply that names no handler or has no
	// ReturnStatus is logged and dropped.
	void dispatch(Hashtable reply)
	{
		// Hashtable compares keys with Equals, so the decoded key must be a boxed int. A -1 read
		// back as a long or short would not match, and the reply would be dropped as naming no
		// handler.
		string name = reply == null ? null : reply[-1] as string;
		// GetMethod(string) searches only public methods of the runtime subclass, so the reply's
		// name must match a handler exactly, case included.
		MethodInfo handler = name == null ? null : GetType().GetMethod(name);
		// Testing IsAbstract on the base definition admits only methods declared abstract here,
		// which are the handlers. A reply named after a request method such as goHome, or after
		// pump, is refused instead of run.
		if (handler == null || !handler.GetBaseDefinition().IsAbstract) {
			Debug.LogWarning("CallSeaWarServiceI: reply to no handler: " + name);
			return;
		}
		// Parameter i is built from reply key i, in declared order. For example, onHeart(NInt
		// heat, ReturnStatus val) gets NInt.parse(reply[0]) and ReturnStatus.parse(reply[1]).
		ParameterInfo[] ps = handler.GetParameters();
		object[] args = new object[ps.Length];
		// Every parameter type needs a public static parse that takes one argument. A missing key,
		// or a value at key i that is not a map, reaches parse as null.
		for (int i = 0; i < ps.Length; i++)
			args[i] = ps[i].ParameterType.GetMethod("parse").Invoke(null, new object[] { reply[i] as Hashtable });
		// Only the last argument is checked, which relies on each handler having at least one
		// parameter, as every one declared above does. A null from an earlier parse is passed to
		// the handler unchanged.
		if (args[ps.Length - 1] == null) {
			Debug.LogWarning("CallSeaWarServiceI: reply without a ReturnStatus: " + name);
			return;
		}
		// DoNotWrapExceptions lets an exception thrown inside the handler surface as itself rather
		// than as a TargetInvocationException. The exception leaves pump and ends that drain loop.
		handler.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
	}
}
