/*
 * Plays the player level-up celebration. refreshPanel sets up the share button and banner sprite,
 * then starts the banner tween, the first celebrate effect and the woman's happy action. When that
 * action ends, finishAcion returns her to idle, plays the second effect and a sound, and schedules
 * finishPlay, which closes the panel three seconds later.
 */
using UnityEngine;

public class NPanelPlayerLevUp : NAbsPanel
{
    public const string pName = "PanelPlayerLevUp";
    public SWoman woman;
    public TweenScale tweenLevUp;
    public UISprite spLevUp;
    public GameObject ButtonShare;

    public static NPanelPlayerLevUp self()
    {
        return NPanelManager.getPanel(pName) as NPanelPlayerLevUp;
    }

    public override void refreshPanel()
    {
        // The share button is shown only when Cfg.self.isWelratro is set. The same flag picks the
        // banner sprite; without it, the current language decides.
        if (Cfg.self.isWelratro)
        {
            NGUITools.SetActive(ButtonShare, true);
        }
        else
        {
            NGUITools.SetActive(ButtonShare, false);
        } 
        if (Cfg.self.isWelratro)
        {
            spLevUp.spriteName = "fa_level-up";
        }
        else
        {
            if (Localization.instance.currentLanguage == "Chinese")
            {
                spLevUp.spriteName = "icon_levelupz";
            }
            else
            {
                spLevUp.spriteName = "icon_levelupz1";
            }
        }

        tweenLevUp.Reset();
        tweenLevUp.Play(true);
        SCelebrateEffect.play(SCelebrateEffect.Type.step1);
        woman.setAction(SRoleAction.Action.happy, finishAcion);
    }

    private void finishAcion(object obj)
    {
        woman.role.setAction(SRoleAction.Action.idel,null);
        woman.role.animator.SetFloat("SubAction",0f);
        SCelebrateEffect.play(SCelebrateEffect.Type.step2);
        Invoke("finishPlay", 3f); 
        Utl.playSound("aif/Level_up", 1f, 1);
    }

    private void finishPlay()
    {
        NPanelManager.hideTopPanel();
        NHotWheel.hide();
    }

    public override void procNetwork(OnNetWorkData data)
    {
        
    }

    public override void hidePanel()
    {
        // Cancels the pending close, so a panel hidden early does not later hide whatever panel is
        // then on top.
        CancelInvoke("finishPlay");
        SCelebrateEffect.hide();
        base.hidePanel();
    }

    private void onClickButtonShare()
    {
        Application.OpenURL("https://www.facebook.com/examplegamepage");
    }
}
