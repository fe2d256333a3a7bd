/*
 * Stores a tech cell's gid, level and click callback without drawing anything. A click passes the
 * cell itself to the callback, which reads gid and lev from it.
 */
using UnityEngine;

public class NCellTech : NAbsCell
{
    public UISprite Background;
    public UISprite SpriteIcon;
    public UISprite Sprite_resIcon;
    public UILabel LabelNum;
    public UILabel LabelName;

    /// <summary>
    /// 数据对象
    /// </summary>
    public DBWarUnit attr;

    /// <summary>
    /// gid
    /// </summary>
    [HideInInspector]
    public int gid;

    /// <summary>
    /// lev
    /// </summary>
    [HideInInspector]
    public int lev;

    /// <summary>
    /// 回调
    /// </summary>
    private DelegateWithParam OnClickCallback;

    /// <summary>
    /// Only records its arguments; the labels and sprites on this cell are not touched here.
    /// </summary>
    public void init(int gid, int lev, DelegateWithParam callback)
    {
        this.gid = gid;
        this.lev = lev;
        this.OnClickCallback = callback;
    }

    private void OnClick()
    {
        if(OnClickCallback != null)
        {
            OnClickCallback(this);
        }
    }
}
