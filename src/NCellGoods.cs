/*
 * Shop cell that shows either a shield item or a building, and gates building purchases. Each init
 * overload clears the other data field, so a non-null data means the cell is in building mode. The
 * building init loads the level-1 building config, reads the allowed count from the headquarters
 * row for the current headquarters level and counts the buildings already built. It then builds a
 * requirement text and greys the cell when it is locked. OnClick shows that text for a locked
 * building cell unless NPC editing is on, and otherwise passes the cell to the callback. The info
 * button opens building info or shows the shield's description.
 */
using System;
using UnityEngine;

public class NCellGoods : NAbsCell
{
	public UILabel LabelCost = null;
	public UILabel LabelName = null;
	public UILabel LabelNum = null;
	public UILabel LabelRequirement = null;
	public UISprite backGround = null;
	public UISprite Sprite_icon = null;
	public UISprite SpriteCost_icon = null;
	public GameObject ButtonInfor = null;

	public DBShop data = null;
	public DBShield data2 = null;
	public DBBuilding attr = null;
	private DelegateWithParam onClickCallback = null;
	/// <summary>
	/// Written only by the building init; the shield init leaves it as it was.
	/// </summary>
	[HideInInspector]
	public bool isLock = false;
	/// <summary>
	/// totalNum is the count allowed at the current headquarters level, hadNum is the count built,
	/// and requirement holds the lock reasons joined by newlines.
	/// </summary>
	private int totalNum = 0;
	private int hadNum = 0;
	private string requirement = string.Empty;
	
	/// <summary>
	/// Shield mode shows the cost with the diamond icon and leaves the count label empty.
	/// </summary>
	public void init(DBShield data, DelegateWithParam onClickCallback)
	{
		data2 = data;
		this.data = null;
		this.onClickCallback = onClickCallback;
		LabelName.text = Utl.getLocString(data.NameKey);

		LabelCost.text = data.CostResValue.ToString();
		LabelNum.text = string.Empty;

		Utl.setSpriteFit(Sprite_icon, "icon_" + data2.Icon);
		Utl.setSpriteFit(SpriteCost_icon, "icon_icon_zuanshi");
	}

