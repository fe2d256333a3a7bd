/*
 * Shows a war unit's details and, in upgrade mode, its next-level cost, time and requirements,
 * then starts a tech upgrade. init stores the unit and its next-level data, clamped to the max
 * level. refreshPanel fills the title, cost, time, icon and two attribute grids, and evaluates
 * checkCanUpgrade for upgradable types. OnClickButtonProc rechecks with canUpgradeTech, then calls
 * doUpgradeTech or, on a shortfall, opens the crystal exchange with it as callback. doUpgradeTech
 * spends gems, starts the upgrade, deducts resources, notifies the server and refreshes the main
 * panel.
 */
using System;
using System.Collections;

public class NPanelUnitInfor : NAbsPanel
{
	public UnityEngine.GameObject ButtonStrengthen;
	public UILabel LabelTitle;
	public UILabel lablUpgradeCost;
	public UISprite spUpgradeCost;
	public UIGrid gridAttr1;
	public UIGrid gridAttr2;
	public UILabel labelTime;
	public UISprite spriteIcon;
	public UILabel LabelRequirement;
	public UILabel LabelDesc;

	private DBWarUnit dataUnit;
	private DBWarUnit nextLevDataUnit;
	/// <summary>
	/// Chooses between the upgrade view (cost, time, requirements) and the plain info view
	/// (description).
	/// </summary>
	private bool isUpgrade;
	private bool isCanUpgrade;
	/// <summary>
	/// Built by checkCanUpgrade and shown in LabelRequirement.
	/// </summary>
	private string requirement = string.Empty;

	public static NPanelUnitInfor self()
	{
		return (NPanelUnitInfor)NPanelManager.getPanel("PanelUnitInfor");
	}

	public void init(DBWarUnit unit, bool isUpgrade)
	{
		this.isUpgrade = isUpgrade;
		dataUnit = unit;
		
		int maxLev = DBCFWarUnit.getMaxLev(dataUnit.GID);
		int nextLev = dataUnit.Lev + 1;
		// Example: Lev 5 with max level 5 gives nextLev 6, clamped to 5. nextLevDataUnit then has
		// the same Lev as dataUnit, which checkCanUpgrade reads as the max level being reached.
		nextLev = nextLev > maxLev ? maxLev : nextLev;
		nextLevDataUnit = DBCFWarUnit.getbyGIDAndLev(dataUnit.GID, nextLev);
	}
	
	private bool checkCanUpgrade()
	{
		requirement = String.Empty;
		// Both messages are concatenated when both apply; the method returns true only when
		// neither does.
		if (nextLevDataUnit.Lev == dataUnit.Lev)
		{
			requirement += Utl.getLocString("ReachedMaxLev");
		}
		if (nextLevDataUnit.TechCenterLevel > GlVar.islandInfor.TechCenter.lev)
		{
			string temp = Utl.getLocString("NeedTechCenterLev");
			temp = temp.Replace("@Lev@", nextLevDataUnit.TechCenterLevel.ToString());
			requirement += temp;
		}
			
		if (String.IsNullOrEmpty(requirement))
		{
			return true;
		}
		return false;
	}
	
