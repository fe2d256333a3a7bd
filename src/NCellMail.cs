/*
 * Mail-list row. init shows the mail's age, a title made of the coloured sender name, "@" and the
 * mail title, the content and a read or unread icon. It reveals a process button for mail types 2
 * and 3 and starts with the content area hidden. A click runs the base button tween and then the
 * callback; the answer button hands the cell to the mail panel.
 */
using UnityEngine;

public class NCellMail : UIButtonTween
{
	public UISprite Background;
	public UILabel lbTitle = null;
	public UISprite Sprite_MailFlag = null;
	public UITable contentTable = null;
	public UILabel lbContent = null;
	public UILabel lbTime = null;
	public GameObject ButtonProc = null;
	public UILabel lbButtonProc = null;
	
	public ServiceClientBuilder.NMail data = null;
	private DelegateWithParam onClickCallback = null;

    public string mailTitle
    {
        get
        {
            return lbTitle.text;
        }
        set
        {
            lbTitle.text = value;
        }
    }

    public string mailContent
    {
        get
        {
            return lbContent.text;
        }
        set
        {
            lbContent.text = value;
        }
    }
	
	public void init(ServiceClientBuilder.NMail data, DelegateWithParam onClickCallback)
	{
		this.onClickCallback = onClickCallback;
		this.data = data;
		lbTime.text = DateEx.ToTimeCost(Utl.nowMS() - data.createTime);
        // NGUI's [66FA33]…[-] tag colours only the sender name, for example
        // "[66FA33]name[-]@title".
        this.mailTitle = PStr.begin().a("[66FA33]").a(data.fromPName).a("[-]@").a(data.title).end();
		this.mailContent = data.content;
		
		if (data.isRead)
		{
			Utl.setSpriteFit(Sprite_MailFlag, "main_mail_o");
		}
		else 
		{
			Utl.setSpriteFit(Sprite_MailFlag, "main_mail_c");
		}
		
		//2.union 成员申请  3.union结盟
		if (data.type == 2 || data.type == 3)
		{
			NGUITools.SetActive(ButtonProc, true);
		}
		else
		{
			NGUITools.SetActive(ButtonProc, false);
		}

		// The table is flagged for a layout pass before its parent is hidden.
		contentTable.repositionNow = true;
		NGUITools.SetActive(contentTable.transform.parent.gameObject, false);
	}
	
	void OnClick()
	{
		// The base tween runs before the list callback sees the click.
		base.OnClick();
		
		if (onClickCallback != null)
		{
			onClickCallback(this);
		}
	}
	
	void OnClickAnswer()
	{
		NPanelMail.self().answerMail(this);
	}
}