	public void init(DBShop data, DelegateWithParam onClickCallback)
	{
		data2 = null;
		this.data = data;
		this.onClickCallback = onClickCallback;
		
		// Shop Type 6 hides the info button.
		if (data.Type == 6) NGUITools.SetActive(ButtonInfor, false);
		else NGUITools.SetActive(ButtonInfor, true);

		// The headquarters row for the island's current headquarters level supplies the
		// per-building limits.
		DBHeadquartersLevs hLev = DBCFHeadquartersLevs.getbyID(SIsland.self.headquarters.lev);
		
		// Types 1 to 7 take this path. Any other Type skips it, so totalNum and hadNum keep their
		// earlier values (0 on a new cell) and the check below greys the cell.
		if (data.Type == 1 || data.Type == 4 || data.Type == 3 || data.Type == 2 || data.Type == 6 || data.Type == 7 || data.Type == 5)
		{
			//普通建筑
			attr = DBCFBuilding.getbyGIDAndLev(data.GID, 1);
			LabelCost.text = attr.BuildCost.ToString();
			LabelName.text = Utl.getLocString(attr.NameKey);
			Utl.setSpriteFit(Sprite_icon, "buildingIcon_" + attr.Icon);
			
			// Each GID reads its own column of the headquarters row. A GID not listed leaves
			// totalNum unchanged.
			switch (data.GID)
			{
				case 3:
					totalNum = hLev.Arsenal;
					break;
				case 4:
					totalNum = hLev.OilWell;
					break;
				case 5:
					totalNum = hLev.GoldMine;
					break;
				case 8:
					totalNum = hLev.Wall;
					break;
				case 1001:
					totalNum = hLev.Turret;
					break;
				case 1002:
					totalNum = hLev.SpitfireTower;
					break;
				case 1003:
					totalNum = hLev.HeavyGun;
					break;
				case 1004:
					totalNum = hLev.Mortar;
					break;
				case 1005:
					totalNum = hLev.Cannon;
					break;
				case 1006:
					totalNum = hLev.Thunderbolt;
					break;
				case 1007:
					totalNum = hLev.DestroyerRocket;
					break;
				case 2000:
					totalNum = hLev.Landmine;
					break;
				case 2001:
					totalNum = hLev.AirBomb;
					break;
				case 2002:
					totalNum = hLev.Mine;
					break;
				case 2003:
					totalNum = hLev.FrozenMine;
					break;
				case 2004:
					totalNum = hLev.IceStorm;
					break;
				case 2005:
					totalNum = hLev.Monster;
					break;
				case 2006:
					totalNum = hLev.Swirl;
					break;
				case 2:
					totalNum = hLev.TechnologicalCentre;
					break;
				case 6:
					totalNum = hLev.Alliance;
					break;
				case 11:
					totalNum = hLev.GoldStorage;
					break;
				case 12:
					totalNum = hLev.OilStorage;
					break;
				case 9001:
					totalNum = hLev.Flag1;
					break;
				case 9002:
					totalNum = hLev.Flag2;
					break;
				case 9003:
					totalNum = hLev.Flag3;
					break;
				case 9004:
					totalNum = hLev.Flag4;
					break;
				case 9005:
					totalNum = hLev.Flag5;
					break;
				case 9006:
					totalNum = hLev.Sculpture;
					break;
			}
			hadNum = SIsland.self.getBuildingNumByGID(attr.GID);
			// For example, 2 built with a limit of 3 reads "2/3".
			LabelNum.text = hadNum + "/" + totalNum;

			// Must run after totalNum and hadNum are set, because the check reads both.
			isLock = checkBuilidngIsLock();
			LabelRequirement.text = requirement;

			// A BuildRscType of "o" shows the oil icon; any other value shows the gold icon.
			if (attr.BuildRscType == "o")
			{
				Utl.setSpriteFit(SpriteCost_icon, "icon_icon_shiyou");
			}
			else
			{
				Utl.setSpriteFit(SpriteCost_icon, "icon_iocn_jinbi");
			}
		}

		// The cell greys if any requirement was found, if nothing is allowed yet, or if the limit
		// is reached. isLock is rewritten both ways, so it reflects only this call.
		if (isLock || totalNum <= 0 || hadNum >= totalNum)
		{
			isLock = true;
			Color color = Utl.newColor(100, 100, 100, 180);
			this.Sprite_icon.color = color;
			this.backGround.color = color;
		}
		else
		{
			isLock = false;
			this.backGround.color = Color.white;
			this.Sprite_icon.color = Color.white;
		}
	}

