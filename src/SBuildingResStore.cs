/*
 * Models a storage building whose extra behaviour, besides clearing its state in clean, is losing
 * resources when damaged. Each hit removes a share of storedRes equal to the damage over maximum
 * HP, carries fractions in robRes and sends whole units to FBattle, the same way a producing
 * building does. The particle effect and sound are limited to once every 3000 ms.
 */
using UnityEngine;
/// <summary>
/// 资源仓库:金币储藏仓库；资源储藏仓库
/// </summary>
public class SBuildingResStore : SBuilding {
	/// <summary>
	/// The amount robbing is measured against; clean sets it back to zero.
	/// </summary>
	public int storedRes = 0;
	float robRes = 0;
	public SBuildingState resCollectPoc=null;
	long onHurtTimes = 0;
	
	public override void doFinishUpgrade ()
	{	

		base.doFinishUpgrade ();
		
	}
	public override void IamDead ()
	{	

		base.IamDead ();
		
	}
	
	
	
	public override void clean ()
	{
		robRes = 0;
		storedRes = 0;
		base.clean ();
		onHurtTimes = 0;
		
		if(resCollectPoc!=null){
			resCollectPoc.hide();
			resCollectPoc = null;
		}
		
		// Cancels every pending Invoke on this component.
		CancelInvoke();
	}
	public override void onHurt (int hurt)
	{
		if(isDead){
			return;
		}
		
		if(storedRes>0){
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
				
				// Damage is capped to the remaining HP before the share is worked out.
				if(currHP - hurt < 0)
				{
					hurt = currHP;
				}

				float rate = (float)hurt/attr.Hitpoints;
				rate = rate>1? 1:rate;
				
				robRes += (storedRes*rate);
				// The 0.1 tolerance rounds near-whole amounts up to a unit; the remainder, which
				// can be slightly negative, is carried to the next hit.
				if(robRes+0.1f>=1){
					FBattle.self.robRes(attr.ProducesRscType,((long)(robRes+0.1f)));								
					robRes = robRes - ((long)(robRes+0.1f));
				}
				
			}
		}
		
		
		
		base.onHurt (hurt);
		
		
	
	}	
}
