/*
 * Runs a three-box reward reveal with an automatic countdown. An init overload fills pieceMap and
 * chooses single-piece mode. refreshPanel closes every box, hides all labels and icons, and starts
 * cooldown, which reschedules itself each second through Invoke. A box click or the countdown
 * reaching zero calls playOpenBox, guarded by isClicked. That call credits the real pieces and
 * saves, marks the chosen box, and gives the other boxes random decoy amounts. A second later
 * playOtherBox reveals every box and shows the close button.
 */
using UnityEngine;
using System;
using System.Collections;
using ServiceClientBuilder;
	
public class NPanelTreasureBox : NAbsPanel
{
	/// <summary>
	/// Countdown length in seconds; playOpenBox also reuses it as the upper bound for decoy
	/// amounts.
	/// </summary>
	private const int maxWaiteTime = 20;
    public const string pName = "PanelTreasureBox";
	public UILabel lbCooldown;
	public GameObject goGuanHuan;
	public GameObject buttonClose;
	public UISprite[] boxBackGound;
	public UILabel[] lbBox1;
	public UILabel[] lbBox2;
	public UILabel[] lbBox3;
	public UISprite[] spIcon1;
	public UISprite[] spIcon2;
	public UISprite[] spIcon3;
	private int leftTime;
	/// <summary>
	/// True when one piece type is awarded. In that mode only the middle slot (index 1) of each
	/// box's labels and icons is used.
	/// </summary>
	private bool isShowOnePiece;
	private NEnergy energy;
	private bool isClicked;
	/// <summary>
	/// Maps each piece gid to its NEnergy; a repeated gid in the list overwrites the earlier entry.
	/// </summary>
	private Hashtable pieceMap = new Hashtable();
    public static NPanelTreasureBox self()
    {
        return NPanelManager.getPanel( pName ) as NPanelTreasureBox;
    }
	
	public void init(int pieceGid, int pieceNum)
	{
		isShowOnePiece = true;
		energy = new NEnergy();
		energy.egid = pieceGid;
		energy.num = pieceNum;
		
		// Cleared first so a previous award never carries into the next one.
		pieceMap.Clear();
		pieceMap[pieceGid] = energy;
	}
	
	public void init(ArrayList list)
	{
		// An empty list gives multi-piece mode with an empty map, so every slot later shows X0.
		if( list.Count == 1 )
		{
			isShowOnePiece = true;
			energy = (NEnergy)list[0];
		}
		else
		{
			isShowOnePiece = false;
		}
		
		pieceMap.Clear();
		NEnergy tep = null;
		for( int i = 0; i < list.Count; i ++ )
		{
			tep = (NEnergy)list[i];
			pieceMap[tep.egid] = tep;
		}
	}
	
	public override void refreshPanel()
	{
		isClicked = false;		
		// Stops any cooldown or playOtherBox still scheduled from a previous showing before the
		// countdown restarts.
		CancelInvoke();
		leftTime = maxWaiteTime;		
		cooldown();
		
		NGUITools.SetActive(buttonClose, false);
		NGUITools.SetActive(goGuanHuan, false);
		
		
		int len = boxBackGound.Length;
		for (int i = 0; i < len; i++)
		{
			Utl.setSpriteFit(boxBackGound[i], "icon_xiangzi1");
		}
		len = lbBox1.Length;
		for (int i = 0; i < len; i++)
		{
			NGUITools.SetActive(lbBox1[i].gameObject, false);
		}
		len = lbBox2.Length;
		for (int i = 0; i < len; i++)
		{
			NGUITools.SetActive(lbBox2[i].gameObject, false);
		}
		len = lbBox3.Length;
		for (int i = 0; i < len; i++)
		{
			NGUITools.SetActive(lbBox3[i].gameObject, false);
		}
		
		len = spIcon1.Length;
		for (int i = 0; i < len; i++)
		{
			NGUITools.SetActive(spIcon1[i].gameObject, false);
		}
		len = spIcon2.Length;
		for (int i = 0; i < len; i++)
		{
			NGUITools.SetActive(spIcon2[i].gameObject, false);
		}
		len = spIcon3.Length;
		for (int i = 0; i < len; i++)
		{
			NGUITools.SetActive(spIcon3[i].gameObject, false);
		}
	}
	
	private void cooldown()
	{
		// Example: leftTime 20 shows 20 seconds, then 19, and so on down to 1. The call one second
		// after showing 1 finds 0 and opens a box, about 20 seconds after the refresh.
		if (leftTime > 0)
		{			
			string str = Utl.getLocString("AutoOpenBox");
			// The remaining seconds are passed as milliseconds (20 becomes 20000) to fill the
			// @Time@ placeholder.
			str = str.Replace("@Time@", DateEx.ToTime2(leftTime * 1000));
			leftTime --;
			
			lbCooldown.text = str;
			
			Invoke("cooldown", 1.0f);
		}
		else
		{
			//ultimatly open box
			isClicked = true;
			// isClicked is set so a late box click cannot open a second box; the box index comes
			// from NumEx.NextInt(0, 3).
			int rdIndex = NumEx.NextInt(0, 3);
			playOpenBox(rdIndex);
		}
	}

