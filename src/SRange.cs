/*
 * Plays a range ring that a TweenScale grows from a minimum to a maximum scale, tinted through
 * four sub-sprites. The ring either hides itself when the tween ends or repeats.
 */
using UnityEngine;


public class SRange : MonoBehaviour
{
    private TweenScale _tween;
    public UISprite subRange1;
    public UISprite subRange2;
    public UISprite subRange3;
    public UISprite subRange4;
    private Transform tr;
    public Transform transform {
        get {
            if(tr == null) tr = gameObject.transform;      
            return tr;
        }
    }

    public TweenScale tween {
        get { 
            if(_tween == null) _tween = GetComponent<TweenScale>();  
            return _tween;
        }
    }

    public void show(Vector3 pos,float minSize,float maxSize,float speed,Color color,bool loop = false) {
        transform.position = pos;
        subRange1.color = color;
        subRange2.color = color;
        subRange3.color = color;
        subRange4.color = color;
        // A minSize of 0 or below becomes 0.01, so the ring never starts at zero scale.
        minSize = minSize <= 0 ? 0.01f : minSize;
        tween.from = Vector3.one * minSize;
        tween.to = Vector3.one * maxSize;
        // speed is used as the tween duration, so a larger value gives a slower ring.
        tween.duration = speed;
        // Looping clears onFinished, so the tween never hides the ring; a single play hooks
        // onfinish to hide it at the end.
        if(loop) {
            tween.onFinished = null;
            tween.style = UITweener.Style.Loop;
        } else {
            tween.onFinished = new UITweener.OnFinished(onfinish);
            tween.style = UITweener.Style.Once;
        }
        tween.enabled = true;
        tween.Play(true);
        NGUITools.SetActive(gameObject,true);
    }

    void onfinish(UITweener tween) {
        NGUITools.SetActive(gameObject,false);
    }
}
