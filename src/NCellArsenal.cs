/*
 * Drives one unit cell of the arsenal panel. `init` loads ship or magic config by `data.type` and
 * sets the icon, cost or count, lock state and level pips. It also picks forward mode, which adds
 * units and shows the cost, or reverse mode, which removes queued units and shows the count. In
 * normal game mode a tap sends one `produceArmy` request of +1 or -1. A hold starts a repeating
 * `countNum` loop whose steps add up in `totalNumber`, and the total is sent in a single request
 * on release.
 */
using System;
using UnityEngine;

public class NCellArsenal : NAbsCell
{

	public UISprite InforSprite;
	public UISprite Background;
	public UISprite SpriteIcon;
	public UISprite Sprite_CostIcon;
	public UILabel LabelNum;
	public UILabel LabelName;

	public DBIslandUnit data;
	public DBWarUnit attr;
	public DBMagic attrMagic;

	public GameObject ButtonInfor;
	public Transform content;
	public GameObject levsRoot;
	public UISprite Sprite_lev1;
	public UISprite Sprite_lev2;
	public UISprite Sprite_lev3;
	public UISprite Sprite_lev4;
	public UISprite Sprite_lev5;

	private string requirement = string.Empty;

	/// <summary>
	/// Holds the step encoded by `NumEx.int2Bio`. Read and write it only through `cutNum` so the
	/// value is decoded.
	/// </summary>
	private int _cutNum;
	public int cutNum
	{
		get { return NumEx.bio2Int(_cutNum); }
		set { _cutNum = NumEx.int2Bio(value); }
	}
	private bool isOnLongPress;

	/// <summary>
	/// Net units added (positive) or removed (negative) during the current hold. `OnPress` sends it
	/// on release.
	/// </summary>
	private int totalNumber;

	private SBuildingArsenal arsenal;
	/// <summary>
	/// True makes this cell add units to build. False makes it remove units from `data.num`.
	/// </summary>
	private bool isForward = true;

	DelegateWithParam OnPressDownCallback;
	DelegateWithParam OnPressCallback;
	DelegateWithParam OnClickCallback;

	private Vector3 backGroundScale = Vector3.one;

	/// <summary>
	/// Delay before the next `countNum` step. Each step lowers it by 0.03 down to 0.05, so steps
	/// speed up the longer the hold lasts.
	/// </summary>
	private float countNumTime = 0.3f;
	/// <summary>
	/// Set by `OnDrag` and cleared on press down. While set, `doOnpress` and `countNum` stop, so
	/// scrolling the list doesn't change counts.
	/// </summary>
	private bool isDrag;

	private bool isPlaySound = true;

