/*
 * Controls one marker sprite: show tints it, moves the root to a position and scales it evenly,
 * and hide turns it off.
 */
using UnityEngine;

public class SPanelRoot : MonoBehaviour
{
    public static SPanelRoot self;
    public UISprite sprite;
    Transform tr;
    public Transform transform {
        get {
            if(tr == null) tr = gameObject.transform;
            return tr;
        }
    }

    /// <summary>
    /// The static self is set when the component is constructed, so it points at the most recently
    /// created instance.
    /// </summary>
    public SPanelRoot(){
        self = this;
    }

	void Start () {
	    NGUITools.SetActive(sprite.gameObject,false);
    }

    public void show(int size,Color color,Vector3 pos){
        sprite.color = color;
        transform.position = pos;
        // size scales all three axes alike; for example, size 3 gives a local scale of (3, 3, 3).
        transform.localScale = Vector3.one * size;
        NGUITools.SetActive(sprite.gameObject,true);
    }
    public void hide() {
        NGUITools.SetActive(sprite.gameObject,false);
    }
}
