/*
 * Relays NGUI click, press and drag events on this cell to its SFourWayArrow parent, dropping them
 * while mParent is unset.
 */
using UnityEngine;

public class SFourWayArrowCell : UIEventListener
{
    public SFourWayArrow mParent;
    private TweenPosition _tweenPos;
    
    public TweenPosition tweenPos{
    	get{
    		// The lookup repeats on each access until a TweenPosition is found, then the cached
    		// one is returned.
    		if(_tweenPos==null){
    			_tweenPos=GetComponent<TweenPosition>();
    		}
    		return _tweenPos;
    	}
    }

    /// <summary>
    /// Only the collider width grows with size, e.g. size 100 gives 1.2 units.
    /// </summary>
    public void init(int size)
    {
        ((BoxCollider)collider).size = new Vector3(size * 0.012f, 0.02f, 0.005f);
    }

    void OnClick()
    {
        if (mParent != null)
        {
            mParent.OnClick();
        }
    }

    void OnPress(bool isPressed)
    {
        if (mParent != null)
        {
            mParent.OnPress(isPressed);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (mParent != null)
        {
            mParent.OnDrag(delta);
        }
    }
}
