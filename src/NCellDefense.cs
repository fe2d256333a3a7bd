/*
 * Shows one defense-building option. `init` loads building config, reads how many of this GID the
 * current headquarters level allows, counts those already on the island and prints "had/total".
 * The cell is locked and grayed when the arsenal level is too low, the limit is zero or the limit
 * is reached. `OnClick` repeats the lock, count and resource checks with alerts before passing the
 * cell to the callback.
 */
using UnityEngine;

public class NCellDefense : NAbsCell
{
	public UISprite backGround;
	public UILabel LabelCost;
	public UILabel LabelName;
	public UILabel LabelNum;
	public UILabel LabelRequirement;
	public UISprite SpriteIcon;
	public UISprite Sprite_costIcon;

	public DBBuilding attr;
	public DBIslandUnit data;
	public bool isLocked;

	private int hadNum;
	private int totalNum;
	
	private string requirement = string.Empty;

	private DelegateWithParam clickCallback;

	public void init(DBIslandUnit a,  DelegateWithParam callback)
	{
		this.data = a;
		this.attr = DBCFBuilding.getbyGIDAndLev(a.gid, a.lev);
		clickCallback = callback;

		LabelCost.text = attr.BuildCost.ToString();
		LabelName.text = Utl.getLocString(attr.NameKey);

		DBHeadquartersLevs levsAttr = DBCFHeadquartersLevs.getbyID(SIsland.self.headquarters.lev);
		// GIDs 1001 to 1007 map to headquarters-level limits. Any other GID leaves `totalNum` at
		// its prior value, which is 0 on the first `init`.
		switch(attr.GID)
		{
		case 1001:
			totalNum = levsAttr.Turret;
			break;
		case 1002:
			totalNum = levsAttr.SpitfireTower;
			break;
		case 1003:
			totalNum = levsAttr.HeavyGun;
			break;
		case 1004:
			totalNum = levsAttr.Mortar;
			break;
		case 1005:
			totalNum = levsAttr.Cannon;
			break;
		case 1006:
			totalNum = levsAttr.Thunderbolt;
			break;
		case 1007:
			totalNum = levsAttr.DestroyerRocket;
			break;
		}

		hadNum = SIsland.self.getBuildingNumByGID(attr.GID);

		LabelNum.text = hadNum +"/"+totalNum;
		
		// `checkisLock` reads `hadNum` and `totalNum`, so it must run after both are set. It
		// compares `ArsenalLev` against the selected building's level.
		this.data.isLock = this.checkisLock();
		LabelRequirement.text = requirement;
		
		// A limit of 0 also locks the cell, although `checkisLock` adds no text for it. For
		// example, 2/2 locks with the maximum message.
		if(data.isLock || totalNum <=0 || hadNum >= totalNum)
		{
			data.isLock = true;
			Color buttonColor = Utl.newColor(100f, 100f, 100f, 180f);
			SpriteIcon.color = buttonColor;
			this.backGround.color = buttonColor;
		} else {
			data.isLock = false;
			this.backGround.color = Color.white;
			SpriteIcon.color = Color.white;
		}

		Utl.setSpriteFit(SpriteIcon, "buildingIcon_" +attr.Icon) ;
	}

	private bool checkisLock()
	{
		requirement = string.Empty;
		if(attr.ArsenalLev > GlVar.selectedBuilding.data.lev)
		{
			string need = Utl.getLocString("NeedArsenalLev");
			need = need.Replace("@Lev@", attr.ArsenalLev.ToString());
			requirement += need;
		}
		
		if(hadNum >= totalNum && totalNum>0)
		{
			requirement += Utl.getLocString("ReachedMaximumBuildNumber");
		}
		
		if(string.IsNullOrEmpty(requirement))
		{
			return false;
		}
		return true;
	}

	private void OnClick()
	{
		if(this.data.isLock)
		{
			NAlertTxt.add(Utl.getLocString("Locked"), Color.red, 0f);
			return;
		}

		if(this.hadNum >= this.totalNum)
		{
			NAlertTxt.add(Utl.getLocString("ReachedMaximumBuildNumber"), Color.red, 0f);
			return;
		}

		if(!DBUtl.isResEnough(attr.BuildRscType, attr.BuildCost))
		{
			NAlertTxt.add(Utl.getLocString("ResNotEnough"), Color.red, 0f);
			return;
		}

		if(this.clickCallback != null)
		{
			this.clickCallback(this);
        }
	}

	public int getLev
	{
		// Always returns 1, whatever `data.lev` holds.
		get{return 1;}
	}

	private void OnClickShowInfor()
	{
		NPanelBuildingInfor.self().init(this.attr, false, false);
		NPanelManager.showTopPanel(NPanelBuildingInfor.self(), true, true);
	}

	/// <summary>
	/// Logs the drag delta and passes it to `UIDragPanelContents` on this object so the scroll
	/// panel follows.
	/// </summary>
	private void OnDragCallback(Vector2 delta)
	{
		Debug.Log(delta.ToString());
		this.GetComponent<UIDragPanelContents>().OnDrag(delta);
	}
}
