/*
 * Handles taps on the scene background. A press starts a 0.5-second long-press timer. A drag or a
 * long press makes the following click be ignored. A plain click goes to onClickCallback if one is
 * set, or else to the unit under the last raycast hit, or else clears the building selection.
 */
using UnityEngine;

/// <summary>
/// 场景背景板.
/// </summary>
public class SBackGround : UIEventListener
{
	public DelegateWithParam onClickCallback;
	public static SBackGround self;
	private bool isDrag = false;
	private bool isLongPress = false;

	public SBackGround()
	{
		self = this;
	}

	public void OnClick()
	{
		if(!GlVar.newGuidMode && NPanelGuidMask.self.isActive)
		{
			NPanelGuidMask.self.hidePanel();
		}

		base.CancelInvoke("doLongPress");
		// Consumes the drag or long-press flag, so only this one click is suppressed.
		if(this.isDrag || this.isLongPress)
		{
			this.isDrag = false;
			this.isLongPress = false;
			return;
		}
		if(onClickCallback != null)
		{
			onClickCallback(MyMainCamera.lastHit);
		}
		else
		{
			var unit = SGrid4Terrain.self.getUnit(MyMainCamera.lastHit.point);
			if(unit != null)
			{
				// The cast assumes every unit found on the terrain grid is an SUnitScene.
				var unitScene = (SUnitScene)unit;
				unitScene.OnClick();
			}
			else
			{
				this.releaseBuilding();
			}
		}
	}

	public void releaseBuilding()
	{
		GlVar.setSelectedBuilding(null);
		SFourWayArrow.hide();
		NPanelMain.self().refreshBuildingPoc();
		NPanelMain.self().hideMenu();
		SIsland.self.gridRoot.hide();
		SIsland.self.setColliderValid();
		Cfg.self.s_MainCamera.eventReceiverMask = Cfg.self.s_GroundAndBuilding;
		Cfg.self.u_PanelScreenTouch.enabled = true;
	}

	void OnDrag(Vector2 delta)
	{
		if(!this.isLongPress)
		{
			this.isDrag = true;
		}
	}

	void OnPress(bool isPressed)
	{
		if(isPressed)
		{
			this.isLongPress = false;
			this.isDrag = false;
			// The timer is cancelled on release, in OnClick, and inside doLongPress when the mode
			// is not fight.
			Invoke("doLongPress", 0.5f);
		}
		else
		{
			this.isLongPress = false;
			this.isDrag = false;
			Cfg.self.u_PanelScreenTouch.canMove = true;
			CancelInvoke("doLongPress");
		}
	}

	private void doLongPress()
	{
		// Long presses count only in fight mode, and any other mode ends the repeat chain.
		if(GlVar.gameMode != GameMode.fight)
		{
			return;
		}

		if(this.isDrag)
		{
			return;
		}
		this.isLongPress = true;
		Cfg.self.u_PanelScreenTouch.canMove = false;
		if(onClickCallback != null)
		{
			onClickCallback(MyMainCamera.lastHit);
		}
		// While the press is held, the callback fires again every 0.2 seconds until release
		// cancels it.
		this.Invoke("doLongPress", 0.2f);
	}
}
