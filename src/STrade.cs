/*
 * Runs the trade ships around the island. Each time the object is enabled, the three ships get a
 * random finishPercent, and clicking a ship tries to rob it for gold. A robbery is allowed only
 * after a cooldown kept in PlayerPrefs, whose length depends on the headquarters level, and it
 * then succeeds on a coin flip. Gold won is capped by free storage, added to the headquarters,
 * sent through Net.robShip and animated onto the gold label.
 */
using UnityEngine;
using System;


public class STrade : MonoBehaviour {
    public static STrade self;
    public MyTradeShip tradeShip1;
    public MyTradeShip tradeShip2;
    public MyTradeShip tradeShip3;
    long limitRobTime=60000;
     public STrade() {
         self = this;
     }

    void OnEnable(){
        float finishPercent = NumEx.NextInt(0,100) / 100f;
        tradeShip1.finishPercent = finishPercent;
        finishPercent = NumEx.NextInt(0,100) / 100f;
        tradeShip2.finishPercent = finishPercent;
        finishPercent = NumEx.NextInt(0,100) / 100f;
        tradeShip3.finishPercent = finishPercent;
    }
    void OnClickTradeShip(GameObject go){
        GlVar.setSelectedBuilding(null);
        SFourWayArrow.hide();
        NPanelMain.self().refreshBuildingPoc();

		// The last robbery time is kept in PlayerPrefs as a string, so it survives restarts; the
		// default "0" lets the first click pass.
		long lastRobTime = long.Parse(PlayerPrefs.GetString("LastRobTime", "0"));
		long time = Utl.nowMS();
		
		// Headquarters level 2 or below waits 2000, level 3 waits 10000 and higher levels wait
		// 60000, in the same units as Utl.nowMS.
		if (GlVar.islandInfor.Headquarters.lev <= 2) {
			limitRobTime = 2000;
		} else if (GlVar.islandInfor.Headquarters.lev <= 3) {
			limitRobTime = 10000;
		} else {
			limitRobTime = 60000;
		}
		
		if(time - lastRobTime > limitRobTime){
			// The time is saved before the coin flip, so a failed roll still starts a new
			// cooldown.
			PlayerPrefs.SetString("LastRobTime",time.ToString());
			if(NumEx.NextBool()){
			    //抢劫资源 奇遇事件
				Utl.playSound("aif/collect_diamonds_01", 5.0f, 1);
				string str=Utl.getLocString("RobGoldScuess");
				int tid=0;
				int gold= DBUtl.getJYtoLev(GlVar.islandInfor.lev, out tid)*100;
				str=str.Replace("@gold@",gold.ToString());
                NAlertTxt.add(str,Color.yellow,1f);
                int goldMax,oilMax;
                DBUtl.maxStoreRes(SIsland.self.data, out goldMax, out oilMax);
               // Caps gold at the free room: with goldMax 5000, 4800 stored and 500 won, gold
               // becomes 200. A full store makes it 0 or less, and the full-warehouse message
               // shows instead.
               if (GlVar.islandInfor.gold +gold>goldMax)
                  gold=(int)(goldMax - GlVar.islandInfor.gold);
                if (gold>0) {
                    SIsland.self.headquarters.storageRes("g", gold);
                    Net.robShip("g", gold);
                    SResCollect1.play("g", go.transform, NPanelMain.self().LabelGold.transform, finishPlay);
                    DBPrefsTask.addRobShipTimes(1);//每日任务
                } else {
                    NAlertTxt.add(Utl.getLocString("WarehouseIsFull"),Color.red,1f);
                }       
            }else{
				//未抢到资源,哥布林
				Utl.playSound("aif/goblin_talk_2", 5.0f, 1);
                NAlertTxt.add(Utl.getLocString("RobEmpty"),Color.red,1f);
			}
        }else{
			Utl.playSound("aif/goblin_talk_2", 5.0f, 1);
            NAlertTxt.add(Utl.getLocString("RobEmpty"),Color.red,1f);
		}
    }
    void finishPlay(System.Object obj) {
        NPanelMain.self().refreshRes();
    }
    /// <summary>
    /// Only ships 2 and 3 are toggled; ship 1 stays as it is.
    /// </summary>
    public void showAll(){
        NGUITools.SetActive(tradeShip2.gameObject,true);
        NGUITools.SetActive(tradeShip3.gameObject,true);
    }
    public void hideSome(){
        NGUITools.SetActive(tradeShip2.gameObject,false);
        NGUITools.SetActive(tradeShip3.gameObject,false);
    }
}
