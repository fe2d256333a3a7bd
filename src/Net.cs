using System.Security.Cryptography;
using System.Text;
using ServiceClientBuilder;

/// <summary>
/// The game's calls to its server. Each request goes to service, whose handlers take the replies.
/// While there is no connection a request is dropped without a word: offline play (the tutorial,
/// taste mode) runs the same code.
/// </summary>
public static class Net
{
	static readonly TcpChannel chl = new TcpChannel();

	/// <summary>
	/// The requests and reply handlers; also for the calls this class doesn't forward (heart, the
	/// mail and chat polls, ...).
	/// </summary>
	public static readonly SeaWarServiceImp service = new SeaWarServiceImp(chl);

	/// <summary>
	/// (Re)connects to the gate in Cfg's settings; false, and logged, when that fails.
	/// </summary>
	public static bool connect()
	{
		return chl.connect(Cfg.self.gateHost, Cfg.self.gatePort);
	}

	/// <summary>
	/// Runs the handlers of the replies that have come; Main calls it every frame. Replies wait
	/// while no panel is on top, since every handler tells the top panel.
	/// </summary>
	public static void update()
	{
		if (NPanelManager.topPanel != null)
			service.pump();
	}

	/// <summary>
	/// Ends the connection; replies not handled yet are dropped.
	/// </summary>
	public static void close()
	{
		chl.close();
	}

