/*
 * Shows a seven-day login reward panel and, when its button is clicked, grants the current day's
 * reward. init sets currDay from a day count, and refreshPanel builds one award cell per entry
 * from activity group 2. Each cell is labelled as already taken when its position comes before
 * currDay. The click handler looks up that day's reward record, adds each positive award to the
 * game state, and sends the whole list through Net.rewardDay. It then hides the panel and
 * refreshes the main panel if one exists.
 */
using UnityEngine;
using System;
using System.Collections;
using ServiceClientBuilder;

/// <summary>
/// The panel is fetched through NPanelManager under the name in pName, and it reads its day only
/// from init. init should therefore run before refreshPanel, or the day label and the taken markers
/// use the default day 1.
/// </summary>
public class NPanelLoginAward : NAbsPanel {
    public const string pName = "PanelLoginAward";

    public UITable tableContent;

    // 内容标签
    public UILabel LabelContent;

    // 奖励物品列表
    public UITable tableAward;

    // 第X天
    public UILabel lbTheDay;

    // "收 下"按钮
    public GameObject ButtonProc;

    /// <summary>
    /// Set to the first activity of group 2 in refreshPanel and used only for the description text.
    /// </summary>
    private DBActivity data;
	/// <summary>
	/// A running count of the cells built so far. initAwards advances it, so each cell learns its
	/// 1-based position from it.
	/// </summary>
	private int awardIndex;
    /// <summary>
    /// Always in 1..7 after init. It drives the day label, the taken markers and which reward
    /// record gets claimed.
    /// </summary>
    private int currDay = 1;
    
    public static NPanelLoginAward self(){
        return NPanelManager.getPanel(pName) as NPanelLoginAward;
    }

    public override void procNetwork(OnNetWorkData data){

    }

    /// <summary>
    /// Maps any day count onto a 1..7 cycle. The modulo gives 0 for multiples of 7, and the next
    /// line turns that into 7. For example, day 8 gives 1, day 14 gives 7 and day 3 stays 3.
    /// </summary>
    public void init(int day)
    {
        currDay = day % 7;
        currDay = currDay == 0 ? 7 : currDay;
    }

    public override void refreshPanel(){
        // The list must hold at least one entry, because index 0 is read without a check.
        ArrayList listA = null;
        listA = DBCFActivity.getListByGid(2);
        data = (DBActivity)listA[0];
	    LabelContent.text = Utl.getLocString(data.DesKey);
		// Must be reset before resetList, because initAwards increments it for each cell. Without
		// the reset, a second refresh would number the cells from where the last one stopped.
		awardIndex = 0;
        // Builds one NCellAwardGroup per entry in listA from the cellAwardGroup prefab, with
        // initAwards as the callback that fills each cell.
        resetList(tableAward,Utl.loadGobj("prefab/ui/cell/cellAwardGroup"),listA,
                  typeof(NCellAwardGroup),new InitCellDelegate(initAwards));
        
        listA.Clear();
        listA = null;
		tableAward.repositionNow = true;
		// Resets the outer table's layout half a second later, after the award table has had time
		// to lay out its new cells.
		Invoke("reposition",0.5f);

        string theDay = Utl.getLocString("TheDay");
        // Puts currDay in place of the @Num@ token in the localized "TheDay" text.
        theDay = theDay.Replace("@Num@",currDay.ToString());
        lbTheDay.text = theDay;
    }

    private void reposition(){
        tableContent.resetPosition();
        tableContent.repositionNow = true;
    }

    /// <summary>
    /// Called once per cell in list order. The incremented awardIndex gives the day number for the
    /// localized "LoginAwardEachDay" text.
    /// </summary>
    private void initAwards(GameObject go,object obj){
        awardIndex++;
		NCellAwardGroup cell = go.GetComponent<NCellAwardGroup>();
		string strTemp = string.Empty;
		strTemp = Utl.getLocString("LoginAwardEachDay");
		strTemp = strTemp.Replace("@Num@",awardIndex.ToString());
        // Cells for days before currDay get a green "AcceptedPrize" suffix in colour markup. With
        // currDay 3, cells 1 and 2 are marked and cells 3 to 7 are not.
        if(awardIndex < currDay)
        {
            strTemp = PStr.begin().a(strTemp).a("[00ff00](").a(Utl.getLocString("AcceptedPrize")).a(")[-]").end();
        }
        cell.init(strTemp,(DBActivity)obj);
    }

