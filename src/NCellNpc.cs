/*
 * One stage cell on the paged NPC map, with 20 stage IDs per page. A stage is unlocked when its ID
 * is at or below currNpc. The current stage pulses, and an unlocked stage shows stars from
 * npcsStars. A click on a locked stage shows an alert unless NPC editing is on; otherwise the cell
 * is passed to the pirate panel.
 */
using UnityEngine;

public class NCellNpc : UIDragPageContents
{
	public UISprite backGround = null;
	public UILabel label = null;
	public GameObject start1 = null;
	public GameObject start2 = null;
	public GameObject start3 = null;

    public bool isLocked = false;
    public int npcID = 0;
    private DBRaidRes attr = null;
	private const int PageCellCount = 20;

    /// <summary>
    /// Splits a flat ID into a group and a position, and the other overload rebuilds it. ID 45
    /// gives group 3 and position 5, and (3−1)×20+5 = 45.
    /// </summary>
    public void init(int id)
    {
        int page = id%PageCellCount;
        int group = id / PageCellCount + 1;
        init(group, page);
    }

    public void init(int npcGroupid,int id)
	{
        npcID = (npcGroupid - 1) * PageCellCount + id;
        attr = DBCFRaidRes.getbyID(npcID);
		label.text = Utl.getLocString(attr.Name);

		// Unlocked means the stage ID is at most the player's currNpc.
		if (npcID <= GlVar.userInfor.currNpc)
		{
			isLocked = false;

			if (attr.IsBoss)
			{
				Utl.setSpriteFit(backGround, "icon_boss");
			}
			else
			{
				Utl.setSpriteFit(backGround, "icon_iocn_zhandoupve");
			}

			NGUITools.SetActive(start1, true);
			NGUITools.SetActive(start2, true);
			NGUITools.SetActive(start3, true);
			NGUITools.SetActive(label.gameObject, true);

			//当前关卡的点击特效
			if (npcID == GlVar.userInfor.currNpc)
			{
				TweenScale ts = GetComponent<TweenScale>();
				if (ts == null)
				{
					ts = gameObject.AddComponent<TweenScale>();
				}

				ts.method = UITweener.Method.EaseInOut;
				ts.style = UITweener.Style.PingPong;
				ts.duration = 0.7f;
				ts.from = new Vector3(1.1f, 1.1f, 1.1f);
				ts.to = Vector3.one;
				ts.Play(true);
			}
		}
		else
		{
			isLocked = true;
			Utl.setSpriteFit(backGround, "fight_icon_wenhao");
			NGUITools.SetActive(start1, false);
			NGUITools.SetActive(start2, false);
			NGUITools.SetActive(start3, false);
			NGUITools.SetActive(label.gameObject, false);
		}

		if (!isLocked)
		{
			//星星
			int starNum = GlVar.userInfor.npcsStars.getInt(npcID);
			// 1 or 2 stars light that many, 3 or more light all three, and unlit stars are black
			// at alpha 140. Zero or fewer hides the stars.
			if (starNum > 0)
			{
				if (starNum == 1)
				{
					start1.GetComponent<UISprite>().color = Color.white;
					start2.GetComponent<UISprite>().color = Utl.newColor(0, 0, 0, 140);
					start3.GetComponent<UISprite>().color = Utl.newColor(0, 0, 0, 140);
				}
				else if (starNum == 2)
				{
					start1.GetComponent<UISprite>().color = Color.white;
					start2.GetComponent<UISprite>().color = Color.white;
					start3.GetComponent<UISprite>().color = Utl.newColor(0, 0, 0, 140);
				}
				else
				{
					start1.GetComponent<UISprite>().color = Color.white;
					start2.GetComponent<UISprite>().color = Color.white;
					start3.GetComponent<UISprite>().color = Color.white;
				}
			}
			else
			{
				NGUITools.SetActive(start1, false);
				NGUITools.SetActive(start2, false);
				NGUITools.SetActive(start3, false);
			}
		}
	}

	public void OnClick()
	{
		// While NPC editing is on, locked stages can still be clicked.
		if (isLocked && !GlVar.isEditNPC)
		{
			NAlertTxt.add(Utl.getLocString("Locked"), Color.red, 1.0f);
			return;
		}
		NPanelNpcPirate.self().OnClickNpc(this);
	}
}
