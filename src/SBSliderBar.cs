/*
 * Pooled world-following slider bars on the HUD. init() fills the pool once with ten inactive
 * bars. instance() borrows a bar and ties it to a target transform, show() sets its value and
 * optional unit icon, and hide() returns it. Callers pair instance() and show() with a later
 * hide().
 */
using UnityEngine;
using System;

public class SBSliderBar : MonoBehaviour
{
    public GameObject unit;
    public UISprite Sprite_unit;
    public UISlider slider;
    public UILabel label;

    public UIFollowTarget followTarget;


    public static SliderlifeBarPool sliderlifeBarPool = new SliderlifeBarPool();

    private static bool isFinishInit = false;

    public static void init()
    {
                
        // The guard makes repeated init calls harmless, so the pool is warmed only once.
        if (isFinishInit)
        {
            return;
        }
        isFinishInit = true;

        for (int i = 0; i < 10; i++)
        {
            SBSliderBar glb = sliderlifeBarPool.createObject();
            glb.transform.parent = HUDRoot.go.transform;
            // Each bar is returned as soon as it is created, so later borrowObject calls can reuse
            // these ten before new ones are cloned.
            sliderlifeBarPool.returnObject(glb);
            NGUITools.SetActive(glb.gameObject, false);
        }
    }

    public static SBSliderBar instance(Transform targetTr, Vector3 offset)
    {
        SBSliderBar glb = sliderlifeBarPool.borrowObject();
        glb.transform.parent = HUDRoot.go.transform;
        glb.transform.localEulerAngles = Vector3.zero;
        glb.transform.localPosition = Vector3.zero;

        // Bars are drawn at 0.7 scale in fight and playback modes and at 1.3 in other modes.
        if (GlVar.gameMode == GameMode.fight || GlVar.gameMode == GameMode.playback)
            glb.transform.localScale = Vector3.one * 0.7f;
        else
            glb.transform.localScale = Vector3.one * 1.3f;


        glb.followTarget.setTarget(targetTr, offset);
        glb.followTarget.setCamera(Cfg.self.s_MainCamera.camera, Cfg.self.u_uiCamera);
        return glb;

    }

    public void show(float sliderValue, string spriteUnit = null)
    {
        NGUITools.SetActive(this.gameObject, true);
        this.slider.sliderValue = sliderValue;
        // With no sprite name, the unit icon is hidden, which clears any icon left from the bar's
        // last use.
        if (String.IsNullOrEmpty(spriteUnit))
            NGUITools.SetActive(this.unit, false);
        else
        {
            this.Sprite_unit.spriteName = spriteUnit;
            NGUITools.SetActive(this.unit, true);
        }
        // Running Update once now puts the bar at its target in the first shown frame.
        followTarget.Update();
    }

    public void hide()
    {
        // The label is cleared on return, so a reused bar starts with empty text.
        sliderlifeBarPool.returnObject(this);
        label.text = String.Empty;
        NGUITools.SetActive(this.gameObject, false);
    }



}


public class SliderlifeBarPool : AbstractObjectPool<SBSliderBar>
{
    public override SBSliderBar createObject(string key = null)
    {
        GameObject go = Utl.cloneRes("prefab/ui/other/SliderlifeBar");

        return go.GetComponent<SBSliderBar>();
    }
}
