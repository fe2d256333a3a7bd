/*
 * Runs a portrait dialogue from a list of DBTalking entries, one entry at a time. show stores the
 * list, side and finish callback, then opens the panel. The panel manager's showPanel and
 * refreshPanel reset the widgets and start at entry 0. For each entry, showTalkingData plays a
 * portrait tween forward, and onRoleShow fills in the text. A click plays the tween back, and
 * onRoleHide flips the side and moves on to the next entry. Past the last entry the panel closes
 * at once and the callback runs.
 */
using System.Collections;
using UnityEngine;

public class NPanelRoleTalking : NAbsPanel
{
    public const string pName = "PanelRoleTalking";

    public GameObject contentLeft;
    public TweenPosition tweenLeft;
    public UILabel LabelContentLeft;
    public UISprite sp_roleLeft;

    public GameObject contentRight;
    public TweenPosition tweenRight;
    public UILabel LabelContentRight;
    public UISprite sp_roleRight;

    /// <summary>
    /// Gate for onClick. It is false while a portrait tween runs and set true in onRoleShow once
    /// the text is up, so clicks during an animation are ignored.
    /// </summary>
    private bool finishShowTalking = false;

    /// <summary>
    /// Side used for the current entry. It starts from the dir given to show and flips in
    /// onRoleHide after each entry. For example, starting left, entries 0, 2 and 4 use the left
    /// widgets and entries 1 and 3 use the right.
    /// </summary>
    private TalkingDir talkingDir;
    private ArrayList talkingData;
    /// <summary>
    /// Position of the entry on screen. refreshPanel resets it to 0 and onClick advances it.
    /// </summary>
    private int index;
    private DelegateWithNoneParam onFinishCallback;

    public static NPanelRoleTalking _self;

    /// <summary>
    /// Looks the panel up through NPanelManager on first use and keeps it in _self for later calls.
    /// </summary>
    public static NPanelRoleTalking self()
    {
        if (_self == null)
        {
            _self = NPanelManager.getPanel(pName) as NPanelRoleTalking;
        }
        return _self;
    }

    public override void procNetwork(NAbsPanel.OnNetWorkData data)
    {

    }

    /// <summary>
    /// With null or empty data the callback runs right away and the panel never opens. Otherwise
    /// the state is stored on the panel before showTopPanel, because the showPanel and refreshPanel
    /// path reads it.
    /// </summary>
    public static void show(ArrayList talkingData, DelegateWithNoneParam finishCallback, TalkingDir dir = TalkingDir.left)
    {
        if (talkingData == null || talkingData.Count <= 0)
        {
            if (finishCallback != null)
            {
                finishCallback();
            }
            return;
        }

        self().talkingDir = dir;
        self().talkingData = talkingData;
        self().onFinishCallback = finishCallback;
        NPanelManager.showTopPanel(self(), true, true);
    }

    /// <summary>
    /// Empties the same ArrayList the caller passed to show, then drops the reference and hides
    /// with the panel effect.
    /// </summary>
    public override void hidePanel()
    {
        talkingData.Clear();
        talkingData = null;
        hideWithEffect(false);
    }

    public override bool hideSelfOnKeyBack()
    {
        return false;
    }

    /// <summary>
    /// Hides both text boxes and both portrait objects first, so only the side chosen in
    /// showTalkingData becomes visible.
    /// </summary>
    public override void showPanel()
    {
        finishShowTalking = false;
        showWithEffect();
        NGUITools.SetActive(contentRight, false);
        NGUITools.SetActive(contentLeft, false);
        NGUITools.SetActive(tweenLeft.gameObject, false);
        NGUITools.SetActive(tweenRight.gameObject, false);
        refreshPanel();
    }
    
    public override void refreshPanel()
    {
        
        if (talkingData == null || talkingData.Count < 0)
        {
            NPanelManager.hideTopPanelImmed();
            
            if (onFinishCallback != null)
            {
                onFinishCallback();
            }
            return;
        }
        index = 0;
        showTalkingData();
    }

