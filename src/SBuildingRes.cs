/*
 * Models a building that produces resources over time and lets the player collect them by
 * clicking. productRes runs every 20 seconds through Invoke. Each run works out the accrued amount
 * from the elapsed time since featureData.beginTime and shows a grey, red or green bubble above
 * the building. A click on a building in the collecRes state runs OnClickCollect. It moves the
 * amount into the island stores, capped by the free space, and reports it to Net. resetProduct
 * then sets progress back to zero here and in the matching GlVar.islandInfor layout cell. onHurt
 * turns each hit's share of hit points into a share of the produced resource and passes the whole
 * units to FBattle.
 */
using UnityEngine;
using System.Collections;
public class SBuildingRes : SBuilding {
	/// <summary>
	/// Invoke takes seconds, so productRes reruns every 20 seconds.
	/// </summary>
	const float prcResRateSec = 20f;//计算资源的的间隔时间，每秒20帧,采集的时候是按这里计算,ms毫秒
	public SBuildingState resCollectPoc=null;
	/// <summary>
	/// Carries the fractional part of robbed resource from one hit to the next, so small hits add
	/// up to whole units.
	/// </summary>
	float robRes = 0;
	/// <summary>
	/// Time in milliseconds when the last hurt effect played, used to play it at most once per 3000
	/// ms.
	/// </summary>
	long onHurtTimes = 0;
	
	
	
	public override void clean ()
	{	
		base.clean ();
		onHurtTimes = 0;
		
		if(resCollectPoc!=null){
			resCollectPoc.hide();
			resCollectPoc = null;
		}
		
		// CancelInvoke with no argument cancels every pending Invoke on this component, which ends
		// the productRes loop.
		CancelInvoke();
	}

	public override void init (int type,int gid,int lev,bool isOffense)
	{
		robRes = 0;

		base.init (type, gid , lev,isOffense);
		
		// Cancelling first keeps a repeated init from running two productRes loops side by side.
		CancelInvoke("productRes");
		// Production only runs in normal mode outside NPC editing; in every other case any
		// existing bubble is removed.
		if(GlVar.gameMode==GameMode.normal && !GlVar.isEditNPC){
			productRes();
		} else{
			if(resCollectPoc!=null){
				resCollectPoc.hide();
				resCollectPoc = null;
			}
		}
		
	}
	//建筑功能数据
	public DBBuildingFeatureRes featureData{
		get{
			// Creates the feature record on first access so callers never get null; the cast below
			// assumes any existing record is a DBBuildingFeatureRes.
			if(data.buildingFeatures==null){
				DBBuildingFeatureRes retData = new DBBuildingFeatureRes();
				data.buildingFeatures = retData;
			}
			return (DBBuildingFeatureRes)data.buildingFeatures;
		}
		set{ data.buildingFeatures = value;}
	}
	/// <summary>
	/// 资源生产线
	/// </summary>
	public void productRes(){
		
		// The next run is scheduled before any early return, so the loop keeps going whatever
		// branch is taken below.
		Invoke("productRes",prcResRateSec);
		
		// In any state other than runing or collecRes, the bubble is hidden and nothing accrues.
		if( data.state != (int)BuildingState.runing && data.state != (int)BuildingState.collecRes)
		{
			if(resCollectPoc!=null){
				resCollectPoc.hide();
				resCollectPoc = null;
			}
			
			return;
		}
		
		// When the matching store is full, a grey bubble is shown and accrual is skipped for this
		// run.
		if(attr.ProducesRscType=="o"){
			if(SIsland.self.isOilFullStorage){
				showCollectRes(Utl.newColor(200,200,200),OnClickCollect);
				return;
			}
		}else if(attr.ProducesRscType=="g"){
			if(SIsland.self.isGoldFullStorage){
				showCollectRes(Utl.newColor(200,200,200),OnClickCollect);
				return;
			}
		}
		
		// At the cap, a red bubble is shown and the building waits in collecRes until it is
		// collected.
		if(featureData.resProc>=attr.ResourceMax){
			showCollectRes(Color.red,OnClickCollect);
			
			data.state = (int)BuildingState.collecRes;	
			
			return;
		}
		
		//计算资源
		float currTime = (Utl.nowMS()-featureData.beginTime);
		float pTime = currTime/(1000*60*60);
		
		if(pTime>0){
			featureData.resProc = (int)(pTime*attr.ResourcePerHour + 0.5f);
			
			//不能超出仓库的保护量上限
						
			featureData.resProc = featureData.resProc>=attr.ResourceMax? attr.ResourceMax : featureData.resProc;
			// The green bubble and the collecRes state only appear once resProc reaches
			// ResourceIconLimit; below that, the amount keeps growing quietly.
			if(featureData.resProc>=attr.ResourceIconLimit){
				showCollectRes(Color.green,OnClickCollect);
				
				data.state = (int)BuildingState.collecRes;					
			}		
		}else{
			// A zero or negative elapsed time restarts production from now.
			resetProduct();
		}
	}
	/// <summary>
	///显示头顶的资源框 
	/// </summary>
	public void showCollectRes(Color color,DelegateWithParam callback)
	{
		// The bubble is created once, 1.5 units above the HUD anchor, and then reused; show only
		// updates its icon type, colour and callback.
		if(resCollectPoc==null){						
			resCollectPoc = SBuildingState.instance(HUDtextAnchor.transform,Vector3.up*1.5f);
		}
		resCollectPoc.show(attr.ProducesRscType,string.Empty,color,callback);
	}
	
