/*
 * Plays back a recorded pvp battle with a countdown and a star display. refreshPanel resets the
 * stars, starts FBattle with no units and no loot, and schedules replay 3 s later. replay clamps
 * the recorded length to between 1 and 180 whole seconds and starts a coroutine that updates the
 * countdown each second. It then starts FBattle playback, and the progress and stars come back
 * through refershPersent. finishReplay stops the timers and shows the replay button, and
 * OnClickReplay reloads the enemy island in playback mode.
 */
using System.Collections;
using UnityEngine;

public class NPanelFightReplay : NAbsPanel
{
    public const string pName = "PanelFightReplay";

    public UILabel LabelCooldownTime;

    public UILabel LabelPersent;
    public UISprite Sprite_star1;
    public UISprite Sprite_star2;
    public UISprite Sprite_star3;

    public TweenPosition tweenStar1;
    public TweenPosition tweenStar2;
    public TweenPosition tweenStar3;
    public GameObject ButtonReplay;

    public static NPanelFightReplay self()
    {
        return NPanelManager.getPanel(pName) as NPanelFightReplay;
    }

    /// <summary>
    /// Last star count shown, so stars animate only when the count changes.
    /// </summary>
    int oldStar=0;
    /// <summary>
    /// Milliseconds left, counted down by the cooldown coroutine.
    /// </summary>
    long battleLongTime=0;
    public override void refreshPanel()
    {
        NGUITools.SetActive(tweenStar1.gameObject, false);
        NGUITools.SetActive(tweenStar2.gameObject, false);
        NGUITools.SetActive(tweenStar3.gameObject, false);
        LabelPersent.text = "0%";
		int robbedGold = 0;
		int robbedOil = 0;
		FBattle.self.begain(0, FBattle.Type.pvp, 0, robbedGold, robbedOil, false);
		LabelCooldownTime.text = string.Empty;
        NGUITools.SetActive(ButtonReplay, false);
        Invoke("replay",3f);
    }

    private void replay()
    {
        long fightTime=180;

        // The length is stored in milliseconds and cut to whole seconds. Zero, negative or
        // over-180 values become 180, so 95500 becomes 95 s and is written back as 95000.
        long time = FBattle.self.longOfBattle / 1000;
        time = time <= 0 || time > fightTime ? fightTime : time;
        LabelCooldownTime.text = time + "s";
        FBattle.self.longOfBattle = time * 1000;
        battleLongTime = FBattle.self.longOfBattle;
        StartCoroutine(cooldown());
        FBattle.self.playBack();
    }

    /// <summary>
    /// After each second it shows the remaining seconds, subtracts 1000 and starts itself again. It
    /// runs until StopAllCoroutines in hidePanel or finishReplay.
    /// </summary>
    private IEnumerator cooldown()
    {
        yield return new WaitForSeconds(1f);
        LabelCooldownTime.text = battleLongTime / 1000 + "s";
        battleLongTime -= 1000;
        StartCoroutine(cooldown());
    }

    /// <summary>
    /// A replay makes no network requests, so replies are ignored.
    /// </summary>
    public override void procNetwork(OnNetWorkData data)
    {

    }

    public void refershPersent(float persent, int star)
    {
        // Three stars force "100%". Otherwise the fraction is truncated, so 0.456 shows "45%".
        if (star < 3)
            LabelPersent.text = (int)(persent * 100) + "%";
        else
            LabelPersent.text = "100%";
        if (oldStar != star)
        {
            oldStar = star;
            showStar(star);
        }
    }

    /// <summary>
    /// Plays the new star's tween and any lower star not yet visible, so a jump from 0 to 3
    /// animates all three.
    /// </summary>
    private void showStar(int star)
    {
        Vector3 localScale = Vector3.zero;
        switch (star)
        {
            case 1:
                NGUITools.SetActive(tweenStar1.gameObject, true);
                tweenStar1.Reset();
                tweenStar1.Play(true);
                break;
            case 2:
                if (!tweenStar1.gameObject.activeSelf)
                {
                    NGUITools.SetActive(tweenStar1.gameObject, true);
                    tweenStar1.Reset();
                    tweenStar1.Play(true);
                }
                NGUITools.SetActive(tweenStar2.gameObject, true);
                tweenStar2.Reset();
                tweenStar2.Play(true);

                break;
            case 3:
                if (!tweenStar1.gameObject.activeSelf)
                {
                    NGUITools.SetActive(tweenStar1.gameObject, true);
                    tweenStar1.Reset();
                    tweenStar1.Play(true);
                }
                if (!tweenStar2.gameObject.activeSelf)
                {
                    NGUITools.SetActive(tweenStar2.gameObject, true);
                    tweenStar2.Reset();
                    tweenStar2.Play(true);
                }
                NGUITools.SetActive(tweenStar3.gameObject, true);
                tweenStar3.Reset();
                tweenStar3.Play(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Stops the countdown coroutine and a pending replay invoke before hiding.
    /// </summary>
    public override void hidePanel()
    {
        StopAllCoroutines();
        CancelInvoke();
        base.hidePanel();
    }

    /// <summary>
    /// Ends the battle, returns to normal mode and reloads the home island through the waiting
    /// panel.
    /// </summary>
    private void OnClickExit()
    {
        FBattle.self.end();
        GlVar.gameMode = GameMode.normal;
        NHotWheel.show();
        NPanelManager.hideAllPanel();
        NPanelWaiting.self().init(GlVar.userInfor, GlVar.islandInfor, new DelegateWithNoneParam(onFinishLoad));
        NPanelManager.showTopPanel(NPanelWaiting.self());
    }
    private void onFinishLoad()
    {
        NHotWheel.hide();
        NPanelManager.showTopPanel(NPanelMain.self());
    }

    private void OnClickReplay()
    {
        NGUITools.SetActive(ButtonReplay, false);
        GlVar.gameMode = GameMode.playback;
        NPanelWaiting.self().init(GlVar.targetUser, GlVar.targetIslandInfor, FBattle.Type.pvp, 0, false);
        NPanelManager.showTopPanel(NPanelWaiting.self());
    }
    public void finishReplay()
    {
        StopAllCoroutines();
        CancelInvoke();
        LabelCooldownTime.text=string.Empty;
        NGUITools.SetActive(ButtonReplay, true);
    }
    /// <summary>
    /// Moves the camera target from (40,40,40) to (20,0,20) over 0.5 s, without disabling touch.
    /// </summary>
    public override void showPanel()
    {
        base.showPanel();
        TweenPosition posTween = Cfg.self.s_CameraLookAtTarget.GetComponent<TweenPosition>();
        Vector3 destP = new Vector3(20f, 0, 20f);
        if (posTween != null)
        {
            posTween.method = UITweener.Method.EaseInOut;
            posTween.style = UITweener.Style.Once;
            posTween.duration = 0.5f;
            posTween.from = new Vector3(40, 40, 40);
            posTween.to = destP;
            posTween.Reset();
            posTween.Play(true);
        }
    }
    /// <summary>
    /// Returning false keeps the back key from closing the replay.
    /// </summary>
    public override bool hideSelfOnKeyBack()
    {
        return false;
    }
}