    public override void procNetwork(NAbsPanel.OnNetWorkData data)
    {
       
    }
    
    public override bool hideSelfOnKeyBack()
    {
        return false;
    }

    public override void hidePanel()
    { 
		// Cancels pending cooldown or playOtherBox calls so they do not run on a hidden panel.
		CancelInvoke();
        base.hidePanel();
		
		// Stops the celebration effect started by playOpenBox.
		SCelebrateEffect.hide();
    }
    
	private void OnClickBox(GameObject go)
	{
		if (isClicked)
		{
			return;
		}
		isClicked = true;
		// The clicked box's object name is parsed as its index.
		playOpenBox(NumEx.stringToInt(go.name));
	}
	
	private void playOpenBox(int index)
	{
		SCelebrateEffect.play(SCelebrateEffect.Type.step2);
		//cancel cooldow 
		CancelInvoke();
		lbCooldown.text = string.Empty;
		
		UILabel[] lbArr = null;
		UISprite[] spArr = null;
		switch (index)
		{
		case 0: 
			lbArr = lbBox1; 
			spArr = spIcon1; 
			break;
		case 1: 
			lbArr = lbBox2; 
			spArr = spIcon2; 
			break;
		case 2: 
			lbArr = lbBox3; 
			spArr = spIcon3; 
			break;	
		default:
			break;
		}
		// index also selects from boxBackGound, so that array must follow the same box order as
		// lbBox1 to lbBox3.
		Utl.setSpriteFit(boxBackGound[index], "icon_xiangzi2");
				
		int gid = 0;
		if (isShowOnePiece)
		{
			// In single mode the stored energy's count is credited to the user and shown in slot
			// 1, with slots 0 and 2 hidden.
			NEnergy ne = energy;
			DBPatch pa = DBCFPatch.getByGid(ne.egid);
			lbArr[1].text = PStr.begin().a("X").a(ne.num).end();
			Utl.setSpriteFit(spArr[1], pa.Icon);
			GlVar.userInfor.addHeroPatchs(ne.egid, ne.num);

			NGUITools.SetActive(lbArr[1].gameObject, true);
			NGUITools.SetActive(spArr[1].gameObject, true);
			
			NGUITools.SetActive(lbArr[0].gameObject, false);
			NGUITools.SetActive(spArr[0].gameObject, false);
			NGUITools.SetActive(lbArr[2].gameObject, false);
			NGUITools.SetActive(spArr[2].gameObject, false);
		}
		else
		{
			// Slot i always shows DBGIDS.pieces[i]. A gid absent from pieceMap gets a zero-count
			// NEnergy, so the slot shows X0 and addHeroPatchs receives 0. Each box's label and
			// icon arrays need at least DBGIDS.pieces.Length entries.
			for (int i = 0; i < DBGIDS.pieces.Length; i++)
			{
				gid = DBGIDS.pieces[i];
				DBPatch pa = DBCFPatch.getByGid(gid);
				object tep = pieceMap[gid];
				NEnergy ne = null;
				if (tep != null) 
				{
					ne = (NEnergy)tep;
				}
				else
				{
					ne = new NEnergy();
					ne.egid = gid;
					ne.num = 0;
				}
				lbArr[i].text = PStr.begin().a("X").a(ne.num).end();
				Utl.setSpriteFit(spArr[i], pa.Icon);
				GlVar.userInfor.addHeroPatchs(ne.egid, ne.num);
			
				NGUITools.SetActive(lbArr[i].gameObject, true);
				NGUITools.SetActive(spArr[i].gameObject, true);
			}
		}
		
		//save data
		Utl.playSound("aif/xp_gain_06", 1f, 1);
		// Saved once, after all pieces are credited.
		DBUtl.saveUser(GlVar.userInfor);
		
		// The highlight is moved next to the chosen box's icon at slot index, one unit along z
		// from it.
		goGuanHuan.transform.parent = spArr[index].transform.parent;
		goGuanHuan.transform.localPosition = spArr[index].transform.localPosition + new Vector3(0, 0, 1);
		
		NGUITools.SetActive(goGuanHuan, true);
		// The other boxes are revealed one second later by playOtherBox; hidePanel's CancelInvoke
		// stops that call if the panel closes first.
		Invoke("playOtherBox", 1.0f);
		
		// The unchosen boxes get decoy contents. Single mode shows a random piece icon with a
		// count from NextInt(1, 4) in slot 1; multi mode shows every piece with a count from
		// NextInt(5, maxWaiteTime). These values are only displayed and never credited.
		for (int i=0; i < 3; i++)
		{			
			if (i == index)
			{
				continue;
			}
			switch (i)
            {
            case 0: 
				lbArr = lbBox1; 
				spArr = spIcon1; 
				break;
            case 1: 
				lbArr = lbBox2; 
				spArr = spIcon2; 
				break;
            case 2: 
				lbArr = lbBox3; 
				spArr = spIcon3; 
				break;	
            default:
                break;
            }
			if (isShowOnePiece)
			{
				DBPatch pa = DBCFPatch.getByGid(DBGIDS.pieces[NumEx.NextInt(0, 3)]);
				lbArr[1].text = PStr.begin().a("X").a(NumEx.NextInt(1, 4).ToString()).end();
				Utl.setSpriteFit(spArr[1], pa.Icon);
			}
			else
			{
				for (int j = 0; j < DBGIDS.pieces.Length; j++) 
				{
					DBPatch pa = DBCFPatch.getByGid(DBGIDS.pieces[j]);
					lbArr[j].text = PStr.begin().a("X").a(NumEx.NextInt(5, maxWaiteTime).ToString()).end();
					Utl.setSpriteFit(spArr[j], pa.Icon);
				}
			}
		}
	}
	
