/*
 * Flies a resource icon from an object in the 3D scene to a UI element, then reports that it is
 * done. play borrows an instance from a static pool and picks the icon and its spin or scale tween
 * by resource type. It then turns both ends into positions local to the UI anchor and starts a
 * position tween. When the tween ends, finishPlay runs the caller's callback, puts the instance
 * back in the pool and deactivates it.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using System;

public class SResCollect1 : MonoBehaviour
{
    public TweenPosition _tweenPos;
    public UISprite sprite_Res;
    public TweenRotation resRotation;
    public TweenScale resScale;
    private DelegateWithParam onFinishCallback;

    /// <summary>
    /// One pool is shared by every play call; finishPlay puts each instance back here.
    /// </summary>
    static ResCollect1Pool pool = new ResCollect1Pool();
    public TweenPosition tweenPos {
        get {
            if(_tweenPos == null) _tweenPos = GetComponent<TweenPosition>();
            return _tweenPos;
        }
    }

    public static void play(string resType, Transform fromGO, Transform toGo, DelegateWithParam callback) {
        SResCollect1 item = pool.borrowObject();
        item.transform.parent = Cfg.self.u_uiAnchor.transform;
        item.transform.localScale = Vector3.one;

        // Only "g", "o" and "c" set the sprite and tweens; any other type keeps whatever state the
        // pooled instance was last left in.
        if(resType == "g") {
            Utl.setSpriteFit(item.sprite_Res, "icon_iocn_jinbi");
            item.resRotation.to =new Vector3(0, 180, 0) ;
            item.resRotation.enabled = true;
            item.resScale.enabled = false;			
        } else if(resType == "o") {
            Utl.setSpriteFit(item.sprite_Res, "icon_icon_shiyou");
            item.resRotation.enabled = false;
            item.sprite_Res.transform.localEulerAngles = Vector3.zero;
            item.resScale.enabled = true;
        } else if(resType == "c") {
            Utl.setSpriteFit(item.sprite_Res, "icon_icon_zuanshi");
            item.resRotation.enabled = false;
            item.sprite_Res.transform.localEulerAngles = Vector3.zero;
            item.resScale.enabled = false;
        }

        // The source is projected through the main camera to viewport coordinates and back out
        // through the UI camera, which gives its spot in UI world space.
        Vector3 from = Cfg.self.s_MainCamera.camera.WorldToViewportPoint(fromGO.position);
        from = Cfg.self.u_uiCamera.ViewportToWorldPoint(from);

        // Setting a world position and then reading localPosition turns each end into coordinates
        // under the UI anchor parent; the tween then sets the final position.
        Vector3 to = toGo.position;
        item.transform.position = to;
        to = item.transform.localPosition;

        item.transform.position = from;
        from = item.transform.localPosition;
        // Zeroing z keeps the start point on the UI plane.
        from.z = 0f;

        NGUITools.SetActive(item.gameObject,true);
        item.onFinishCallback = callback;
        item.tweenPos.from = from;
        item.tweenPos.to = to;
        // Reset rewinds the reused tween, so it starts from the new from point.
        item.tweenPos.Reset();
        item.tweenPos.onFinished = new UITweener.OnFinished(item.finishPlay);
        item.tweenPos.Play(true);

    }

    void finishPlay(UITweener tween) {
        // The callback runs before the instance goes back to the pool and is always given null.
        if (onFinishCallback != null) {
            onFinishCallback(null);
        }
        pool.returnObject(this);
        NGUITools.SetActive(gameObject,false);
    }
}

public class ResCollect1Pool : AbstractObjectPool<SResCollect1> {
    public override SResCollect1 createObject(string key = null) {
        GameObject go = Utl.cloneRes("prefab/ui/other/resCollect1");
        return go.GetComponent<SResCollect1>();
    }
}
