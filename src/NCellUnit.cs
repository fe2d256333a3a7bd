/*
 * Draws a unit cell, with icon, two labels and up to five stars, from either a SubUnitSimple or a
 * DBIslandUnit, and passes the cell to the optional callback on click.
 */
using UnityEngine;

public class SubUnitSimple
{
    public int gid;
    public int type;
    public string icon;
    public int lev;
    public string text1;
    public string text2;
}

public class NCellUnit : NAbsCell
{
    public UISprite spIcon;
    public UILabel label1;
    public UILabel label2;
	public Transform starRoot;

    /// <summary>
    /// cell 装载的数据对象.
    /// </summary>
    public object data;

    private DelegateWithParam onClickCallback;

    /// <summary>
    /// Uses the prepared icon and texts as given and fits the icon at size 128.
    /// </summary>
    public void init(SubUnitSimple data, DelegateWithParam onclick = null)
    {
        this.data = data;
        this.onClickCallback = onclick;        
        Utl.setSpriteFit(this.spIcon, data.icon, 128);
        this.label1.text = data.text1;
        this.label2.text = data.text2;
		NGUITools.SetActive(this.starRoot.gameObject, true);
		// Star children must be named "1" to "5". Stars lit are lev - 1, capped at 5: lev 3 lights
		// stars 1 and 2, and lev 1 or lower lights none.
		for(int ii = 1; ii <= 5; ii ++){
			Transform t = this.starRoot.FindChild(ii.ToString ());
			if(ii <= data.lev - 1){
				NGUITools.SetActive(t.gameObject, true);
			}else{
				NGUITools.SetActive(t.gameObject, false);
			}
		}
    }

    public void init(DBIslandUnit data, DelegateWithParam onclick = null)
    { 
        this.data = data;
        this.onClickCallback = onclick;
        // A level of 0 or less looks up the level-1 war unit row so the icon can still be found.
        DBWarUnit attr = DBCFWarUnit.getbyGIDAndLev(data.gid, data.lev <= 0 ? 1 : data.lev);        
        spIcon.spriteName = DBUtl.getShipIcon(attr);
        label1.text = string.Empty;
        label2.text = string.Empty;
        NGUITools.SetActive(starRoot.gameObject, true);
        for (int ii = 1; ii <= 5; ii++)
        {
            Transform t = starRoot.FindChild(ii.ToString());
            // Here stars lit equal lev, capped at 5, but only from lev 2 up: lev 4 lights four
            // stars, lev 1 lights none.
            if (ii <= data.lev && data.lev >= 2)
            {
                NGUITools.SetActive(t.gameObject, true);                
            }
            else
            {
                NGUITools.SetActive(t.gameObject, false);
            }
        }
    }

    void OnClick()
    {
        if (this.onClickCallback != null)
        {
            this.onClickCallback(this);
        }
    }
}
