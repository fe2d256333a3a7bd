/*
 * Runs a timed unit upgrade inside a building, one at a time. begainUpgradeTech stores the unit
 * GID and a finish time in the feature data, saves the island and starts upgradingTech. That
 * method redraws the progress bar every second through Invoke until the finish time passes, then
 * calls finishUpgradeTech. finishUpgradeTech raises the level stored in techMapShip and clears the
 * current upgrade. init and onFinishRepair restart the loop so an upgrade that is still running
 * carries on.
 */
using UnityEngine;

public class SBuildingTechCenter : SBuilding{	
	public override void init (int type,int gid,int lev,bool isOffense)
	{
		base.init (type, gid , lev,isOffense);

		// Cancelled first so a repeated init does not stack two loops.
		CancelInvoke("upgradingTech");

		// The loop does not start while the building itself is upgrading or repairing;
		// onFinishRepair starts it later.
		if(GlVar.gameMode == GameMode.normal 
		   && data.state != (int)BuildingState.upgrading 
		   && data.state!= (int)BuildingState.repairing)
		{
			upgradingTech();
			
		}
	}
	
	public DBBuildingFeatureTech featureData{
		get{
			if(data.buildingFeatures==null){
				data.buildingFeatures = new DBBuildingFeatureTech();
				
			}
			return (DBBuildingFeatureTech)(data.buildingFeatures);
		}
	}
	/// <summary>
	/// 开始升级兵种
	/// </summary>
	public void begainUpgradeTech(DBWarUnit tech){
		
		
		DBBuildingFeatureTech tempFeatureData = featureData;
		if(tempFeatureData == null){
			tempFeatureData = new DBBuildingFeatureTech();
			
		}
		
		// The build time comes from the next level's record. Ticks are 100 ns, so dividing by
		// 10000 gives milliseconds.
		DBWarUnit currUpTech = DBCFWarUnit.getbyGIDAndLev(tech.GID,tech.Lev+1);
		tempFeatureData.currUpTechGid = tech.GID;
		tempFeatureData.finishUpgradeTime = Utl.now().AddMinutes(currUpTech.BuildTimeM).Ticks/10000;//结束升级时间点
		data.buildingFeatures = tempFeatureData;
		
		
		DBUtl.refreshIslandInfor(this.data);
		DBUtl.saveIsland(GlVar.islandInfor);
		
		upgradingTech();
	}
	/// <summary>
	/// 正处于升级兵种过程中
	/// </summary>
	public void upgradingTech(){
		DBBuildingFeatureTech tempFeatureData = featureData;
		// A GID of zero or below means no upgrade is in progress.
		if(tempFeatureData==null || tempFeatureData.currUpTechGid<=0){
			return;
		}
		
		
		long outTime = tempFeatureData.finishUpgradeTime - Utl.nowMS();
		if(outTime<0){
			
			finishUpgradeTech();
			return;
		}
		
		// A missing entry counts as level 0 here, so the record looked up is level 1.
		int oldLev = tempFeatureData.techMapShip[tempFeatureData.currUpTechGid]==null? 0:(int)tempFeatureData.techMapShip[tempFeatureData.currUpTechGid];
		
		
		DBWarUnit currUpTech = DBCFWarUnit.getbyGIDAndLev(tempFeatureData.currUpTechGid,oldLev + 1);
		
		
		string icon = "ShipIcon_" + currUpTech.Icon;
		
		
		
		// 头部进度条 （建造时间，加速花费）
		float rate = 0;
		if(currUpTech.BuildTimeM == 0)
		{
			rate = 0;
		}
		else
		{
			// Progress is the elapsed part of the total time. For example, BuildTimeM 10 is
			// 600,000 ms, and with 150,000 ms left the rate is 0.75.
			rate = 1 - (float)outTime/(currUpTech.BuildTimeM*60*1000f);
		}
		 
				
		lifeBar.show(rate,icon);
		lifeBar.label.text =  DateEx.ToTime(outTime );
		
		
		// Repeats each second until the finish time has passed.
		Invoke("upgradingTech",1);
		
	}
	
	/// <summary>
	/// 完成兵种升级
	/// </summary>
	public void finishUpgradeTech(int crystal = 0){
		hiddenLifeBar();
		
		DBBuildingFeatureTech tempFeatureData = featureData;
		
		// A positive crystal amount is deducted from the user and saved before the finish is
		// reported.
		if(crystal>0)
		{
			//扣除水晶
			GlVar.userInfor.crystal -= crystal;
			DBUtl.saveUser(GlVar.userInfor);
		}
		
		Net.finishUpTech(data.bid,tempFeatureData.currUpTechGid,crystal);
		
		//更新升级数据
		int oldLev = tempFeatureData.techMapShip[tempFeatureData.currUpTechGid] == null ? 1 : (int)tempFeatureData.techMapShip[tempFeatureData.currUpTechGid];
		oldLev = oldLev <= 0 ? 1 : oldLev;
		tempFeatureData.techMapShip[tempFeatureData.currUpTechGid] = oldLev +1;
		// Clearing the GID makes any later upgradingTech call return at once.
		tempFeatureData.currUpTechGid = 0;
		tempFeatureData.finishUpgradeTime = 0;
		
		
		DBUtl.refreshIslandInfor(this.data);
	}
	
	/// <summary>
	/// 完成lifebar的 修复
	/// </summary>
	public override void onFinishRepair ()
	{
		base.onFinishRepair ();
		//检查是否升级中
		upgradingTech();
		
		
	}
}
