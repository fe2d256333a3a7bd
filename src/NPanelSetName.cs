/*
 * Lets the player choose or change a name and sends it to the server. refreshPanel picks between
 * first-time naming, which offers a random name and hides the close button, and renaming, which
 * prefills the island name. OnClickButtonOK validates the input, then calls Net.setPlayerName or
 * Net.rename and shows the hot wheel. procNetwork reacts to the replies: first-time naming
 * continues into finishGuid and the waiting panel, and a rename updates the stored names and
 * closes the panel.
 */
using System.Collections;
using UnityEngine;

public class NPanelSetName : NAbsPanel
{
    public const string pName = "PanelSetName";

    /// <summary>
    /// Upper limit checked against Utl.getStringLen of the trimmed name.
    /// </summary>
    public const int maxUserName = 10;

    public UIInput _InputName;
    public GameObject RefreshButton;
    public GameObject closeButton;

    public static NPanelSetName self()
    {
        return NPanelManager.getPanel(pName) as NPanelSetName;
    }

    private string userName
    {
        get { return _InputName.text; }
        set { _InputName.text = value; }
    }

    public override void refreshPanel()
    {
        // A guid_step below 100 is treated as first-time naming. A random name is requested and
        // the close button hidden, so the player has to confirm a name. Otherwise the current
        // island name is prefilled for a rename.
        if (GlVar.userInfor.guid_step < 100)
        {
            OnClickButtonRefresh();
            NGUITools.SetActive(closeButton, false);
        }
        else
        {
            userName = GlVar.islandInfor.name;
            NGUITools.SetActive(closeButton, true);
        }
    }

    /// <summary>
    /// Acts only when succ is 0. First-time naming chains the replies: onSetPlayerName sends
    /// finishGuid(100), and onFinishGuid switches to normal mode and opens the waiting panel with
    /// finishLoadIsland as its callback. onRename copies the name into island and user info,
    /// refreshes the main panel and closes this panel.
    /// </summary>
    public override void procNetwork(OnNetWorkData data)
    {
        NHotWheel.hide();
        if (data.succ == 0)
        {
            switch (data.interfaceName)
            {
                case "onRandomPlayerName":
                    NHotWheel.hide();
                    userName = data.obj.ToString();
                    break;
                case "onSetPlayerName":
                    NHotWheel.show();
                    Net.finishGuid(100);
                    break;
                case "onFinishGuid":
                    GlVar.gameMode = GameMode.normal;
                    NPanelWaiting.self().init(GlVar.userInfor, GlVar.islandInfor, finishLoadIsland);
                    NPanelManager.showTopPanel(NPanelWaiting.self());
                    NHotWheel.hide();
                    break;
                case "onRename":
                    GlVar.islandInfor.name = userName;
                    GlVar.userInfor.uname = userName;

                    NPanelMain.self().refreshPanel();
                    NPanelManager.hideTopPanel();

                    NHotWheel.hide();
                    string text = Utl.getLocString("ProcSuccess");
                    NAlertTxt.add(text, Color.yellow);
                    break;
            }
        }
        
    }

    private void finishLoadIsland()
    {
        NHotWheel.hide();
    }

    /// <summary>
    /// Checks run in this order: trim, reject empty, reject over maxUserName, strip the listed
    /// sequences, then test a space-stripped copy against the Trie filter. Any failure shows a red
    /// alert and sends nothing. The hot wheel shown at the end is hidden again in procNetwork.
    /// </summary>
    private void OnClickButtonOK()
    {
        userName = userName.Trim();
        if (string.IsNullOrEmpty(userName))
        {
            NAlertTxt.add(Utl.getLocString("PleaseInput"), Color.red);
            return;
        }

        int len = Utl.getStringLen(userName);
        if (len > maxUserName)
        {
            NAlertTxt.add(Utl.getLocString("UNameLenTooLong"), Color.red);
            return;
        }
        userName = userName.Replace("\\n", string.Empty);
        userName = userName.Replace("\\r", string.Empty);
        userName = userName.Replace("\\t", string.Empty);
        userName = userName.Replace("\\s", string.Empty);

        string checkName = userName.Replace(" ", string.Empty);
        checkName = checkName.Replace("甯?", string.Empty);

        if (Trie.getInstanse().isUnlawful(checkName))
        {
            NAlertTxt.add(Utl.getLocString("HaveUnlawful"), Color.red);
            return;
        }

        if (GlVar.userInfor.guid_step < 100)
        {
            // On the first-time path the island name is set locally before the reply arrives. The
            // rename path waits for onRename instead.
            GlVar.islandInfor.name = userName;
            Net.setPlayerName(userName);
            if (Cfg.self.isWelratro)
            {
                StartCoroutine(regitster4FA(userName));
            }
        }
        else
        {
            Net.rename(userName);
        }

        NHotWheel.show();
    }

    /// <summary>
    /// Coroutine that sends a GET request with the name escaped into the query. An error is only
    /// logged, and naming goes on either way.
    /// </summary>
    private IEnumerator regitster4FA(string userName)
    {
        string channel = "nd91and";

        // The name goes into the query string, so it is escaped as a single value before the request.
        string url = string.Format("http://signup.example/register.aspx?userid={0}&username={1}&pass={2}&games={3}&email={4}&channel_id={5}", 0, System.Uri.EscapeDataString(userName), "", "cuop-bien-caribe", "", channel);
        Debug.Log("url==" + url);
        WWW www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(www.error);
        }
    }

    /// <summary>
    /// With isWelratro the refresh button is hidden and no name is requested. Otherwise the server
    /// is asked for a random name, which comes back as onRandomPlayerName.
    /// </summary>
    private void OnClickButtonRefresh()
    {
        if (Cfg.self.isWelratro)
        {
            NGUITools.SetActive(RefreshButton, false);
        }
        else
        {
            NGUITools.SetActive(RefreshButton, true);
            Net.randomName();
            NHotWheel.show();
        }
    }
}