	void OnClickCollect(object obj)
	{
		// The state goes back to runing first, so even the full-store early return leaves the
		// building out of collecRes.
		data.state = (int)BuildingState.runing;	
		int goldMax = 0,oilMax = 0;
		DBUtl.maxStoreRes(SIsland.self.data,out goldMax,out oilMax);
		
		if(attr.ProducesRscType=="o"){
			
			// When the store is full, an alert is shown and the method returns without touching
			// resProc, so the bubble and the amount both stay.
			if(SIsland.self.isOilFullStorage){
				NAlertTxt.add(Utl.getLocString("WarehouseIsFull"),Color.red,1.5f);
				return;
			}else if(resCollectPoc!=null){
				resCollectPoc.hide();
				resCollectPoc = null;
			}
			
			long tempRes = featureData.resProc;

			// The amount is capped to the free space. For example, oil 900, maximum 1000 and
			// resProc 300 give tempRes 100.
			if(GlVar.islandInfor.oil + tempRes > oilMax){
				tempRes =  oilMax - GlVar.islandInfor.oil;

			}

			// From the two calls, storageRes takes gold as the first argument and oil as the
			// second.
			SIsland.self.headquarters.storageRes(0,tempRes);
			
			Net.collectRes(data.bid,attr.ProducesRscType,(int) tempRes); 
			
			// A collect animation flies toward the oil label, and finishCollectPlay refreshes the
			// resource display when it ends.
			SResCollect1.play("o",transform,NPanelMain._self.LabelOil.transform,finishCollectPlay);

			if (tempRes > 0)
				NAlertTxt.add(Utl.getLocString("Oil") + "+" + (int)tempRes, Color.yellow, 1.0f);

			int p =(int) ( (featureData.resProc-attr.ResourceIconLimit)/((attr.ResourceMax-attr.ResourceIconLimit)/4.0f) + 0.5f);
			Utl.playSound(attr.CollectEffect,10,2);
			// If this collect filled the store, production is reset here and the grey bubble
			// returns.
			if(SIsland.self.isOilFullStorage){
				resetProduct();
				showCollectRes(Utl.newColor(200,200,200),OnClickCollect);					
				return;
			}
		}else if(attr.ProducesRscType=="g"){
			
			
			if(SIsland.self.isGoldFullStorage){
				NAlertTxt.add(Utl.getLocString("WarehouseIsFull"),Color.red,1.5f);
				return;
			}else if(resCollectPoc!=null){
				resCollectPoc.hide();
				resCollectPoc = null;
			}
			
			long tempRes = featureData.resProc;

			if(GlVar.islandInfor.gold + tempRes > goldMax){
				tempRes =  goldMax - GlVar.islandInfor.gold;

			}
			SIsland.self.headquarters.storageRes(tempRes,0);

			Net.collectRes(data.bid,attr.ProducesRscType,(int) tempRes); 

			SResCollect1.play("g",transform,NPanelMain._self.LabelGold.transform,finishCollectPlay);

			if (tempRes > 0)
				NAlertTxt.add(Utl.getLocString("Gold") + "+" + (int)tempRes, Color.yellow, 1.0f);


			int p =(int) ( (featureData.resProc-attr.ResourceIconLimit)/((attr.ResourceMax-attr.ResourceIconLimit)/4.0f) + 0.5f);
			Utl.playSound(attr.CollectEffect,10,2);
			if(SIsland.self.isGoldFullStorage){
				resetProduct();
				showCollectRes(Utl.newColor(200,200,200),OnClickCollect);				
				return;
			}
		}

						
		// After a normal collect, production restarts from zero and productRes runs at once, so
		// the bubble state is worked out again straight away.
		resetProduct();
			
		// The pending run is cancelled because productRes schedules its own next call.
		CancelInvoke("productRes");
		productRes();
		NPanelMain.self().refreshBuildingPoc();
	}
	void finishCollectPlay(object obj)
	{
		NPanelMain._self.refreshRes();
		
	}
	/// <summary>
	/// 重置生产时间
	/// </summary>
	void resetProduct()
	{
		// Sets progress to zero, restarts the clock from now and returns the building to runing.
		featureData.resProc = 0;
		featureData.beginTime = Utl.nowMS();
		data.state = (int)BuildingState.runing;
		
		// 设置 IslandInfor
		
		DBIslandGridCell tempInfor = null;
		// Finds the layout cell with the same bid and mirrors the reset into it, creating its
		// feature record if needed; it stops at the first match.
		foreach ( DictionaryEntry de in GlVar.islandInfor.layoutOfDock ) {
			tempInfor = (DBIslandGridCell)de.Value ;
			if(tempInfor!=null && tempInfor.bid == data.bid){			
				if(tempInfor.buildingFeatures == null){
					tempInfor.buildingFeatures = new DBBuildingFeatureRes();						
				}
				((DBBuildingFeatureRes)tempInfor.buildingFeatures).resProc = 0;
				((DBBuildingFeatureRes)tempInfor.buildingFeatures).beginTime = Utl.nowMS();
				tempInfor.state = (int)BuildingState.runing;
				GlVar.islandInfor.layoutOfDock[de.Key] = tempInfor;
				break;
			}
		}
	}
	public override void doOnClick ()
	{
		// Clicks are ignored entirely while editing NPCs.
		if (GlVar.isEditNPC)
		{
			return ;
		}
		base.doOnClick ();
		
		// Clicking collects only when the building is waiting in collecRes.
		if(data.state == (int)BuildingState.collecRes){
			OnClickCollect(null);
		}
		
		
	}
	/// <summary>
	/// 受到攻击
	/// </summary>
	/// <param name="hurt">Hurt.</param>
	public override void onHurt (int hurt)
	{
		if(isDead){
			return;
		}
		
		// Nothing can be robbed while resProc is zero, so hits on an empty building only pass on
		// to base.onHurt.
		if(featureData.resProc>0){
			//没3秒播放一次 7影响性能 有X树林受到攻击时，会把资源全部掉落。
			if(Utl.nowMS() - onHurtTimes>3000){
				onHurtTimes = Utl.nowMS();
				
				//扣资源时粒子效果
				if(DBUtl.isGold(attr.ProducesRscType))
				{
					SCollectRes.play(transform.position + Vector3.up,"g", 4);
				}
				else if(DBUtl.isOil(attr.ProducesRscType))
				{
					SCollectRes.play(transform.position + Vector3.up,"o", 4);
				}
				
				Utl.playSound(attr.CollectEffect,5,1);
				
					
			}			
			
			if((hurt > 0) && (currHP>0)){
								
				// Damage is capped to the remaining HP, so the share counts only hit points that
				// are really lost.
				if(currHP-hurt<0){
					hurt = currHP;
				}
				
				// The robbed share is damage over maximum HP. For example, 50 damage on 500
				// Hitpoints is 0.1; with resProc 300, that adds 30 to robRes.
				float rate = (float)hurt/attr.Hitpoints;
				rate = rate>1? 1:rate;
				
				robRes += (featureData.resProc*rate);
				// The 0.1 tolerance lets 0.95 count as one unit. Whole units go to FBattle and the
				// rest is kept: robRes 2.95 gives 3 units robbed and leaves -0.05.
				if(robRes+0.1f>=1){
					FBattle.self.robRes(attr.ProducesRscType,((long)(robRes+0.1f)));								
					robRes = robRes - ((long)(robRes+0.1f));
				}
				
			}
		}
		
		
		
		// base.onHurt runs after the robbing, so currHP above is still the value from before this
		// hit.
		base.onHurt (hurt);
		
		
	
		
	}
}
