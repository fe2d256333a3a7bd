/*
 * Drives a three-tab mail panel: tab "1" lists received mail and marks items read, tab "2"
 * composes and sends mail, and tab "3" shows contact details. The string field currTab is the
 * shared state: init, OnClickTab and answerMail set it, and refreshPanel or showContent then draws
 * it. Sends go through Net.sendMail and show a busy wheel. procNetwork hides the wheel and clears
 * the message bodies when a successful "onSendMail" reply arrives.
 */
using System;
using UnityEngine;
using com.google.zxing;
using Ionic.Zlib;
using com.google.zxing.common;

public class NPanelMail : NAbsPanel
{
    public const string pName = "PanelMail";

    public Transform tabRoot;
    public UITable mailGrid;
    public GameObject PanelContent01;
    public GameObject PanelContent02;
    public GameObject PanelContent03;
    public UISprite spritePerson;
    public UIPanel PanelMails;
    public UIInput InputContent01;
    public UIInput InputReciver;
    public UIInput InputTitle;
    public UIInput InputContent02;

    public UILabel lbQQ;
    public UILabel lbPhone;
    public UILabel lbMail;
    public UILabel lbMailV;

    public GameObject UnReadMailFlag;

    public UIPopupList mailTypePop;

    /// <summary>
    /// Holds a tab name that matches the tab objects' names ("1", "2" or "3"). The default "1"
    /// opens on the mail list.
    /// </summary>
    private string currTab = "1";

    private string inputMailContent
    {
        get { return InputContent01.text; }
        set { InputContent01.text = value; }
    }

    private string inputReciver
    {
        get { return InputReciver.text; }
        set { InputReciver.text = value; }
    }
    private string inputTitle
    {
        get { return InputTitle.text; }
        set { InputTitle.text = value; }
    }

    private string inputCustServer
    {
        get { return InputContent02.text; }
        set { InputContent02.text = value; }
    }

    /// <summary>
    /// Uses `as`, so the result is null if the panel registered under pName is not an NPanelMail.
    /// </summary>
    public static NPanelMail self()
    {
        return NPanelManager.getPanel(pName) as NPanelMail;
    }

    /// <summary>
    /// Only stores the tab. Nothing is drawn until refreshPanel or showContent runs.
    /// </summary>
    public void init(string tab)
    {
        this.currTab = tab;
    }

    public override void refreshPanel()
    {
        setTabSelected(tabRoot, currTab);
        showContent();
    }

    /// <summary>
    /// Only successful replies named "onSendMail" are handled. Both body inputs are cleared, while
    /// the receiver and title are kept. A failed reply does not hide the wheel here.
    /// </summary>
    public override void procNetwork(OnNetWorkData data)
    {
        if (data.succ == 0)
        {
            switch (data.interfaceName)
            {
                case "onSendMail":
                    NHotWheel.hide();
                    inputMailContent = string.Empty;
                    inputCustServer = string.Empty;
                    NAlertTxt.add(Utl.getLocString("SendSuccess"), Color.white, 1);
                    break;
            }
        }
    }
    /// <summary>
    /// Clicking tab "3" opens the external feedback view and re-highlights the previous tab,
    /// leaving currTab unchanged. For example, from tab "1" a click on "3" keeps "1" selected. Tab
    /// "3" content is reached only when currTab is set to "3" some other way, such as through init.
    /// </summary>
    private void OnClickTab(GameObject obj)
    {
        if (obj.name.Equals("3"))
        {
            PlfND91And.self.feedback();
            setTabSelected(tabRoot, currTab);
            return ;
        }
        currTab = obj.name;
        showContent();
    }
    /// <summary>
    /// Each case activates one content object and deactivates the other two. Any other currTab
    /// value leaves the panels as they were.
    /// </summary>
    public void showContent()
    {
        switch (currTab)
        {
            case "1":
                NGUITools.SetActive(PanelContent01, true);
                NGUITools.SetActive(PanelContent02, false);
                NGUITools.SetActive(PanelContent03, false);
                showMails();
                break;
            case "2":
                NGUITools.SetActive(PanelContent02, true);
                NGUITools.SetActive(PanelContent01, false);
                NGUITools.SetActive(PanelContent03, false);
                // The mail-type popup appears under the same userInfor.type == 2 condition that
                // OnClickSendMail uses to read its selection.
                if (GlVar.userInfor.type == 2)
                {
                    NGUITools.SetActive(mailTypePop.gameObject, true);
                }
                else
                {
                    NGUITools.SetActive(mailTypePop.gameObject, false);
                }
                PanelContent02.GetComponent<UIPanel>().Refresh();
                break;
            case "3":
                NGUITools.SetActive(PanelContent03, true);
                NGUITools.SetActive(PanelContent01, false);
                NGUITools.SetActive(PanelContent02, false);
                if (Cfg.self.isWelratro)
                {
                    lbQQ.text = " support@mail.example";
                    lbPhone.text = " 10000000";
                    NGUITools.SetActive(lbMail.gameObject, false);
                    NGUITools.SetActive(lbMailV.gameObject, false);
                }
                else
                {
                    lbQQ.text = " 100000000";
                    lbPhone.text = " 000-00000000";
                    NGUITools.SetActive(lbMail.gameObject, true);
                    NGUITools.SetActive(lbMailV.gameObject, true);
                }
                // Welratro builds show the sprite unrotated, while other builds mirror it 180
                // degrees about Y.
                if (Cfg.self.isWelratro)
                {
                    Utl.setSpriteFit(spritePerson, "fa_FA mobile logo",195);
                    spritePerson.transform.localEulerAngles = Vector3.zero;
                }
                else
                {
                    Utl.setSpriteFit(spritePerson, "icon_person01",195);
                    spritePerson.transform.localEulerAngles = new Vector3(0f,180f,0f);
                }
                break;
        }
    }
    /// <summary>
    /// Rebuilds the list from GlVar.mails, calling initMail on each cell, then refreshes the panel
    /// and the unread flag.
    /// </summary>
    private void showMails()
    {
        resetList(mailGrid, Utl.loadGobj("prefab/ui/cell/cellMail"), GlVar.mails, typeof(NCellMail), new InitCellDelegate(initMail));
        PanelMails.Refresh();
        refreshMailStatue();
    }