    private void OnClickButtonProc(){
        // Finds the reward record for currDay. If there is none, nothing is granted, but the panel
        // still closes below.
        DBActivity actData = DBCFActivity.getByLoginDay(currDay);
        if(actData != null)
        {
            // Clears the pending login-reward flag before any reward is applied.
            GlVar.userInfor.needLoginReward = false;
            
            NHotWheel.showImm();
            // Collects one NReward per positive award field in this record. The same list is later
            // passed to Net.rewardDay.
            NRewards rewards = new NRewards();
            rewards.lists = new ArrayList();
            if(actData.GoldAward > 0)
            {
                NReward protoReward = new NReward();
                protoReward.type = 3;
                protoReward.val = actData.GoldAward;// 数量
                rewards.lists.Add(protoReward);
                
                // The gold and oil totals are kept both in GlVar.islandInfor and in
                // SIsland.self.data. Both copies are raised by the same amount.
                GlVar.islandInfor.gold += actData.GoldAward;
                SIsland.self.data.gold += actData.GoldAward;
                
                string strTemp = PStr.begin().a(Utl.getLocString("Gold")).a("+").a(actData.GoldAward.ToString()).end();
                NAlertTxt.add(strTemp,Color.yellow,1f);
            }
            if(actData.OilAward > 0)
            {
                NReward protoReward = new NReward();
                protoReward.type = 4;
                protoReward.val = actData.OilAward;// 数量
                rewards.lists.Add(protoReward);
                
                GlVar.islandInfor.oil += actData.OilAward;
                SIsland.self.data.oil += actData.OilAward;
                
                string strTemp = PStr.begin().a(Utl.getLocString("Oil")).a("+").a(actData.OilAward.ToString()).end();
                NAlertTxt.add(strTemp,Color.yellow,1f);
            }
            if(actData.GemAward > 0)
            {
                NReward protoReward = new NReward();
                protoReward.type = 2;
                protoReward.val = actData.GemAward;// 数量
                rewards.lists.Add(protoReward);
                
                GlVar.userInfor.crystal += actData.GemAward;
                
                string strTemp = PStr.begin().a(Utl.getLocString("Gem")).a("+").a(actData.GemAward.ToString()).end(); 
                NAlertTxt.add(strTemp,Color.yellow,1f);
            }
            // The ship reward is added to the list even when no building matches. In that case
            // bcid stays unset and no ship is placed locally.
            if(actData.ShipNumAward > 0)
            {
                NReward protoReward = new NReward();
                protoReward.gid = actData.ShipIDAward;
                protoReward.type = 5;
                protoReward.val = actData.ShipNumAward;
                DBIslandUnit shipData = new DBIslandUnit();
                int buildNum = SIsland.self.buildings.Count;
                SBuilding node = null;
                // Looks for the first building whose gid is 3, casts it to SBuildingArsenal and
                // gives it the ships. The break stops the loop at that first match.
                for (int i = 0; i < buildNum; ++i) {
                    node = SIsland.self.buildings[i] as SBuilding;
                    if(node.data.gid == 3)
                    {
                        protoReward.bcid = node.data.bid;
                        shipData.bid = node.data.bid;
                        shipData.gid = actData.ShipIDAward;
                        shipData.num = actData.ShipNumAward;
                        // The ship level comes from DBUtl.shipTechLev for the ship's gid, called
                        // with true.
                        shipData.lev = DBUtl.shipTechLev(shipData.gid, true);
                        SBuildingArsenal army = (SBuildingArsenal)node;
                        army.refreshShip(shipData.gid,shipData.bid,shipData.num);
                        DBUtl.refreshIslandInfor(shipData);
                        break;
                    }
                }
                rewards.lists.Add(protoReward);

                string strTemp = PStr.begin().a(DBUtl.getShipName(actData.ShipIDAward)).a("+").a(actData.ShipNumAward.ToString()).end(); 
                NAlertTxt.add(strTemp,Color.yellow,1f);
            }
            if(actData.BuilderAward > 0)
            {
                NReward protoReward = new NReward();
                protoReward.type = 6;
                protoReward.val = actData.BuilderAward;// 数量
                rewards.lists.Add(protoReward);
                
                GlVar.userInfor.maxOrderNum += actData.BuilderAward;
                
                string strTemp = PStr.begin().a(Utl.getLocString("Worker")).a("+").a(actData.BuilderAward.ToString()).end();
                NAlertTxt.add(strTemp,Color.yellow,1f);
            }
            if(actData.Skill1Award > 0)
            {
                NReward protoReward = new NReward();
                protoReward.gid = 3000;
                protoReward.type = 7;
                protoReward.val = actData.Skill1Award;// 数量
                rewards.lists.Add(protoReward);
                
                // Skill counts are stored as encoded bytes in a map keyed by skill gid. The count
                // is decoded, the award is added, and the result is encoded again into both the
                // GlVar and SIsland maps. Skills 3001 and 3002 below follow the same steps.
                int curVal = Utl.bio2Int(MapEx.getBytes(GlVar.islandInfor.skills, 3000));
                GlVar.islandInfor.skills[3000] = Utl.int2Bio(curVal + actData.Skill1Award);
                SIsland.self.data.skills[3000] = Utl.int2Bio(curVal + actData.Skill1Award);
                
                string strTemp = PStr.begin().a(Utl.getLocString("AirRaidMagic")).a("+").a(actData.Skill1Award.ToString()).end();
                NAlertTxt.add(strTemp,Color.yellow,1f);
            }
            if(actData.Skill2Award > 0)
            {
                NReward protoReward = new NReward();
                protoReward.gid = 3001;
                protoReward.type = 7;
                protoReward.val = actData.Skill2Award;// 数量
                rewards.lists.Add(protoReward);
                
                int curVal = Utl.bio2Int(MapEx.getBytes(GlVar.islandInfor.skills, 3001));
                GlVar.islandInfor.skills[3001] = Utl.int2Bio(curVal + actData.Skill2Award);
                SIsland.self.data.skills[3001] = Utl.int2Bio(curVal + actData.Skill2Award);
                
                string strTemp = PStr.begin().a(Utl.getLocString("CureMagic")).a("+").a(actData.Skill2Award.ToString()).end(); 
                NAlertTxt.add(strTemp,Color.yellow,1f);
            }
            if(actData.Skill3Award > 0)
            {
                NReward protoReward = new NReward();
                protoReward.gid = 3002;
                protoReward.type = 7;
                protoReward.val = actData.Skill3Award;// 数量
                rewards.lists.Add(protoReward);
                
                int curVal = Utl.bio2Int(MapEx.getBytes(GlVar.islandInfor.skills, 3002));
                GlVar.islandInfor.skills[3002] = Utl.int2Bio(curVal + actData.Skill3Award);
                SIsland.self.data.skills[3002] = Utl.int2Bio(curVal + actData.Skill3Award);
                
                string strTemp = PStr.begin().a(Utl.getLocString("WildMagic")).a("+").a(actData.Skill3Award.ToString()).end(); 
                NAlertTxt.add(strTemp,Color.yellow,1f);
            }
            if(actData.PieceHitpoints > 0)
            {
                NReward protoReward = new NReward();
                protoReward.gid = 1;
                protoReward.type = 9;
                protoReward.val = actData.PieceHitpoints;// 数量
                rewards.lists.Add(protoReward);
                
                // A missing entry for hero piece 1 is created with gid 1 and a count of 0 before
                // the award is added. The record is then written back and the user data is saved.
                // Pieces 2 and 3 below repeat this with their own gid.
                object objPieces = GlVar.userInfor.heroPatchs[1];
                DBHeroPatch heroPiece = null;
                if(objPieces == null)
                {
                    heroPiece = new DBHeroPatch();
                    heroPiece.gid = 1;
                }
                else
                {
                    heroPiece = (DBHeroPatch)objPieces;
                }
                heroPiece.num += actData.PieceHitpoints;
                GlVar.userInfor.heroPatchs[1] = heroPiece;
                DBUtl.saveUser(GlVar.userInfor);
                string strTemp = PStr.begin().a(Utl.getLocString("PieceHitpoints")).a("+").a(actData.PieceHitpoints.ToString()).end();
                NAlertTxt.add(strTemp,Color.yellow,1f);
            }
            if(actData.PieceDamage > 0)
            {
                NReward protoReward = new NReward();
                protoReward.gid = 2;
                protoReward.type = 9;
                protoReward.val = actData.PieceDamage;// 数量
                rewards.lists.Add(protoReward);
                
                object objPieces = GlVar.userInfor.heroPatchs[2];
                DBHeroPatch heroPiece = null;
                if(objPieces == null)
                {
                    heroPiece = new DBHeroPatch();
                    heroPiece.gid = 2;
                }
                else
                {
                    heroPiece = (DBHeroPatch)objPieces;
                }
                heroPiece.num += actData.PieceDamage;
                GlVar.userInfor.heroPatchs[2] = heroPiece;
                DBUtl.saveUser(GlVar.userInfor);
                string strTemp = PStr.begin().a(Utl.getLocString("PieceDamage")).a("+").a(actData.PieceDamage.ToString()).end();
                NAlertTxt.add(strTemp,Color.yellow,1f);
            }
            if(actData.PieceAttackSpeed > 0)
            {
                NReward protoReward = new NReward();
                protoReward.gid = 3;
                protoReward.type = 9;
                protoReward.val = actData.PieceAttackSpeed;// 数量
                rewards.lists.Add(protoReward);
                
                object objPieces = GlVar.userInfor.heroPatchs[3];
                DBHeroPatch heroPiece = null;
                if(objPieces == null)
                {
                    heroPiece = new DBHeroPatch();
                    heroPiece.gid = 3;
                }
                else
                {
                    heroPiece = (DBHeroPatch)objPieces;
                }
                heroPiece.num += actData.PieceAttackSpeed;
                GlVar.userInfor.heroPatchs[3] = heroPiece;
                DBUtl.saveUser(GlVar.userInfor);
                string strTemp = PStr.begin().a(Utl.getLocString("PieceAttackSpeed")).a("+").a(actData.PieceAttackSpeed.ToString()).end();
                NAlertTxt.add(strTemp,Color.yellow,1f);
            }
            
            // All rewards have already been applied locally by this point. The list is sent once,
            // then cleared and released.
            Net.rewardDay(rewards);
            rewards.lists.Clear();
            rewards.lists = null;
            rewards = null;
        }
        // Runs whether or not a reward record was found. It closes the panel, hides the NHotWheel
        // shown at the start, and redraws the main panel so it shows the new totals.
        hidePanel();
        NHotWheel.hide();
        if(NPanelMain._self != null){
            NPanelMain._self.refreshPanel();
        }
    }
}