	public void init(SBuildingArsenal arsenal, DBIslandUnit dShip, DelegateWithParam pressDownCallback, DelegateWithParam pressCallback, DelegateWithParam onClickCallback, bool forward = true)
	{
		this.arsenal = arsenal;
		OnPressDownCallback = pressDownCallback;
		OnPressCallback = pressCallback;
		OnClickCallback = onClickCallback;

		this.data = dShip;

		string nameKey = string.Empty;
		// Ship types read war-unit config at the tech level, clamped to 1..maxLev. For example,
		// tech 0 becomes 1, and tech 7 with a max of 5 becomes 5.
		if(data.type == 1000 || data.type == 1002)
		{
			this.data.lev = DBUtl.shipTechLev(data.gid, true);
			this.data.lev = data.lev <= 0 ? 1 : data.lev;

			int maxLev = DBCFWarUnit.getMaxLev(data.gid);
			this.data.lev = data.lev > maxLev ? maxLev : data.lev;

			attr = DBCFWarUnit.getbyGIDAndLev(data.gid, data.lev);
			if(data.type == 1000)
			{
				Utl.setSpriteFit(SpriteIcon, "ShipIcon_" + attr.Icon);
			}
			else
			{
				SpriteIcon.spriteName = "ShipIcon_" + attr.Icon;
			}

			nameKey = attr.NameKey;
		}
		else if(data.type == 8)
		{
			// Magic uses `data.lev` as given, without the clamping above.
			attrMagic = DBCFMagic.getbyGIDAndLev(data.gid, data.lev);
			Utl.setSpriteFit(SpriteIcon, "icon_icon_" + attrMagic.Icon);
			nameKey = attrMagic.NameKey;
		}

		this.isForward = forward;
		// Forward mode shows the resource icon and build cost, and shows the existing count in the
		// name label only when it is above zero.
		if(isForward)
		{
			NGUITools.SetActive(Sprite_CostIcon.gameObject, true);
			// The cost icon is chosen by `BuildRscType1` "o" or "g". Any other value leaves the
			// sprite as it was.
			if(this.attr.BuildRscType1 == "o")
			{
				Sprite_CostIcon.spriteName = "icon_icon_shiyou";
			}
			else if(this.attr.BuildRscType1 == "g")
			{
				Sprite_CostIcon.spriteName = "icon_iocn_jinbi";
			}
			LabelNum.text = this.attr.BuildCost.ToString();

			Background.spriteName = "building_daojugezi_01";

			LabelName.text = dShip.num > 0 ? dShip.num.ToString() : string.Empty;

			this.transform.localScale = new Vector3(1f, 1f, 1f);

			NGUITools.SetActive(this.ButtonInfor, true);
			Utl.setSpriteFit(this.InforSprite, "building_zhandou_xiangxi");
		} 
		else
		{
			NGUITools.SetActive(Sprite_CostIcon.gameObject, false);
			this.LabelNum.text = this.data.num.ToString();

			// Reverse cells are mirrored horizontally only in normal game mode.
			if((int)GlVar.gameMode == (int)GameMode.normal)
			{
				this.transform.localScale = new Vector3(-1f, 1f, 1f);
			}
			else
			{
				this.transform.localScale = new Vector3(1f, 1f, 1f);
			}

			LabelName.text = string.Empty;

			// In fight mode the info button is hidden. Otherwise it shows a minus icon, and
			// `OnClickInfor` routes its tap to `OnClick` to remove one unit.
			if(GlVar.gameMode == GameMode.fight)
			{
				NGUITools.SetActive(this.ButtonInfor, false);
			}
			else
			{
				NGUITools.SetActive(this.ButtonInfor, true);
				Utl.setSpriteFit(this.InforSprite, "icon_jian");
			}
		}

		// Clears step and requirement text left by an earlier `init` of this cell.
		cutNum = 0;
		requirement = string.Empty;

		// The lock is recomputed only in forward mode. Reverse mode keeps `data.isLock` as it was
		// passed in.
		if(isForward)
		{
			this.data.isLock = this.checkLock();
		}

		if(this.data.isLock)
		{
			Color buttonColor = Utl.newColor(100f, 100f, 100f, 180f);
			SpriteIcon.color = buttonColor;
			Background.spriteName = "building_daojugezi_03";
		} else {
			Background.spriteName = "building_daojugezi_01";
			SpriteIcon.color = Color.white;
		}

		// Undoes any raise and enlarge left by `setSelected`.
		content.localScale = Vector3.one;
		Vector3 contentPos = content.localPosition;
		contentPos.y = 0f;
		content.localPosition = contentPos;

		// Lights lev-1 pips. Level 2 lights one and level 6 lights all five; level 1 or below, or
		// above 6, lights none.
		switch(data.lev-1)
		{
		case 1:
			NGUITools.SetActive(Sprite_lev1.gameObject, true);
			NGUITools.SetActive(Sprite_lev2.gameObject, false);
			NGUITools.SetActive(Sprite_lev3.gameObject, false);
			NGUITools.SetActive(Sprite_lev4.gameObject, false);
			NGUITools.SetActive(Sprite_lev5.gameObject, false);
			break;
		case 2:
			NGUITools.SetActive(Sprite_lev1.gameObject, true);
			NGUITools.SetActive(Sprite_lev2.gameObject, true);
			NGUITools.SetActive(Sprite_lev3.gameObject, false);
			NGUITools.SetActive(Sprite_lev4.gameObject, false);
			NGUITools.SetActive(Sprite_lev5.gameObject, false);
			break;
		case 3:
			NGUITools.SetActive(Sprite_lev1.gameObject, true);
			NGUITools.SetActive(Sprite_lev2.gameObject, true);
			NGUITools.SetActive(Sprite_lev3.gameObject, true);
			NGUITools.SetActive(Sprite_lev4.gameObject, false);
			NGUITools.SetActive(Sprite_lev5.gameObject, false);
			break;
		case 4:
			NGUITools.SetActive(Sprite_lev1.gameObject, true);
			NGUITools.SetActive(Sprite_lev2.gameObject, true);
			NGUITools.SetActive(Sprite_lev3.gameObject, true);
			NGUITools.SetActive(Sprite_lev4.gameObject, true);
			NGUITools.SetActive(Sprite_lev5.gameObject, false);
			break;
		case 5:
			NGUITools.SetActive(Sprite_lev1.gameObject, true);
			NGUITools.SetActive(Sprite_lev2.gameObject, true);
			NGUITools.SetActive(Sprite_lev3.gameObject, true);
			NGUITools.SetActive(Sprite_lev4.gameObject, true);
			NGUITools.SetActive(Sprite_lev5.gameObject, true);
			break;
		default:
			NGUITools.SetActive(Sprite_lev1.gameObject, false);
			NGUITools.SetActive(Sprite_lev2.gameObject, false);
			NGUITools.SetActive(Sprite_lev3.gameObject, false);
			NGUITools.SetActive(Sprite_lev4.gameObject, false);
			NGUITools.SetActive(Sprite_lev5.gameObject, false);
			break;
		}
	}