	/// <summary>
	/// Builds the requirement text from up to three reasons, joined by newlines, and returns true
	/// if there is any text.
	/// </summary>
	private bool checkBuilidngIsLock()
	{
		requirement = string.Empty;

		// A full builder queue only counts when the building takes build time.
		if (DBUtl.getFreeBuilders() <= 0 && this.attr.BuildTimeM > 0)
		{
			//升级队列已满
			requirement += (requirement.Length > 0 ? "\n" : string.Empty) + Utl.getLocString("BuilderQueueFull");
		}

		// When nothing is allowed at the current level, scans the headquarters rows in list order
		// for the first row whose column for this GID is at least 1. That row's Lev becomes the
		// needed level: with column values 0, 0, 1 in rows Lev 1 to 3, the text asks for Lev 3.
		if (totalNum <= 0)
		{
			//如果建筑没开放，读取总部相关先决条件
			DBCFHeadquartersLevsData.init();

			DBHeadquartersLevs hLev = null;
			int hasLev = 0;
			int had_GID = 0;
			for (int i = 0; i < DBCFHeadquartersLevsData.datas.Count; i++)
			{
				hLev = DBCFHeadquartersLevsData.datas[i] as DBHeadquartersLevs;
				switch (data.GID)
				{
					case 3:
						hasLev = hLev.Arsenal;
						break;
					case 4:
						hasLev = hLev.OilWell;
						break;
					case 5:
						hasLev = hLev.GoldMine;
						break;
					case 8:
						hasLev = hLev.Wall;
						break;
					case 1001:
						hasLev = hLev.Turret;
						break;
					case 1002:
						hasLev = hLev.SpitfireTower;
						break;
					case 1003:
						hasLev = hLev.HeavyGun;
						break;
					case 1004:
						hasLev = hLev.Mortar;
						break;
					case 1005:
						hasLev = hLev.Cannon;
						break;
					case 1006:
						hasLev = hLev.Thunderbolt;
						break;
					case 1007:
						hasLev = hLev.DestroyerRocket;
						break;
					case 2000:
						hasLev = hLev.Landmine;
						break;
					case 2001:
						hasLev = hLev.AirBomb;
						break;
					case 2002:
						hasLev = hLev.Mine;
						break;
					case 2003:
						hasLev = hLev.FrozenMine;
						break;
					case 2004:
						hasLev = hLev.IceStorm;
						break;
					case 2005:
						hasLev = hLev.Monster;
						break;
					case 2006:
						hasLev = hLev.Swirl;
						break;
					case 2:
						hasLev = hLev.TechnologicalCentre;
						break;
					case 6:
						hasLev = hLev.Alliance;
						break;
					case 11:
						hasLev = hLev.GoldStorage;
						break;
					case 12:
						hasLev = hLev.OilStorage;
						break;
					case 9001:
						hasLev = hLev.Flag1;
						break;
					case 9002:
						hasLev = hLev.Flag2;
						break;
					case 9003:
						hasLev = hLev.Flag3;
						break;
					case 9004:
						hasLev = hLev.Flag4;
						break;
					case 9005:
						hasLev = hLev.Flag5;
						break;
					case 9006:
						hasLev = hLev.Sculpture;
						break;
				}
				// The break keeps the text to a single headquarters line. If no row matches, no
				// line is added.
				if (hasLev >= 1 && had_GID != data.GID)
				{
					had_GID = data.GID;
					string s = Utl.getLocString("NeedSomeThingLev");
					s = s.Replace("@Name@", Utl.getLocString("Headquarters"));
					s = s.Replace("@Lev@", hLev.Lev.ToString());
					requirement += (requirement.Length > 0 ? "\n" : string.Empty) + s;
					break;
				}
			}
		}

		// Added only when a limit exists and it has been reached.
		if (hadNum >= totalNum && totalNum > 0)
		{
			//达到数量上限
			requirement += (requirement.Length > 0 ? "\n" : string.Empty) + Utl.getLocString("ReachedMaximumBuildNumber");
		}

		if (string.IsNullOrEmpty(requirement)) return false;
		return true;
	}

	void OnClick()
	{
		// Building checks are skipped in shield mode and while NPC editing is on.
		if (data != null && !GlVar.isEditNPC)
		{
			if (isLock)
			{
				NAlertTxt.add(requirement, Color.red, 0);
				return;
			}

			if (hadNum >= totalNum)
			{
				NAlertTxt.add(Utl.getLocString("ReachedMaximumBuildNumber"), Color.red, 0);
				return;
			}
		}
		if (onClickCallback != null)
		{
			onClickCallback(this);
		}
	}

	/// <summary>
	/// Building mode opens the info panel for the level-1 config; shield mode shows the shield's
	/// Desc in a small alert.
	/// </summary>
	void OnClickShowInfor()
	{
		if (data != null)
		{
			NPanelBuildingInfor.self().init(attr, false, true);
			NPanelManager.showTopPanel(NPanelBuildingInfor.self(), true, true);
		}
		else
		{
			NPanelAlert.show(AlertSize.SmallAlert, Utl.getLocString(data2.Desc), null);
		}
	}
}
