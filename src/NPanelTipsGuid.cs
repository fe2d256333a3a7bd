/*
 * Shows a guide tip as a character figure that slides in on the left, followed by a localized
 * message, an optional goto button and a talking sound; on click the figure slides back out and
 * the panel hides. show() stores the content on the lazily cached panel and shows it. showPanel
 * resets state and calls refreshPanel, which picks a pooled figure matching the person type and
 * plays tweenLeft forward. When that tween finishes, onRoleShow fills the text and sets
 * finishShowTalking. Only after that does onClick reverse the tween, and onRoleHide then hides the
 * top panel.
 */
using UnityEngine;
using System;

public class TipsGuidContent
{
	/// <summary>
	/// Picks the figure kind refreshPanel borrows from the unit pools and the talking sound
	/// onRoleShow plays.
	/// </summary>
	public NPanelTipsGuid.PersonType person;
	public string contentKey;
	/// <summary>
	/// When set, onRoleShow shows the goto button and OnClickGoto invokes this after starting the
	/// slide-out; when null the button stays hidden.
	/// </summary>
	public DelegateWithNoneParam onClick;
}
	
public class NPanelTipsGuid : NAbsPanel
{
    public enum PersonType
    {
		worker,
		woman
    }
    
    public const string pName = "PanelTipsGuid";
	public GameObject contentLeft;
	public TweenPosition tweenLeft;
	public UILabel LabelContentLeft;	
	public SFigure sp_roleLeft;	
	public GameObject buttonGoto;	
	private TalkingDir talkingDir;
	public static NPanelTipsGuid _self;
	/// <summary>
	/// Click gate: false while the figure slides in, and true once onRoleShow has shown the text.
	/// onClick clears it again, so clicks during either animation are ignored.
	/// </summary>
	private bool finishShowTalking;
	private TipsGuidContent data;
	
    public static NPanelTipsGuid self()
    {
        if( _self == null )
        {
            _self = NPanelManager.getPanel( pName ) as NPanelTipsGuid;
        }
        return _self;
    }
    public override void procNetwork( NAbsPanel.OnNetWorkData data )
    {
        
    }
	public static void show(TipsGuidContent data)
    {		
        // Stored before the panel is shown so it is in place when showPanel calls refreshPanel,
        // which reads data.person.
        self().data = data;	
		NPanelManager.showTopPanelImm(self(),true, true);
    }
    
    public override void hidePanel()
    {
        hideWithEffect(false);
    }
    public override bool hideSelfOnKeyBack()
    {
		return false;
    }
	
	public override void showPanel()
	{
		finishShowTalking = false;
        showWithEffect();		
		// The text bubble and figure holder start hidden, so nothing is visible until the slide-in
		// runs.
		NGUITools.SetActive(contentLeft,false);
		NGUITools.SetActive(tweenLeft.gameObject,false);				
		refreshPanel();
	}
	
