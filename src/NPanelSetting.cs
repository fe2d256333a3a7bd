/*
 * Settings panel combining player options with editor-only tools. refreshPanel shows or hides
 * sections by platform and by Cfg.self.isWelratro, then loads the music and sound checkboxes from
 * DBPrefs. In the editor, NPC island files under the streaming assets npc folder can be saved from
 * the current island or loaded into it, and wall levels can be changed for all walls or for the
 * selected ones. Each of these edits ends by rebuilding SIsland from GlVar.islandInfor. Other
 * handlers persist audio and language choices, toggle a night sprite, sign in through Unity's
 * Social API, and open the rename panel after a confirmation.
 */
using System.Collections;
using UnityEngine;

public class NPanelSetting : NAbsPanel
{
    public UIInput InputNpcNo;
    public UICheckbox CheckboxEditNPC;
    public UIInput InputWallLev;
    public UIInput inputGold;
    public UIInput inputOil;
    public UICheckbox CheckboxMusic;
    public UICheckbox CheckboxSound;

    public GameObject npcSettings;
    public GameObject gameCenter;
    public GameObject language;
    public GameObject loginOut;
    public GameObject Rename;

    public UITable table;
    public static NPanelSetting self()
    {
        return (NPanelSetting)NPanelManager.getPanel("PanelSetting");
    }