	private bool checkLock()
	{
		requirement = string.Empty;
		if(this.arsenal != null && this.attr.ArsenalLev > this.arsenal.data.lev)
		{
			string need = Utl.getLocString("NeedArsenalLev");
			need = need.Replace("@Lev@", this.attr.ArsenalLev.ToString());
			requirement += need;
		}

		if(string.IsNullOrEmpty(requirement))
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Lifts the content by 35 and scales it by 1.1. `setUnSelected` and `init` return it to rest.
	/// </summary>
	public void setSelected()
	{
		Vector3 pos = content.localPosition;
		pos.y = 35f;
		content.localPosition = pos;
		content.localScale = Vector3.one * 1.1f;
	}

	public void setUnSelected()
	{
		Vector3 pos = content.localPosition;
		pos.y = 0f;
		content.localPosition = pos;
		content.localScale = Vector3.one;
	}

	public void OnClick()
	{
		// Releasing after a long press also raises a click. This flag swallows that click, because
		// `OnPress` already sent the batch.
		if(this.isOnLongPress)
		{
			this.isOnLongPress = false;
			return;
		}

		// Only normal game mode changes counts. Other modes just run the callback and play the
		// sound.
		if((int)GlVar.gameMode == (int)GameMode.normal)
		{
			if(this.isForward)
			{
				if(this.data.isLock)
				{
					NAlertTxt.add(Utl.getLocString("Locked"), Color.red, 0f);
					return;
				}
				if(!check4Proc())
				{
					return;
				}
			}

			int tmp = 1;
			if(this.isForward)
			{
				cutNum = 1;
				tmp = 1;
			}
			else
			{
				cutNum = -1;
				tmp = -1;
			}

			this.totalNumber = tmp;
			if(!this.isForward)
			{
				updateCutNum(cutNum);
			}
			else
			{
				data.num = data.num <= 0 ? 0 : data.num;
			}
			// Sends amount tmp and resource change -tmp × `BuildCost`. Building one unit at cost
			// 50 sends -50; removing one sends +50.
			Net.produceArmy(data.bid, data.gid, tmp, attr.BuildRscType1, -1 * tmp * attr.BuildCost);
			// Cleared so the ±1 already sent isn't sent again by a later release.
			this.totalNumber = 0;
		}

		if(this.OnClickCallback != null)
		{
			this.OnClickCallback(this);
		}

		playSound();
		this.cutNum = 0;
	}

	private void OnDrag(Vector2 delta)
	{
		isDrag = true;
	}

	public void OnPress(bool isPressed)
	{
		if((int)GlVar.gameMode != (int)GameMode.normal)
		{
			return;
		}

		// Each press and release shows this cell's requirement text on the current arsenal page.
		NPanelArsenalTotal.currPage.setLabelRequirement(requirement);

		if(!isPressed)
		{
			// Release cancels pending steps and sends the accumulated batch once. For example,
			// five forward steps send 5 and -5 × cost.
			cutNum = 0;
			CancelInvoke("playSound");
			CancelInvoke("doOnpress");
			CancelInvoke("countNum");
			if(Mathf.Abs(this.totalNumber) > 0)
			{
				Net.produceArmy(data.bid, data.gid, this.totalNumber, attr.BuildRscType1, -1 * this.totalNumber * attr.BuildCost);
			}
		}
		else
		{
			this.totalNumber = 0;
			isDrag = false;
			this.isOnLongPress = false;
			// `doOnpress` runs only if the press lasts half a second. An earlier release cancels
			// it and leaves the tap to `OnClick`.
			Invoke("doOnpress", 0.5f);
		}
	}

	private void doOnpress()
	{
		if(isDrag){return;}

		if(data.isLock)
		{
			NAlertTxt.add(Utl.getLocString("Locked"), Color.red, 0f);
			return;
		}

		if(isForward)
		{
			if(!check4Proc())
			{
				return;
			}
			cutNum = 1;
		}
		else
		{
			cutNum = -1;
		}

		// Reverse steps stop at zero. With `data.num` at 0, the step becomes 0, so nothing is
		// removed or counted.
		if(!isForward)
		{
			if((data.num + cutNum) < 0)
			{
				cutNum = 0;
				data.num = 0;
			}
			updateCutNum(cutNum);
		}

		totalNumber += cutNum;
		data.num = data.num <= 0 ? 0 : data.num;

		// The interval reset and `OnPressDownCallback` happen only on the first step of a hold.
		if(!isOnLongPress)
		{
			this.countNumTime = 0.3f;
			if(OnPressDownCallback != null)
			{
				OnPressDownCallback(this);
			}
		}
		// Set before `countNum` so the loop runs and the click after release is swallowed.
		isOnLongPress = true;

		playSound();
		countNum();
	}

	/// <summary>
	/// Adds one ±1 step, calls `OnPressCallback` and reschedules itself. It ends on drag, on a
	/// failed `check4Proc` or when a reverse step hits 0. Intervals run 0.27, 0.24 and so on,
	/// reaching the 0.05 floor on the ninth step.
	/// </summary>
	private void countNum()
	{
		if(isDrag){return;}

		if(this.isOnLongPress)
		{
			if(isForward)
			{
				cutNum = 1;
			}
			else
			{
				cutNum = -1;
			}

			if(isForward)
			{
				if(!check4Proc())
				{
					return;
				}
			}

			if(!isForward)
			{
				if((data.num + cutNum) < 0)
				{
					cutNum = 0;
					data.num = 0;
				}

				updateCutNum(cutNum);
			}

			totalNumber += cutNum;

			if(OnPressCallback != null)
			{
				OnPressCallback(this);
			}

			if(cutNum == 0)
			{
				return;
			}

			this.countNumTime -= 0.03f;

			this.countNumTime = countNumTime <= 0.05f ? 0.05f : countNumTime;

			playSound();

			Invoke("countNum", this.countNumTime);
		}
	}

	/// <summary>
	/// Forward precondition: `usedTroopHousing` plus `SpaceSize` must fit `SpaceLimited`, so 18 + 3
	/// against a limit of 20 fails. `diffRes` must also not go negative. On failure it zeroes the
	/// step and alerts; a resource shortfall also offers a Buy dialog that opens the shop through
	/// `gotoBuyRes`.
	/// </summary>
	private bool check4Proc()
	{
		if(NPanelArsenalTotal.currPage.usedTroopHousing + attr.SpaceSize > NPanelArsenalTotal.currPage.arsenal.attr.SpaceLimited)
		{
			NAlertTxt.add(Utl.getLocString("ReachedMaximumBuildNumber"), Color.red, 0f);
			cutNum = 0;
			return false;
		}

		int resDiff = DBUtl.diffRes(attr.BuildRscType1, attr.BuildCost);
		if(resDiff < 0)
		{
			NAlertTxt.add(Utl.getLocString("ResNotEnough"), Color.red, 0f);
			NPanelAlert.show(AlertSize.SmallAlert, Utl.getLocString("ResNotEnough"), "Buy", new DelegateWithNoneParam(this.gotoBuyRes), "Cancel", null, true);
			cutNum = 0;
			return false;
		}

		return true;
	}

	private void gotoBuyRes()
	{
		NPanelShop2.self().init("1");
		NPanelManager.showTopPanel(NPanelShop2.self(), true, true);
	}

	private void playSound()
	{
		Utl.playSound("aif/button_click", 10f, 1);
	}

	/// <summary>
	/// In reverse mode, applies n to `data.num`, relabels the count and dims the background at zero
	/// or below.
	/// </summary>
	public void updateCutNum(int n = 0)
	{
		if(!isForward)
		{
			this.data.num += n;
			this.LabelNum.text = this.data.num + string.Empty;
			
			if(this.data.num <= 0)
			{
				this.Background.spriteName = "building_daojugezi_03";
			}
			else
			{
				this.Background.spriteName = "building_daojugezi_01";
			}
		}
		// Stores -n × `BuildCost` into the headquarters only while the arsenal total panel is on
		// top. Removing one unit at cost 50 stores 50.
		if(NPanelManager.topPanel.name == "PanelArsenalTotal")
		{
			SIsland.self.headquarters.storageRes(attr.BuildRscType1, n * attr.BuildCost * -1);
		}
	}

	private void OnClickInfor()
	{
		// Reverse cells use the info button to remove one unit. Forward cells open the unit info
		// panel.
		if(!this.isForward)
		{
			OnClick();
			return;
		}

		NPanelUnitInfor.self().init(this.attr, false);
		NPanelManager.showTopPanel(NPanelUnitInfor.self(), true, true);
	}

	private void OnDesable()
	{
		if(this.data != null)
		{
			this.data.gid = 0;
		}
	}

	/// <summary>
	/// Cancels every pending `Invoke`, so a hold loop or delayed press can't run while the cell is
	/// disabled.
	/// </summary>
	private void OnDisable()
	{
		CancelInvoke();
	}
}