	private void playOtherBox()
	{
		int len = boxBackGound.Length;
		for (int i = 0; i < len; i++)
		{
			Utl.setSpriteFit(boxBackGound[i], "icon_xiangzi2");
		}
		// For each box's labels and then its icons, visibility follows the award mode: slot 1 only
		// in single mode, every slot otherwise.
		if (isShowOnePiece)
		{
			NGUITools.SetActive(lbBox1[0].gameObject, false);
			NGUITools.SetActive(lbBox1[1].gameObject, true);
			NGUITools.SetActive(lbBox1[2].gameObject, false);
		}
		else
		{
			len = lbBox1.Length;
			for (int i = 0; i < len; i++)
			{
				NGUITools.SetActive(lbBox1[i].gameObject, true);
			}
		}
		
		if (isShowOnePiece)
		{
			NGUITools.SetActive(lbBox2[0].gameObject, false);
			NGUITools.SetActive(lbBox2[1].gameObject, true);
			NGUITools.SetActive(lbBox2[2].gameObject, false);
		}
		else
		{
			len = lbBox2.Length;
			for (int i = 0; i < len; i++)
			{
				NGUITools.SetActive(lbBox2[i].gameObject, true);
			}
		}
		
		if (isShowOnePiece)
		{
			NGUITools.SetActive(lbBox3[0].gameObject, false);
			NGUITools.SetActive(lbBox3[1].gameObject, true);
			NGUITools.SetActive(lbBox3[2].gameObject, false);
		}
		else
		{
			len = lbBox3.Length;
			for (int i = 0; i < len; i++)
			{
				NGUITools.SetActive(lbBox3[i].gameObject, true);
			}
		}
		
		if (isShowOnePiece)
		{
			NGUITools.SetActive(spIcon1[0].gameObject, false);
			NGUITools.SetActive(spIcon1[1].gameObject, true);
			NGUITools.SetActive(spIcon1[2].gameObject, false);
		}
		else
		{
			len = spIcon1.Length;
			for (int i = 0; i < len; i++)
			{
				NGUITools.SetActive(spIcon1[i].gameObject, true);
			}
		}
		
		if (isShowOnePiece)
		{
			NGUITools.SetActive(spIcon2[0].gameObject, false);
			NGUITools.SetActive(spIcon2[1].gameObject, true);
			NGUITools.SetActive(spIcon2[2].gameObject, false);
		}
		else
		{
			len = spIcon2.Length;
			for (int i = 0; i < len; i++)
			{
				NGUITools.SetActive(spIcon2[i].gameObject, true);
			}
		}
		
		if (isShowOnePiece)
		{
			NGUITools.SetActive(spIcon3[0].gameObject, false);
			NGUITools.SetActive(spIcon3[1].gameObject, true);
			NGUITools.SetActive(spIcon3[2].gameObject, false);
		}
		else
		{
			len = spIcon3.Length;
			for (int i = 0; i < len; i++)
			{
				NGUITools.SetActive(spIcon3[i].gameObject, true);
			}
		}
		
		// The close button appears only after all boxes are revealed.
		finishPlay();
	}
	
	private void finishPlay()
	{
		NGUITools.SetActive(buttonClose, true);
	}
	private void onClickClose()
	{
		NPanelManager.hideTopPanelImmed();
		// While this stored counter is below 3, it is incremented and a congratulation tip from
		// the woman figure is shown with no goto action. Counts 0, 1 and 2 each trigger the tip,
		// so only the first three closes show it.
		int times = DBPrefs.getPlayerOpenBoxTimes();
		
		if (times < 3)
		{
			DBPrefs.setPlayerOpenBoxTimes(times+1);
			//show tips
			TipsGuidContent tipsData = new TipsGuidContent();
			tipsData.contentKey = "CongratulateGetPiece";
			tipsData.onClick = null;
			tipsData.person = NPanelTipsGuid.PersonType.woman;
			NPanelTipsGuid.show(tipsData);
		}
	}
}