	public override void refreshPanel()
	{
		if (isUpgrade)
		{
			// Repeats init's clamped next-level lookup.
			int nextLev = dataUnit.Lev + 1;
			int maxLev = DBCFWarUnit.getMaxLev(dataUnit.GID);
			nextLev = nextLev > maxLev ? maxLev : nextLev;
			DBWarUnit temp = DBCFWarUnit.getbyGIDAndLev(dataUnit.GID, nextLev);
			lablUpgradeCost.text = temp.UpCost.ToString();

			// Type 1002 units show no resource icon, keep their plain name as title, and get
			// ButtonStrengthen instead of the cost row. Other types get the confirm title and the
			// cost row.
			if (dataUnit.Type == 1002)
			{
				NGUITools.SetActive(spUpgradeCost.gameObject, false);
			}
			else
			{
				// "o" selects one icon and anything else the other; doUpgradeTech likewise treats
				// "o" as oil and anything else as gold.
				if (temp.BuildRscType2 == "o")
				{
					spUpgradeCost.spriteName = "icon_icon_shiyou";
				}
				else
				{
					spUpgradeCost.spriteName = "icon_iocn_jinbi";
				}
				NGUITools.SetActive(spUpgradeCost.gameObject, true);
			}
			
			// BuildTimeM is in minutes and is converted to milliseconds, so 2 becomes 120000.
			labelTime.text = DateEx.ToTime(temp.BuildTimeM * 60 *1000);
			NGUITools.SetActive(labelTime.transform.parent.gameObject, true);
			
			if (dataUnit.Type == 1002)
			{
				LabelTitle.text = Utl.getLocString(dataUnit.NameKey);
			}
			else
			{
				string title = Utl.getLocString("TechUpgradeConfirm");
				title = title.Replace("@TechName@", Utl.getLocString(dataUnit.NameKey));
				// The title names the level being upgraded to, one above the current level.
				title = title.Replace("@Lev@", (dataUnit.Lev + 1).ToString());
				LabelTitle.text = title;
			}

			if (dataUnit.Type == 1002)
			{
				NGUITools.SetActive(ButtonStrengthen, true);
				NGUITools.SetActive(lablUpgradeCost.transform.parent.gameObject, false);
			}
			else
			{
				NGUITools.SetActive(ButtonStrengthen, false);
				NGUITools.SetActive(lablUpgradeCost.transform.parent.gameObject, true);
			}
			NGUITools.SetActive(LabelDesc.gameObject, false);
		}
		else
		{
			labelTime.text = String.Empty;
			NGUITools.SetActive(labelTime.transform.parent.gameObject, false);
			
			LabelTitle.text = Utl.getLocString(dataUnit.NameKey);
			NGUITools.SetActive(lablUpgradeCost.transform.parent.gameObject, false);
			
			NGUITools.SetActive(ButtonStrengthen, false);			
			LabelDesc.text = Utl.getLocString(dataUnit.DescKey);
			NGUITools.SetActive(LabelDesc.gameObject, true);
		}
		spriteIcon.spriteName = DBUtl.getShipIcon(dataUnit);
		showAttr1();
		showAttr2();
		
	
		if (isUpgrade)
		{
			if (dataUnit.Type == 1002)
			{
			}
			else
			{
				// For types other than 1002, the cost row's parent is shown only when every
				// requirement is met; otherwise LabelRequirement says why.
				isCanUpgrade = checkCanUpgrade();
				LabelRequirement.text = requirement;
				if (isCanUpgrade)
				{
					NGUITools.SetActive(spUpgradeCost.transform.parent.gameObject, true);
				}
				else
				{
					NGUITools.SetActive(spUpgradeCost.transform.parent.gameObject, false);
				}
			}			
		}
		else
		{		
			// Info mode never allows an upgrade and clears the requirement text.
			isCanUpgrade = false;
			LabelRequirement.text = String.Empty;
		}
	}
	
	private void showAttr1()
	{
		ArrayList list = new ArrayList();
		list.Add(NCellUnitAttr.AttrType.Life);
		list.Add(NCellUnitAttr.AttrType.Damage);
		// Build cost and troop number rows are added only for type 1000, and the troop number row
		// is skipped for GID 1008.
		if (dataUnit.Type == 1000)
		{
			list.Add(NCellUnitAttr.AttrType.BuildCost);
		}
		if (dataUnit.Type == 1000 && dataUnit.GID != 1008)
		{
			list.Add(NCellUnitAttr.AttrType.TroopNum);
		}
		// initAttr1 is passed to resetList as the callback for each cell.
		resetList( gridAttr1, Utl.loadGobj("prefab/ui/cell/cellUnitAttr"), list, typeof(NCellUnitAttr), initAttr1);
		
		list.Clear();
		list = null;
	}
	
	private void initAttr1(UnityEngine.GameObject go, System.Object obj)
	{
		NCellUnitAttr cell = go.GetComponent<NCellUnitAttr>();
		// Each list item is a boxed AttrType, unboxed as int and then cast back to the enum.
		cell.init((NCellUnitAttr.AttrType)(int)obj, dataUnit, nextLevDataUnit, isUpgrade);
	}
	
	private void showAttr2()
	{
		ArrayList list = new ArrayList();
		SubUnitSimple sSim = new SubUnitSimple();
		if (dataUnit.Type == 1000)
		{
			sSim = new SubUnitSimple();
			sSim.gid = dataUnit.GID;
			sSim.lev = dataUnit.Lev;
			sSim.text1 = Utl.getLocString("ShipVolume") + ":";
			sSim.text2 = dataUnit.SpaceSize.ToString();
			list.Add(sSim);
			
			sSim = new SubUnitSimple();
			sSim.gid = dataUnit.GID;
			sSim.lev = dataUnit.Lev;
			sSim.text1 = Utl.getLocString("BuildTime") + ":";
			// BuildTimeS is in seconds, whereas the upgrade time uses BuildTimeM in minutes.
			sSim.text2 = DateEx.ToTime(dataUnit.BuildTimeS * 1000);
			list.Add(sSim);	
		}
		
		//show from data
		sSim = new SubUnitSimple();
		sSim.gid = dataUnit.GID;
		sSim.lev = dataUnit.Lev;
		sSim.text1 = Utl.getLocString("MoveSpeed") + ":";
		sSim.text2 = dataUnit.MoveSpeed.ToString();
		list.Add(sSim);	
		
		sSim = new SubUnitSimple();
		sSim.gid = dataUnit.GID;
		sSim.lev = dataUnit.Lev;
		sSim.text1 = Utl.getLocString("AttackRange") + ":";
		sSim.text2 = dataUnit.AttackRange.ToString();
		list.Add(sSim);	
		
		sSim = new SubUnitSimple();
		sSim.gid = dataUnit.GID;
		sSim.lev = dataUnit.Lev;
		sSim.text1 = Utl.getLocString("PreferedTarget") + ":";
		// A PreferedTargetType of 0 or less shows "None". Otherwise the text is the type name
		// followed by the localized damage word, "X" and PreferedTargetDamageMod.
		sSim.text2 = (dataUnit.PreferedTargetType <= 0) ? Utl.getLocString("None") : SType.typeName(dataUnit.PreferedTargetType) + " (" + Utl.getLocString("Damage") + "X" + dataUnit.PreferedTargetDamageMod + ")";
		list.Add(sSim);	
		
		sSim = new SubUnitSimple();
		sSim.gid = dataUnit.GID;
		sSim.lev = dataUnit.Lev;
		sSim.text1 = Utl.getLocString("AttackTarget") + ":";
		string temp = dataUnit.GroundTargets ? Utl.getLocString("GroundTarget") : String.Empty;
		temp += dataUnit.AirTargets ? (!String.IsNullOrEmpty(temp) ? ("," + Utl.getLocString("AirTarget")) :  String.Empty) : String.Empty;
		sSim.text2 = temp;
		list.Add(sSim);	
		
		resetList( gridAttr2, Utl.loadGobj("prefab/ui/cell/cellUnitAttr2"), list, typeof(NCellUnitAttr2), initAttr2);
		
		list.Clear();
		list = null;
	}
	