    /// <summary>
    /// Once index reaches the list size, the panel is hidden at once and onFinishCallback fires.
    /// With 3 entries, this happens on the call that follows the click on the third entry.
    /// </summary>
    private void showTalkingData()
    {

        if (talkingData == null || talkingData.Count <= 0 || index >= talkingData.Count)
        {
            NPanelManager.hideTopPanelImmed();


            if (onFinishCallback != null)
            {
                onFinishCallback();
            }
            return;
        }

        DBTalking talking = talkingData[index] as DBTalking;
        finishShowTalking = false;
        TweenPosition tw;
        if (talkingDir == TalkingDir.left)
        {
            // The sprite name is "icon_" followed by the entry's RoleIcon. The left portrait is
            // set to a 180 degree Y rotation, and the right portrait below is set to zero
            // rotation.
            Utl.setSpriteFit(sp_roleLeft, "icon_" + talking.RoleIcon);

            if (talking.RoleIcon == "person01")
            {
                sp_roleLeft.transform.localEulerAngles = new Vector3(0, 180, 0);
            }
            else if (talking.RoleIcon == "person02")
            {
                sp_roleLeft.transform.localEulerAngles = new Vector3(0, 180, 0);
            }
            else
            {
                sp_roleLeft.transform.localEulerAngles = new Vector3(0, 180, 0);
            }

            tw = tweenLeft;
        }
        else
        {
            Utl.setSpriteFit(sp_roleRight, "icon_" + talking.RoleIcon);

            if (talking.RoleIcon == "person01")
            {
                sp_roleRight.transform.localEulerAngles = Vector3.zero;
            }
            else if (talking.RoleIcon == "person02")
            {
                sp_roleRight.transform.localEulerAngles = Vector3.zero;
            }
            else
            {
                sp_roleRight.transform.localEulerAngles = Vector3.zero;
            }

            tw = tweenRight;
        }

        
        if (index < talkingData.Count)
        {
            // Resetting before playing forward restarts the tween from its start for every entry.
            // onRoleShow is hooked as the finish handler, so the text appears only after the
            // portrait has arrived.
            tw.Reset();
            
            tw.onFinished = onRoleShow;
            tw.Play(true);
            NGUITools.SetActive(tw.gameObject, true);
        }
    }

    /// <summary>
    /// Finish handler of the forward tween. It writes the localized ContentKey text into the
    /// current side's label, shows that box, and opens the click gate.
    /// </summary>
    private void onRoleShow(UITweener tw)
    {
        if (index < talkingData.Count)
        {
            DBTalking talking = talkingData[index] as DBTalking;
            if(talkingDir == TalkingDir.left)
            {
                LabelContentLeft.text = Utl.getLocString(talking.ContentKey);
                NGUITools.SetActive(contentLeft, true);
            }
            else
            {
                LabelContentRight.text = Utl.getLocString(talking.ContentKey);
                NGUITools.SetActive(contentRight, true);
            }
        }

        finishShowTalking = true;
    }

    /// <summary>
    /// Clearing the gate before anything else stops a second click from skipping an entry. The text
    /// is hidden and index advanced, then the same side's tween plays backwards with onRoleHide as
    /// its finish handler.
    /// </summary>
    private void onClick()
    {
        if(!finishShowTalking)
        {
            return;
        }
        finishShowTalking = false;
        index++;

        if (talkingDir == TalkingDir.left)
        {
            NGUITools.SetActive(contentLeft, false);
            tweenLeft.onFinished = onRoleHide;
            tweenLeft.Play(false);
        }
        else
        {
            NGUITools.SetActive(contentRight, false);
            tweenRight.onFinished = onRoleHide;
            tweenRight.Play(false);
        }
    }

    /// <summary>
    /// Runs after the reverse tween. It hides this side's portrait and switches talkingDir, then
    /// re-enters showTalkingData, which either starts the next entry or ends the dialogue.
    /// </summary>
    private void onRoleHide(UITweener tw)
    {
        if (talkingDir == TalkingDir.left)
        {
            NGUITools.SetActive(tweenLeft.gameObject, false);
            talkingDir = TalkingDir.right;
        }
        else
        {
            NGUITools.SetActive(tweenRight.gameObject, false);
            talkingDir = TalkingDir.left;
        }
        showTalkingData();
    }
}