	/// <summary>
	/// The signature of a payment relay call: a hash of its kind and the session key, which the
	/// server also holds.
	/// </summary>
	public static string sign(string kind)
	{
		byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(kind + ":" + CallSeaWarServiceI.__uid));
		return System.Convert.ToBase64String(hash);
	}

	/// <summary>
	/// Logs in the account uid (a platform's uid, or the device's for a guest).
	/// </summary>
	public static void loginUPlayer(string uid)
	{
		service.loginUPlayer(new NUser() { uid = uid, uuid = Utl.uuid() });
	}

	/// <summary>
	/// NChat has no field for voice, so a voice message goes without its sound.
	/// </summary>
	public static void sendChat(DBChatMsg msg)
	{
		NChat chat = new NChat();
		chat.uuid = NumEx.stringToInt(msg.uid1);
		chat.type = msg.type;
		chat.content = msg.msg;
		chat.fromPName = msg.uname1;
		chat.toPName = msg.uname2;
		service.sendChat(chat);
	}

	/// <summary>
	/// Brings a dead hero back: when its cool-down is over (crystal 0) or at once for crystal.
	/// </summary>
	public static void renewHero(int hgid, int crystal = 0)
	{
		service.liveHero(hgid, crystal);
	}

	// Buildings, walls and obstacles. Times are in ms.
	public static void createBuilding(int bid, int gid, int gIndex, string rscType, int cost, int crystal, int buildTimeMs) { service.createBuilding(bid, gid, gIndex, rscType, cost, crystal, buildTimeMs); }
	public static void addWall(int bid, int gid, int gIndex, string rscType, int cost, int crystal, int buildTimeMs) { service.addObstWall(bid, gid, gIndex, rscType, cost, crystal, buildTimeMs); }
	public static void addObs(int bid, int gid, int gIndex) { service.addObst(bid, gid, gIndex); }
	public static void upgradeBuilding(int bid, string rscType, int cost, int crystal, int buildTimeMs) { service.upBuilding(bid, rscType, cost, crystal, buildTimeMs); }
	public static void upWall(NInts wallBids, string rscType, int cost, int crystal) { service.upObstWall(wallBids, rscType, cost, crystal); }
	public static void finishBuild(int bid, int crystal) { service.finishBuild(bid, crystal); }
	public static void finishRmObs(int bid, int crystal) { service.finishRemoveObst(bid, crystal); }
	public static void setBuildingLev(int bid, int lev) { service.downBuildLvl(bid, lev); }
	public static void removeBuilding(int bid, string rscType, int cost, int crystal, int timeMs, string refundRscType, int refund) { service.removeBuild(bid, rscType, cost, crystal, timeMs, refundRscType, refund); }
	public static void rmObs(int bid, string rscType, int cost, int crystal, int timeMs, string refundRscType, int refund) { service.removeObst(bid, rscType, cost, crystal, timeMs, refundRscType, refund); }
	public static void moveBuild(int bid, int gIndex) { service.moveBuild(bid, gIndex); }
	public static void moveWallObs(int bid, int gIndex) { service.moveObst(bid, gIndex); }
	public static void repairTrap(int bid, string rscType, int cost, int crystal) { service.repairTrap(bid, rscType, cost, crystal); }
	public static void collectRes(int bid, string rscType, int amount) { service.harvestRes(bid, rscType, amount); }
	public static void produceArmy(int bid, int gid, int num, string rscType, int resDelta) { service.produceArmy(bid, gid, num, rscType, resDelta); }
	public static void finishProduceArmy(int bid, NProductes produced) { service.finishProduceArmy(bid, produced); }
	public static void fastFinishProductArmy(int bid, int crystal, NProductes produced) { service.fastFinishProduceArmy(bid, crystal, produced); }
	public static void upgradeTech(int techCenterBid, int techGid, string rscType, int cost, int buildTimeMs, int crystal) { service.upTechnolgy(techCenterBid, techGid, rscType, cost, buildTimeMs, crystal); }
	public static void finishUpTech(int bid, int techGid, int crystal) { service.finishUpTech(bid, techGid, crystal); }
	public static void buySkill(string rscType, int cost, int crystal, int spellGid) { service.buySpell(rscType, cost, crystal, spellGid); }
	public static void addExp(int exp) { service.addExp(exp); }

	// Battles and replays.
	public static void findBeAttactPlayer(string rscType, int cost, int crystal) { service.findBeAttactPlayer(rscType, cost, crystal); }
	public static void beginAttact(NHeros heros, bool isHitBack) { service.beginAttact(heros, isHitBack); }
	public static void attackInfor(int fid, NAttackInfos infos, NAttackInfos deadOffenses, NAttackInfos deadDefenses) { service.attactInfos(fid, infos, deadOffenses, deadDefenses); }
	public static void endAttack(int fid, int stars, int attRenown, int defRenown, int gold, int oil, int maxStoredGold, int maxStoredOil, NAttackInfos infos, NBuildBlast blastBuildings, NAttackInfos deadOffenses, NAttackInfos deadDefenses) { service.endAttact(fid, stars, attRenown, defRenown, gold, oil, maxStoredGold, maxStoredOil, infos, blastBuildings, deadOffenses, deadDefenses); }
	public static void pveAttackInfo(int npcId, NAttackInfos infos) { service.pveAttackInfo(npcId, infos); }
	public static void pveResult(int curNpc, int gold, int oil, NNPCBeFighteds npcs) { service.pveResult(curNpc, gold, oil, npcs); }
	public static void pveFightSpoils(int npcId) { service.pveFightSpoils(npcId); }
	public static void goHome() { service.goHome(); }
	public static void replayReport(string mcid) { service.replayAttMail(mcid); }
	public static void hitBack(string mcid) { service.hitBack(mcid); }
	public static void robShip(string rscType, int amount) { service.lootMerchant(rscType, amount); }

	// Heroes.
	public static void buyHero(int hgid, int cost) { service.buyHero(hgid, cost); }
	public static void deadHero(int hgid) { service.deadHero(hgid); }
	public static void addHeroEnergy(int hgid, int egid, int gold, int oil, int crystal) { service.addHeroEnergy(hgid, egid, gold, oil, crystal); }

	// Player, shop and rewards.
	public static void setPlayerName(string name) { service.setPlayerName(name); }
	public static void rename(string name) { service.rename(name); }
	public static void randomName() { service.randomPlayerName(); }
	public static void guidNewPlayer(int guidStep) { service.guidNewPlayer(guidStep); }
	public static void finishGuid(int guidStep) { service.finishGuid(guidStep); }
	public static void buyRes(string resType, int amount, int crystalCost) { service.buyRes(resType, amount, crystalCost); }
	public static void buyOrder(int crystalCost) { service.buyOrder(crystalCost); }
	public static void buyProtectTime(int crystalCost, int durationMs) { service.buyShield(crystalCost, durationMs); }
	public static void buyTreasureBox(int crystalCost, int buyResValue) { service.openTreasureBox(crystalCost, buyResValue); }
	public static void createPayOrder(string identifier, string content) { service.createOrderPayMoney(identifier, content); }
	public static void buyCrystalForOpenness(int gems) { service.buyCrystalForOpenness(gems); }
	public static void rewardDay(NRewards rewards) { service.rewardDay(rewards); }
	public static void achievementReward(int localId, int nextLocalId, NRewards rewards) { service.achievementReward(localId, nextLocalId, rewards); }
	public static void dayTasksReward(int localId, NRewards rewards) { service.dayTasksReward(localId, rewards); }

	// Mail, ranking and alliances.
	public static void readMail(int mid) { service.readNMail(mid); }
	public static void sendMail(NMail mail) { service.sendMail(mail); }
	public static void getRanksPlayer(int page) { service.getNRankUse(page); }
	public static void getRanksAll(int page) { service.getNRankUsersByAll(page); }
	public static void getRankClan(int page) { service.getNRankClan(page); }
	public static void getRankAllClan(int page) { service.getNRankClanByAll(page); }
	public static void visitPlayer(int pid) { service.viewPlayer(pid); }
	public static void createClan(int icon, string name, string desc, string rscType, int cost, int crystal) { service.creatClan(icon, name, desc, rscType, cost, crystal); }
	public static void searchClan(string name) { service.searchClan(name); }
	public static void visitClan(string ccid) { service.seeClan(ccid); }
	public static void joinInClan(string ccid) { service.joinInClan(ccid); }
	public static void exitClan(string ccid) { service.exitClan(ccid); }
	public static void acceptAllianceJoinIn(string ccid, int pcid) { service.acceptJoinIn(ccid, pcid); }
	public static void refuseAllianceJoinIn(string ccid, int pcid) { service.refuseJoinIn(ccid, pcid); }
	public static void rmAllianceMem(int pid) { service.outClanMember(pid); }
	public static void setAlliancePost(int pid, int post) { service.allotClanPost(pid, post); }
	public static void donateClanGold(int donateGold, int goldPaid, int crystal) { service.donateClanGold(donateGold, goldPaid, crystal); }
	public static void donateClanOil(int donateOil, int oilPaid, int crystal) { service.donateClanOil(donateOil, oilPaid, crystal); }
}
