/*
 * Pooled clickable status badges that follow a building on the HUD. instance() borrows a badge,
 * reparents it under the HUD root and binds it to a world target. One show overload displays a
 * message only, the other adds an oil or gold icon chosen by resource type. A click passes the
 * badge itself to the stored callback, and hide() puts it back in the pool.
 */
using UnityEngine;

public class SBuildingState : UIEventListener
{

    public UISprite background;
    public UISprite SpriteResIcon;
    public UILabel label;
    public UIFollowTarget followTarget;
    public BoxCollider boxCollider;

    /// <summary>
    /// Replaced on every show call. A null value makes clicks do nothing.
    /// </summary>
    private DelegateWithParam onClickCallback = null;

    private static BuildingStatePool pool = new BuildingStatePool();

    public void show(string msg, Color color, DelegateWithParam clickCallback = null)
    {
        onClickCallback = clickCallback;
        background.color = color;
        label.text = msg;

        NGUITools.SetActive(this.gameObject, true);
        NGUITools.SetActive(this.SpriteResIcon.gameObject, false);
    }

    public void show(string resType, string msg, Color color, DelegateWithParam clickCallback)
    {
        onClickCallback = clickCallback;
        background.color = color;
        label.text = msg;

        // Types other than "o" or "g" leave the sprite name the pooled badge already had, but the
        // icon is still shown.
        if (resType == "o")
            this.SpriteResIcon.spriteName = "icon_icon_shiyou";
        else if (resType == "g")
            this.SpriteResIcon.spriteName = "icon_iocn_jinbi";

        NGUITools.SetActive(this.SpriteResIcon.gameObject, true);
        NGUITools.SetActive(this.gameObject, true);
    }

    void OnClick()
    {
        // The badge passes itself, so the callback can read or hide it.
        if (onClickCallback != null)
            onClickCallback(this);
    }

    public void hide()
    {
        // Returned to the pool before deactivating. instance() later reuses the same object
        // through borrowObject.
        pool.returnObject(this);
        NGUITools.SetActive(this.gameObject, false);
    }


    public static SBuildingState instance(Transform target, Vector3 offset, bool halfScale = false)
    {
        SBuildingState glb = pool.borrowObject();
        glb.transform.parent = HUDRoot.go.transform;
        // The collider is turned back on for each use, so a reused badge can receive clicks.
        glb.boxCollider.enabled = true;

        glb.transform.localEulerAngles = Vector3.zero;
        glb.transform.localPosition = Vector3.zero;

        // halfScale gives half size, otherwise the scale is reset to 1 because a pooled badge may
        // keep its old scale.
        if (halfScale)
            glb.transform.localScale = Vector3.one * 0.5f;
        else
            glb.transform.localScale = Vector3.one;

        glb.followTarget.setTarget(target, offset);
        glb.followTarget.setCamera(Cfg.self.s_MainCamera.camera, Cfg.self.u_uiCamera);
        // Updating once places the badge over its target immediately, before show is called.
        glb.followTarget.Update();
        return glb;
    }


}


public class BuildingStatePool : AbstractObjectPool<SBuildingState>
{
    public override SBuildingState createObject(string key = null)
    {
        GameObject go = Utl.cloneRes("prefab/ui/other/BuildingState");

        return go.GetComponent<SBuildingState>();
    }
}