	public override void refreshPanel()
	{
		TweenPosition tween = null;		
		if( talkingDir == TalkingDir.left )
		{
			tween = tweenLeft;
			// A figure already of the requested kind is kept. One of the other kind is returned to
			// its pool, cleaned and hidden before a new one is borrowed. With no figure yet, one
			// is simply borrowed.
			if( data.person == PersonType.woman)
			{
				if( sp_roleLeft != null )
				{
					if( sp_roleLeft is SWoman ){ }
					else if( sp_roleLeft is SWorker )
					{
						WarUnitPool.returnWorker(sp_roleLeft as SWorker);
						sp_roleLeft.clean();
						NGUITools.SetActive(sp_roleLeft.gameObject, false);
						sp_roleLeft = WarUnitPool.womanPool.borrowObject(  string.Empty );
					}
				}
				else
				{
					sp_roleLeft = WarUnitPool.womanPool.borrowObject(  string.Empty );
				}
				// Parenting under the tween object makes the figure move with the slide. It is
				// then set to a fixed offset, rotation and scale, put in idle, and has its
				// collider disabled so it does not take clicks itself.
				sp_roleLeft.transform.parent = tweenLeft.transform;	
				sp_roleLeft.transform.localPosition = new Vector3( 137f, 30f, 0 );
				sp_roleLeft.mbody.transform.localPosition = Vector3.zero;
				sp_roleLeft.transform.localEulerAngles = new Vector3(15f, 180f, 0f);
				sp_roleLeft.transform.localScale = new Vector3(226f, 226f, 226f);
				NGUITools.SetLayer(sp_roleLeft.gameObject, 10);
				NGUITools.SetActive(sp_roleLeft.gameObject,true);	
				sp_roleLeft.setAction( SRoleAction.Action.idel, null );
				sp_roleLeft.role.animator.SetFloat("SubAction",0);
				sp_roleLeft.boxCollider.enabled = false;
			}
			else
			{
				if(sp_roleLeft != null)
				{
					if( sp_roleLeft is SWorker ){}
					else if( sp_roleLeft is SWoman )
					{
						WarUnitPool.womanPool.returnObject( sp_roleLeft as SWoman );
						sp_roleLeft.clean();
						NGUITools.SetActive(sp_roleLeft.gameObject, false);
						sp_roleLeft = WarUnitPool.borrowWorker();
					}
				}
				else
				{
					sp_roleLeft = WarUnitPool.borrowWorker();
				}
				
				// Same placement as the woman branch, so both kinds of figure appear in the same
				// spot and pose.
				sp_roleLeft.transform.parent = tweenLeft.transform;	
				sp_roleLeft.transform.localPosition = new Vector3( 137f, 30f, 0 );
				sp_roleLeft.mbody.transform.localPosition = Vector3.zero;
				sp_roleLeft.transform.localEulerAngles = new Vector3(15f, 180f, 0f);
				sp_roleLeft.transform.localScale = new Vector3(226f, 226f, 226f);
				NGUITools.SetLayer(sp_roleLeft.gameObject, 10);
				NGUITools.SetActive(sp_roleLeft.gameObject,true);	
				sp_roleLeft.setAction( SRoleAction.Action.idel, null );
				sp_roleLeft.role.animator.SetFloat("SubAction",0);
				sp_roleLeft.boxCollider.enabled = false;
			}
		}
		
		if (data!=null)
		{
            // Calling Reset before Play(true) makes every showing start the slide from the tween's
            // beginning; onFinished hands control to onRoleShow.
            tween.Reset();
            tween.onFinished = onRoleShow;      
            tween.Play(true);
            NGUITools.SetActive(tween.gameObject,true);
		}
	}
	
	private void onRoleShow( UITweener tw )
	{
		if( talkingDir == TalkingDir.left )
		{
			LabelContentLeft.text = Utl.getLocString(data.contentKey);
			NGUITools.SetActive(contentLeft,true);
			if( data.onClick != null)
			{
				NGUITools.SetActive(buttonGoto, true);
			}
			else
			{
				NGUITools.SetActive(buttonGoto, false);
			}
			if( data.person == PersonType.woman)
			{
				// The woman's voice plays at volume 0.3 and the worker's at 1.
				Utl.playSound("aif/WomanTalking", 0.3f, 1);
			}
			else
			{
				Utl.playSound("aif/WorkerTalking", 1f, 1);
			}
		}
		else if( talkingDir == TalkingDir.right )
		{
			
		}
		finishShowTalking = true;
	}
	
	public void onClick()
	{
		if( !finishShowTalking )return;
		// Cleared at once so a second click during the slide-out does not start another reverse
		// play.
		finishShowTalking = false;
		if( talkingDir == TalkingDir.left )
		{
			NGUITools.SetActive(contentLeft,false);
			tweenLeft.onFinished = onRoleHide;     
			tweenLeft.Play(false);
		}
		else if( talkingDir == TalkingDir.right )
		{
		}
	}
	
	private void onRoleHide( UITweener tw )
	{
		if( talkingDir == TalkingDir.left )
		{
			NGUITools.SetActive(tweenLeft.gameObject,false);
		}
		
		// Runs only after the reverse tween ends, so the panel closes once the figure has left.
		NPanelManager.hideTopPanelImmed();
	}
	
	private void OnClickGoto()
	{
		// Forcing the flag lets the goto button close the tip even when onClick's gate would
		// reject the click; the caller's action runs afterwards.
		finishShowTalking = true;
		onClick();
		if( data != null && data.onClick != null )
		{
			data.onClick();
		}
	}
	
}