    void refreshMailStatue()
    {
        if (DBUtl.haveUnreadMail())
        {
            NGUITools.SetActive(UnReadMailFlag, true);
        }
        else
        {
            NGUITools.SetActive(UnReadMailFlag, false);
        }
    }
    private void initMail(GameObject go, System.Object obj)
    {
        NCellMail cell = go.GetComponent<NCellMail>();
        cell.init((ServiceClientBuilder.NMail)obj, new DelegateWithParam(onClickMail));
    }
    
    /// <summary>
    /// Acts only on the first click on an unread mail. It marks the mail read locally, tells the
    /// server, swaps the icon, and re-checks the unread flag. Clicks on mail that is already read
    /// do nothing.
    /// </summary>
    private void onClickMail(System.Object obj)
    {
        NCellMail cell = (NCellMail)obj;
        
        if (!cell.data.isRead)
        {
            cell.data.isRead = true;
            Net.readMail(cell.data.mid);
            Utl.setSpriteFit(cell.Sprite_MailFlag,"main_mail_o");
            refreshMailStatue();
        }
    }

    private void OnClickSendMail()
    {
        
        // The popup can change the type only for users whose type is 2. Its two matched selections
        // give 1 or 4, and any other selection keeps 2.
        int type = 2;//user
        if (GlVar.userInfor.type == 2)
        {
            if (mailTypePop.selection.Equals("系统邮件(全服)"))
            {
                type = 1;
            }
            else if (mailTypePop.selection.Equals("系统邮件(指定玩家)"))
            {
                type = 4;
            }
            
        }
        // The receiver is required except for type 1, which matches OnSelectionChange hiding the
        // receiver input for that same selection.
        if (String.IsNullOrEmpty(inputReciver) && type != 1)
        {
            NAlertTxt.add(Utl.getLocString("PleaseSetToName"), Color.red, 1);
            return;
        }
        if (String.IsNullOrEmpty(inputTitle) || String.IsNullOrEmpty(inputMailContent))
        {
            NAlertTxt.add(Utl.getLocString("PleaseInput"), Color.red, 1);
            return;
        }
        // The filtered text is written back into the inputs, so the user sees what was actually
        // sent.
        if (GlVar.userInfor.type != 2)
        {
            inputTitle = Trie.getInstanse().filter(inputTitle);
            inputMailContent = Trie.getInstanse().filter(inputMailContent);
        }

        Net.sendMail(new ServiceClientBuilder.NMail() { toPName = inputReciver, title = inputTitle, content = inputMailContent, type = type });
        // The wheel stays visible until procNetwork handles a successful send.
        NHotWheel.show();
    }

    private void OnClickSendCustServer()
    {
        if (String.IsNullOrEmpty(inputCustServer))
        {
            NAlertTxt.add(Utl.getLocString("PleaseInput"), Color.red, 1);
            return;
        }
        // Sends with type 3 and a fixed title. The receiver input is passed unchecked and may be
        // empty.
        Net.sendMail(new ServiceClientBuilder.NMail() { toPName = inputReciver, title = "Customer feedback", content = inputCustServer, type = 3 });
        NHotWheel.show();
    }

    public override void showPanel()
    {
        // Placeholder texts are set before base.showPanel so they are in place when the panel
        // appears.
        InputContent02.defaultText = Utl.getLocString("CustomerServiceAlert");
        InputTitle.defaultText = Utl.getLocString("PleaseInput");
        InputReciver.defaultText = Utl.getLocString("PleaseInput");
        InputContent01.defaultText = Utl.getLocString("PleaseInput");
        base.showPanel();
    }
    public void answerMail(NCellMail mail)
    {

        // The compose tab is shown before the fields are filled. The title gets "Re." prepended,
        // so "Hello" becomes "Re.Hello", and the body is cleared.
        currTab = "2";
        setTabSelected(tabRoot, currTab);
        showContent();
        inputReciver = mail.data.fromPName;
        inputTitle = "Re."+mail.data.title;
        inputMailContent = string.Empty;
    }

    /// <summary>
    /// Hides the receiver input for the selection that OnClickSendMail maps to type 1, then
    /// refreshes the panel so the layout updates.
    /// </summary>
    void OnSelectionChange(string selectedItem)
    {
        
        if (selectedItem.Equals("系统邮件(全服)"))
        {
            NGUITools.SetActive(InputReciver.gameObject, false);
        }
        else 
        {
            NGUITools.SetActive(InputReciver.gameObject, true);
        }
        PanelContent02.GetComponent<UIPanel>().Refresh();

    }
}
