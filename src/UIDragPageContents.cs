/*
 * Extends drag-panel contents so each press and drag is also forwarded to a grid page component,
 * found once on the parent transform and cached.
 */
using UnityEngine;

public class UIDragPageContents : UIDragPanelContents {
	private Transform tr ;
	public Transform transform
	{
		get
		{
			if(tr == null)
			{
				tr = this.gameObject.transform;
			}
			return tr;
		}
	}
	public UIGridPage _gridPage ;
	public UIGridPage gridPage
	{
		get
		{
			if(_gridPage == null)
			{
				_gridPage = transform.parent.GetComponent<UIGridPage>() ;
			}
			return _gridPage ;
		}
	}
	public void OnPress(bool isPressed)
	{
		// Only presses go to the base handler; releases go to the grid page alone.
		if(isPressed)
		{
			base.OnPress(isPressed) ;
		}
		gridPage.onPress(isPressed);
	}
	public void OnDrag(Vector2 delta)
	{
		base.OnDrag(delta) ;
		gridPage.onDrag(delta);
	}
	public virtual void init(object obj)
	{
	}
	public virtual void refreshCurrent(int pageIndex,object obj)
	{
	}
}
