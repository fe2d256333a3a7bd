/*
 * Fills one row of the attack-mail list from an attack mail and handles its playback and revenge
 * buttons. init stores the mail in data, then sets the attacker name, clan and flag, preRenown,
 * the result text, gold and oil, the stars and attRenown. It shows a piece reward when one applies
 * and asks the parent panel to build a grid of unit cells. OnClickPlayback and OnClickRevenge read
 * the stored data, so init must run before either button is clicked. Each of them sends a request
 * through Net and then shows NHotWheel.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 战报
/// </summary>
public class NCellFightReport : UIEventListener
{
	public UILabel lbName = null;
	public UILabel lbUnion = null;
	public UISprite sp_unionFlag = null;
	public UILabel lbHonor = null;
	public UILabel lbResult = null;
	public UISprite spResult = null;
	public UIGrid grid = null;
	
	public UILabel lbGold = null;
	public UILabel lbOil = null;
	public UILabel lbDate = null;
	
	public UILabel lbPiece = null;
	public UISprite sp_pieceIcon = null;
	
	public UISprite spStar1 = null;
	public UISprite spStar2 = null;
	public UISprite spStar3 = null;
	
	public UILabel lbDiffHonor = null;
	
	public GameObject buttlonRevenge;
	
	public ServiceClientBuilder.NAttMail data;
	
	public void init(NAbsPanel parent, ServiceClientBuilder.NAttMail data)
	{
		this.data = data;
		
		// The report's age is the millisecond clock minus createTime, formatted by
		// DateEx.ToTimeCost.
		lbDate.text = DateEx.ToTimeCost(Utl.nowMS() - data.createTime);
		
		lbName.text = data.attName;
		lbUnion.text = data.clanName;
		// A clanIcon of 0 or less hides the flag. A positive value picks the sprite by number, so
		// 7 gives "iconAlliance_7".
		if (data.clanIcon > 0)
		{
			sp_unionFlag.spriteName = "iconAlliance_" + data.clanIcon;
			NGUITools.SetActive(sp_unionFlag.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(sp_unionFlag.gameObject, false);
		}
		
		lbHonor.text = data.preRenown.ToString();
		
		// Any star count above zero counts as a lost defense: the sprite stays white and the label
		// turns dark. Zero stars counts as a win, and both are greyed.
		lbResult.text = data.star > 0 ? Utl.getLocString("DefenseLost") : Utl.getLocString("DefenseWin");
		if (data.star > 0)
		{
			spResult.color = Color.white;
			lbResult.color = Utl.newColor(60, 20, 00);
		}
		else
		{
			spResult.color = Utl.newColor(185, 185, 185);
			lbResult.color = Utl.newColor(225, 225, 225);
		}
		
		lbGold.text = data.attGold.ToString();
		lbOil.text = data.attOil.ToString();
		
		// Stars 1 to 3 light that many sprites white and leave the rest black at alpha 128. Any
		// other value, including 0, dims all three.
		switch (data.star)
		{
			case 1:
				spStar1.color = Color.white;
				spStar2.color = Utl.newColor(0, 0, 0, 128);
				spStar3.color = Utl.newColor(0, 0, 0, 128);
				break;
			case 2:
				spStar1.color = Color.white;
				spStar2.color = Color.white;
				spStar3.color = Utl.newColor(0, 0, 0, 128);
				break;
			case 3:
				spStar1.color = Color.white;
				spStar2.color = Color.white;
				spStar3.color = Color.white;
				break;
			default:
				spStar1.color = Utl.newColor(0, 0, 0, 128);
				spStar2.color = Utl.newColor(0, 0, 0, 128);
				spStar3.color = Utl.newColor(0, 0, 0, 128);
				break;
		}
		
		lbDiffHonor.text = data.attRenown.ToString();
		
		// The revenge button is hidden once the mail is marked isHitBack.
		if (data.isHitBack)
		{
			NGUITools.SetActive(buttlonRevenge, false);
		}
		else
		{
			NGUITools.SetActive(buttlonRevenge, true);
		}
		
		// The piece reward needs a positive num, at least 3 stars and a config row for egid.
		// Failing any of these clears the label and hides the icon.
		if (data.num > 0 && data.star >= 3)
		{
			DBPatch dbP = DBCFPatch.getByGid(data.egid);
			if (dbP != null)
			{
				sp_pieceIcon.spriteName = dbP.Icon;
				lbPiece.text = data.num.ToString();
				NGUITools.SetActive(sp_pieceIcon.gameObject, true);
			}
			else
			{
				lbPiece.text = string.Empty;
				NGUITools.SetActive(sp_pieceIcon.gameObject, false);
			}
		}
		else
		{
			lbPiece.text = string.Empty;
			NGUITools.SetActive(sp_pieceIcon.gameObject, false);
		}
		
		// If attInfo or its infos list is missing, no grid rebuild is requested.
		if (data.attInfo != null && data.attInfo.infos != null)
		{
			ArrayList orders = new ArrayList();
			int orderNum = data.attInfo.infos.Count;
			ServiceClientBuilder.NAttackInfo info = null;
			for (int ii = 0; ii < orderNum; ii++)
			{
				info = data.attInfo.infos[ii] as ServiceClientBuilder.NAttackInfo;
				SubUnitSimple oSubOrder = new SubUnitSimple();
				oSubOrder.gid = info.gid;
				// Entries of type 3 take a skill icon; every other type takes a ship icon.
				if (info.type == 3)
				{
					oSubOrder.icon = DBUtl.getSkillIcon(info.gid);
				}
				else
				{
					oSubOrder.icon = DBUtl.getShipIcon(info.gid);
				}
				oSubOrder.lev = info.lvl;
				oSubOrder.text1 = string.Empty;
				oSubOrder.text2 = info.num.ToString();
				orders.Add(oSubOrder);
			}
			
			// resetList creates cells from the cellUnit prefab and calls initCell with each
			// SubUnitSimple in orders.
			parent.resetList(grid, Utl.loadGobj("prefab/ui/cell/cellUnit"), orders, typeof(NCellUnit), initCell);
			orders.Clear();
			orders = null;
		}
	}
	
	/// <summary>
	/// Called once per grid cell; casts the list item back to SubUnitSimple and gives the cell no
	/// click callback.
	/// </summary>
	void initCell(GameObject go, System.Object obj)
	{
		NCellUnit cell = go.GetComponent<NCellUnit>();
		cell.init((SubUnitSimple)obj, null);
	}
	
	void OnClickPlayback()
	{
		// The battle length is endTime minus createTime and is stored on FBattle before the replay
		// is requested.
		FBattle.self.longOfBattle = data.endTime - data.createTime;
		Net.replayReport(data.mcid);
		NHotWheel.show();
	}
	
	void OnClickRevenge()
	{
		// If the total ship count is zero or less, a red alert shows for 1 second and nothing is
		// sent.
		if (DBUtl.totalShip() <= 0)
		{
			NAlertTxt.add(Utl.getLocString("NotEnoughShip"), Color.red, 1.0f);
			return;
		}
		
		// The mail is stored as the selected mail on the fight-mail panel before the hitBack
		// request goes out.
		NPanelFightMail.self().selectedAttMail = data;
		
		Net.hitBack(data.mcid);
		NHotWheel.show();
	}
}
