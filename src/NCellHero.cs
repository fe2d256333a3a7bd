/*
 * Summon-list cell for one hero. A hero in state 0 shows a summon cost, state 1 shows ready, and
 * any other state runs a countdown that refreshes every second through Invoke. When the countdown
 * ends, the cell sets the hero to state 1 and notifies the server. It then writes the hero into
 * both island copies, spawns it at the pet centre and saves the island. OnDisable cancels the
 * timer.
 */
using UnityEngine;

public class NCellHero : NAbsCell
{
	public GameObject costObjs = null;
	public UILabel LabelCost = null;
	public UILabel LabelName = null;
	public UILabel LabelPublic = null;
	public UILabel LabelDesc = null;
	public UISprite backGround = null;
	public UISprite Sprite_icon = null;
	public UISprite Sprite_icon_H = null;
	public UISprite SpriteCost_icon = null;
	public GameObject ButtonInfor = null;

	public DBHero data = null;
	private DelegateWithParam onClickCallback = null;
	public DBWarUnit attr = null;
	
	public void init(DBHero data, DelegateWithParam callback)
	{
		this.data = data;
		this.onClickCallback = callback;

		// The level-1 war-unit config supplies the icon, cost, name and build time.
		attr = DBCFWarUnit.getbyGIDAndLev(data.gid, 1);
		
		setContent();
	}
	
	private void setContent()
	{
		Utl.setSpriteFit(Sprite_icon, DBUtl.getShipIcon(attr));
		
		LabelCost.text = attr.BuildCost.ToString();
		LabelName.text = Utl.getLocString(attr.NameKey);

		// Cancels any pending tick so that repeated setContent calls never stack countdown timers.
		CancelInvoke("cooldownRenewTime");
		if (data.state == 0)
		{
			NGUITools.SetActive(costObjs, true);
			NGUITools.SetActive(Sprite_icon_H.gameObject, false);

			LabelDesc.text = string.Empty;
			LabelPublic.text = Utl.getLocString("Summon");
		}
		else if (data.state == 1)
		{
			NGUITools.SetActive(costObjs, false);
			NGUITools.SetActive(Sprite_icon_H.gameObject, false);

			LabelPublic.text = Utl.getLocString("HeroEnergyOK");
			LabelDesc.text = string.Empty;
		}
		else
		{
			LabelPublic.text = Utl.getLocString("RenewImm");
			NGUITools.SetActive(costObjs, true);
			NGUITools.SetActive(Sprite_icon_H.gameObject, true);
			Utl.setSpriteFit(Sprite_icon_H, DBUtl.getShipIcon(attr) + "_H");
			Sprite_icon_H.fillAmount = 1.0f;

			cooldownRenewTime();
		}
	}
	
	void cooldownRenewTime()
	{
		// Remaining time is deadTime plus BuildTimeS×1000 minus now. With BuildTimeS 60 and
		// deadTime 30 s ago, 30000 ms remain and the fill is 0.5.
		long TotalTime = attr.BuildTimeS * 1000;
		long remainTime = data.deadTime - Utl.nowMS() + TotalTime;
		if (remainTime <= 0)
		{
			LabelPublic.text = string.Empty;
			// The state is set before setContent so that the ready branch runs and the countdown
			// does not restart.
			data.state = 1;
			setContent();
			Net.renewHero(data.gid);
			GlVar.islandInfor.heros[data.gid] = data;
			SIsland.self.data.heros[data.gid] = data;
			SIsland.self.doCreateHero(data, SIsland.self.petsCenter.transform.position);
			DBUtl.saveIsland(GlVar.islandInfor);
			return;
		}

		Sprite_icon_H.fillAmount = (float)remainTime / TotalTime;
		LabelDesc.text = DateEx.ToTime(remainTime);
		// The gem price is based on the whole seconds left.
		LabelCost.text = DBUtl.timeToGems((int)(remainTime / 1000)).ToString();
		Invoke("cooldownRenewTime", 1.0f);
	}
	
	void OnClickShowInfor()
	{
		// The info panel's second argument is true for every state except 0.
		NPanelHeroInfor.self().init(data, data.state == 0 ? false : true);
		NPanelManager.showTopPanel(NPanelHeroInfor.self(), true, true);
	}
	
	void OnClick()
	{
		if (onClickCallback != null)
		{
			onClickCallback(this);
		}
	}
	
	void OnDisable()
	{
		CancelInvoke("cooldownRenewTime");
	}
}