	private void initAttr2(UnityEngine.GameObject go, System.Object obj)
	{
		NCellUnitAttr2 cell = go.GetComponent<NCellUnitAttr2>();
		cell.init((SubUnitSimple)obj);
	}

	public override void procNetwork(NAbsPanel.OnNetWorkData data)
	{
		
	}
	
	private void OnClickButtonStrengthen()
	{
	}
	
	private void OnClickButtonProc()
	{
		// Type 1002 units never start an upgrade from this button.
		if (dataUnit.Type == 1002)
		{
			return;
		}
		
		// An empty string means the upgrade is allowed; any other text goes to an alert.
		string temp = canUpgradeTech();		
		
		if (String.IsNullOrEmpty(temp))
		{			
			// A negative diffRes result is passed to the crystal exchange panel as the shortfall,
			// with doUpgradeTech as its callback. Otherwise the upgrade proceeds with no gems.
			int leftCost = DBUtl.diffRes(nextLevDataUnit.BuildRscType2, nextLevDataUnit.UpCost);			
			if (leftCost < 0)
			{				
				NPanelCrystalExchange.self().init(nextLevDataUnit.BuildRscType2, leftCost, doUpgradeTech, null, null);
				NPanelManager.showTopPanel(NPanelCrystalExchange.self(), true, true);						
			}
			else
			{				
				doUpgradeTech(null, 0);										
			}
		}
		else
		{
			NPanelAlert.show(AlertSize.SmallAlert, temp, (DelegateWithNoneParam)null, false);
		}
	}
	
	private void doUpgradeTech(System.Object obj, int gem)
	{				
		// Gems paid in the exchange are taken from crystal and saved before the upgrade starts.
		if (gem > 0)
		{
			GlVar.userInfor.crystal -= gem;
			DBUtl.saveUser(GlVar.userInfor);			
		}		
		
		SIsland.self.techCenter.begainUpgradeTech(dataUnit);
		NPanelManager.hideTopPanel();
		
		// With gems paid, the amount deducted and reported becomes the whole current oil or gold
		// stock, cast to int. For example, a cost of 1000 with 600 gold held deducts 600. Without
		// gems the listed UpCost is used.
		int upCost = nextLevDataUnit.UpCost;
		if (gem > 0)
		{			
			if (nextLevDataUnit.BuildRscType2 == "o")
			{				
				upCost = (int)GlVar.islandInfor.oil;
			}
			else
			{				
				upCost = (int)GlVar.islandInfor.gold;
			}
		}
		
		SIsland.self.headquarters.storageRes(nextLevDataUnit.BuildRscType2, (long)(-upCost));
		
		// The build time is sent in milliseconds, minutes times 60000.
		Net.upgradeTech(SIsland.self.techCenter.data.bid, dataUnit.GID, nextLevDataUnit.BuildRscType2, upCost, nextLevDataUnit.BuildTimeM * 60000, gem);
		
		// The main panel is refreshed only if it currently exists.
		if (NPanelMain._self != null)
		{
			NPanelMain._self.refreshPanel();
		}
	}
	
	private string canUpgradeTech()
	{
		string rtStr = String.Empty;
		// Unlike checkCanUpgrade, this rejects while another tech upgrade is in progress, does not
		// test max level, and returns only the first failing message.
		if (GlVar.islandInfor.TechCenterFeature.currUpTechGid > 0)
		{
			rtStr = Utl.getLocString("TechIsUpgrading");
			return rtStr;
		}
		if (nextLevDataUnit.TechCenterLevel > GlVar.islandInfor.TechCenter.lev)
		{
			rtStr = Utl.getLocString("NeedTechCenterLev");
			rtStr = rtStr.Replace("@Lev@", nextLevDataUnit.TechCenterLevel.ToString());
			return rtStr;
		}
		return rtStr;
	}
}
