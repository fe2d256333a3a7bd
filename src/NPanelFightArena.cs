/*
 * Pre-battle arena overlay. refreshPanel shows full health bars and the VS sprite;
 * OnFinishPlayEffect slides both sides in and starts a 3-2-1 countdown tween; PlayCooldown counts
 * down once per tween finish and, at zero, moves the VS group and calls startArena 0.5 s later.
 * During the fight someDead shrinks the bar of the side that lost a ship, and end opens the result
 * panel.
 */
using UnityEngine;
using UtilTool;

public class NPanelFightArena : NAbsPanel
{
	        private int cooldownTime = 0;
	        private bool isAttacking = false;
	        public MyReposition rpLeft, rpRight, rpVS;
			public Transform vsSprite;
			public UILabel LabelNameLeft;
			public UILabel LabelNameRight;
	        public UISlider ProgressBarLeft, ProgressBarRight;
			public UISprite Sprite_campsIconLeft;
			public UISprite Sprite_campsIconRight;
			public UITweener cooldwonTw;
			public UILabel cooldownLb;
	
			/// <summary>
			/// Totals are the divisors for the bar fractions in someDead.
			/// </summary>
			private float totalSelfShipNum;
		    private float totalTargetShipNum;
	        private float currSelfShipNum;
	        private float currTargetShipNum;
			
			public FBattle.Type fightType = FBattle.Type.pvp;
		
	        public static NPanelFightArena self ()
	        {
		        return NPanelManager.getPanel ("PanelFightArena") as NPanelFightArena;
	        }

		    public void init(int selfShipNum, int targetShipNum)
	        {
		        // A negative count becomes 1 in the total, while the current count keeps the raw
		        // value.
		        this.totalSelfShipNum = selfShipNum < 0 ? 1 : selfShipNum;
		        this.totalTargetShipNum = targetShipNum < 0 ? 1 : targetShipNum;
		        this.currSelfShipNum = selfShipNum;
		        this.currTargetShipNum = targetShipNum;
	        }

	        public override void refreshPanel ()
	        {
		        this.ProgressBarLeft.sliderValue = 1;
		        this.ProgressBarRight.sliderValue = 1;
		        // Parks the VS group at y = -360 until PlayCooldown moves it back.
		        this.rpVS.transform.localPosition = new Vector3(0,-360,0);
		        NGUITools.SetActive(vsSprite.gameObject, true);
				NGUITools.SetActive(cooldwonTw.gameObject, false);
		    }   

        public override void hidePanel ()
        {
        	hideWithEffect (false);
        }
		 public override bool hideSelfOnKeyBack()
        {
                return false;
        }
        public override void procNetwork (OnNetWorkData data)
        {
        }
	
	private void OnClickButtonAngle()
	{
		// Each click turns the camera's look-at target a further 90 degrees about Y from its
		// current angles.
		TweenRotation tr = Cfg.self.s_CameraLookAtTarget.GetComponent<TweenRotation>();
		tr.from = Cfg.self.s_CameraLookAtTarget.transform.localEulerAngles;
		tr.to = tr.from + new Vector3(0,90,0);
		tr.Play(true);
	}
	
	private void OnFinishPlayEffect()
	{
		NGUITools.SetActive(vsSprite.gameObject, false);
		// Moves both sides to their places and starts the countdown at "3".
		this.rpLeft.repositionNow(Vector3.zero, null, Vector3.zero, MyReposition.RepsositionType.move, false);
		this.rpRight.repositionNow(Vector3.zero, null, Vector3.zero, MyReposition.RepsositionType.move, false);
		this.cooldownLb.text = "3";
		NGUITools.SetActive(cooldwonTw.gameObject, true);
		cooldwonTw.Reset();
		cooldwonTw.Play(true);
		
	}
	

	
	private void startArena()
	{
		FPublic.someOneJoin(null);
	}
	
	public void someDead(bool isOffese)
	{
		// true means the left (own) side; example: 10 ships, 3 lost, bar at 7/10 = 0.7, a float
		// division because the fields are floats.
		if (isOffese)
		{
			this.currSelfShipNum --;
			this.ProgressBarLeft.sliderValue = this.currSelfShipNum/totalSelfShipNum;
		}
		else
		{
			this.currTargetShipNum --;
			this.ProgressBarRight.sliderValue = this.currTargetShipNum/totalTargetShipNum;
		}	
	}
	
	private void PlayCooldown(UITweener tweener)
	{
		// The label text holds the count: "3" gives 2, then "2" gives 1, then "1" gives 0 and the
		// arena starts. int.Parse throws if the label is not a number.
		int cdTime = int.Parse(this.cooldownLb.text) - 1;
		if (cdTime <= 0)
		{
			this.Invoke("startArena", 0.5f);
			this.rpVS.repositionNow(Vector3.zero, null, Vector3.zero, MyReposition.RepsositionType.move, false);
            NGUITools.SetActive(vsSprite.gameObject, true);
			NGUITools.SetActive(cooldwonTw.gameObject, false);
		}else
		{
			// Replays the tween so its finish calls this method again for the next number.
			this.cooldwonTw.Reset();
			this.cooldwonTw.Play(true);
			this.cooldownLb.text = cdTime.ToString();
		}
	}
	
	public void end()
	{
		// Opens the result panel on top.
		NPanelManager.showTopPanel(NPanelFightResult.self());
	}	
}