    /// <summary>
    /// The NPC tools and the language buttons appear only in the Windows or macOS editor. Game
    /// center and logout are hidden in every case, and Rename is hidden when isWelratro is set.
    /// table.Reposition runs after these toggles so the table lays out its rows again.
    /// </summary>
    public override void refreshPanel()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            NGUITools.SetActive(npcSettings, true);
            if (GlVar.isEditNPC)
            {
                CheckboxEditNPC.isChecked = true;
            }
            else
            {
                CheckboxEditNPC.isChecked = false;
            }
        }
        else
        {
            NGUITools.SetActive(npcSettings, false);
        }
        NGUITools.SetActive(gameCenter, false);
        NGUITools.SetActive(loginOut, false);

        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            NGUITools.SetActive(language, true);
        }
        else
        {
            NGUITools.SetActive(language, false);
        }

        if (Cfg.self.isWelratro)
        {
            NGUITools.SetActive(Rename, false);
        }
        else
        {
            NGUITools.SetActive(Rename, true);
        }
        table.Reposition();
        CheckboxMusic.isChecked = DBPrefs.getMusicSwitch();
        CheckboxSound.isChecked = DBPrefs.getSoundEffSwitch();
    }

    public override void procNetwork(NAbsPanel.OnNetWorkData data)
    {
        if (data.succ == 0)
        {
            switch (data.interfaceName)
            {
                case "onLoginQH360":
                    ArrayList objs = (ArrayList)data.obj;
                    if (objs.Count > 1)
                    {
                        string id = (string)objs[1];

                    }
                    break;
            }
        }
        
    }

    public override void hidePanel()
    {
        hideWithEffect(false);
    }

    /// <summary>
    /// Needs an NPC number. The save happens only through doSaveNpc, passed as the confirm callback
    /// of the alert.
    /// </summary>
    private void OnClickButtonSaveNpc()
    {
        if (string.IsNullOrEmpty(InputNpcNo.text))
        {
            return;
        }

        NPanelAlert.show(AlertSize.SmallAlert, "确定要保存，请确认id是否正确，保存后将不可逆", doSaveNpc, true);
    }

    /// <summary>
    /// Writes to the streaming assets folder at npc/&lt;number&gt;.npc, after calling
    /// SBackGround.self.OnClick. The gold and oil fields, when filled, overwrite the island's
    /// values before saving, so the saved file carries them. For example, gold "5000" saves the
    /// island with gold 5000.
    /// </summary>
    private void doSaveNpc()
    {

        SBackGround.self.OnClick();
        string npcPath = Application.streamingAssetsPath + "/npc/" + InputNpcNo.text + ".npc";
        

        if (!string.IsNullOrEmpty(inputGold.text))
        {
            long gold = NumEx.stringToLong(inputGold.text);
            GlVar.islandInfor.gold = gold;
        }

        if (!string.IsNullOrEmpty(inputOil.text))
        {
            long oil = NumEx.stringToLong(inputOil.text);
            GlVar.islandInfor.oil = oil;
        }

        DBUtl.saveIsland(npcPath, GlVar.islandInfor);
    }

    void OnActivateEditNPC(bool Checked)
    {
        GlVar.isEditNPC = Checked;
    }


    /// <summary>
    /// Releases the current buildings before the coroutine load starts. The coroutine then calls
    /// finishGetNpc.
    /// </summary>
    private void OnClickButtonLoadNpc()
    {
        if (string.IsNullOrEmpty(InputNpcNo.text))
        {
            return;
        }
        string npcPath = Application.streamingAssetsPath + "/npc/" + InputNpcNo.text + ".npc";
        SBackGround.self.releaseBuilding();
        StartCoroutine(DBUtl.getNPCIsland(npcPath, this.finishGetNpc));
    }

    /// <summary>
    /// A null result shows an alert containing the entered number. Otherwise the loaded island
    /// replaces GlVar.islandInfor and SIsland is rebuilt from it.
    /// </summary>
    private void finishGetNpc(object obj)
    {
        if (obj == null)
        {
            NPanelAlert.show(AlertSize.SmallAlert, "第" + InputNpcNo.text + "关卡不存在！", null, false);
            return;
        }

        GlVar.islandInfor = (DBIsland)obj;
        SIsland.self.init(GlVar.islandInfor);
    }

    /// <summary>
    /// Non-numeric text makes int.Parse throw. Every building whose type is unitWall gets the new
    /// level and is written back through refreshIslandInfor, then the island is rebuilt so the
    /// walls redraw.
    /// </summary>
    private void OnClickButtonSetWallLev() {

        if (string.IsNullOrEmpty(InputWallLev.text))
        {
            return;
        }
        int lev = int.Parse(InputWallLev.text);
        var buildings = SIsland.self.buildings;
        int num = buildings.Count;
        for (int i = 0; i < num; i++)
        {
            SUnit owner = (SUnit)buildings[i];
            if (owner.type == (int)BuildingType.unitWall)
            {

                SWall wall = (SWall)owner;

                wall.data.lev = lev;

                DBUtl.refreshIslandInfor(wall.data);
            }
        }
        SIsland.self.init(GlVar.islandInfor);
    }

    /// <summary>
    /// Walls parented under SSelectedWalls are used first. With no children, the single selected
    /// building is used if it is a wall. With neither, nothing changes and the island is only
    /// rebuilt.
    /// </summary>
    private void OnClickButtonSetSelectedWallLev()
    {
        if (string.IsNullOrEmpty(InputWallLev.text)) {
            return;
        }
        int lev = int.Parse(InputWallLev.text);
        int num = SSelectedWalls.self.transform.childCount;
        if (num > 0)
        {

            for (int i = 0; i < num; i++)
            {
                SUnit owner = SSelectedWalls.self.transform.GetChild(i).GetComponent<SWall>(); ;
                if (owner.type == (int)BuildingType.unitWall)
                {
                    SWall wall = (SWall)owner;
                    wall.data.lev = lev;
                    DBUtl.refreshIslandInfor(wall.data);
                }
            }

        }
        else if(GlVar.selectedBuilding !=null && GlVar.selectedBuilding.isWall)
        {
            SWall wall = GlVar.selectedBuilding.toWall();
            wall.data.lev = lev;
            DBUtl.refreshIslandInfor(wall.data);
        }

        SIsland.self.init(GlVar.islandInfor);
        
    }

    /// <summary>
    /// Stores the choice first. Turning on starts the background track only if the camera audio is
    /// idle, starts the waterfall only if it exists, and always plays the sea. Turning off pauses
    /// the camera audio and stops the other two.
    /// </summary>
    private void OnActivateMusicSwitch(bool Checked)
    {
        DBPrefs.setMusicSwitch(Checked);
        if (Checked)
        {
            if (!Cfg.self.s_MainCamera.audio.isPlaying)
            {
                Utl.playBackSound("sound/MainScene_1");
            }

            if (Cfg.self.s_waterfall_audio != null && !Cfg.self.s_waterfall_audio.isPlaying)
            {
                Cfg.self.s_waterfall_audio.Play();
            }

            Cfg.self.s_sea_audio.Play();
        }
        else
        {
            Cfg.self.s_MainCamera.audio.Pause();
            if (Cfg.self.s_waterfall_audio != null)
            {
                Cfg.self.s_waterfall_audio.Stop();
            }
            Cfg.self.s_sea_audio.Stop();
        }
    }

    void OnActivateSoundSwitch(bool Checked)
    {
        DBPrefs.setSoundEffSwitch(Checked);
    }

    /// <summary>
    /// Sets the live language and persists it, so the choice applies now and is kept for later.
    /// </summary>
    private void OnClickChinese()
    {
        Localization.instance.currentLanguage = "Chinese";
        DBPrefs.setLangauge("Chinese");
    }

    private void OnClickEnglish()
    {
        Localization.instance.currentLanguage = "English";
        DBPrefs.setLangauge("English");
    }

    void OnActivateNight(bool Checked)
    {

        if (Checked)
        {
            NGUITools.SetActive(Cfg.self.Sprite_night, true);
        }
        else
        {
            NGUITools.SetActive(Cfg.self.Sprite_night, false);
        }
    }
    /// <summary>
    /// The hot wheel shows immediately and is hidden in the authentication callback. On success the
    /// user details are logged and the id is shown as an alert.
    /// </summary>
    private void OnClickGameCenter()
    {
        NHotWheel.showImm();
        Social.localUser.Authenticate((bool success) =>
        {
            NHotWheel.hide();
            if (success)
            {
                Debug.Log("Authentication successful");
                string userInfo = "Username: " + Social.localUser.userName + "\nUser ID: " + Social.localUser.id + "\nIsUnderage: " + Social.localUser.underage;
                Debug.Log(userInfo);
                NAlertTxt.add("Get user id success!" + Social.localUser.id, Color.white);
            }
            else
            {
                Debug.Log("Authentication failed");
            }
        });
    }
    private void OnClickLogout()
    {
    }
    /// <summary>
    /// After confirmation, doRename opens NPanelSetName. Its refreshPanel takes the rename branch
    /// when guid_step is 100 or more.
    /// </summary>
    private void OnClickRename()
    {
        NPanelAlert.show(AlertSize.SmallAlert, Utl.getLocString("RenameAlert"), doRename, true);
    }

    private void doRename()
    {
        NPanelManager.showTopPanel(NPanelSetName.self(), true, true);
    }
}
