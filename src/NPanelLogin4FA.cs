/*
 * Login panel that hands a player id to the callback given to init: the button passes Utl.uuid(),
 * a third-party result passes its string form, and both first set isFinishLogin and hide the top
 * panel immediately.
 */
using System;
using UnityEngine;
using Prjq;

/// <summary>
/// @brief   : 登录面板
/// </summary>
public class NPanelLogin4FA : NAbsPanel 
{
    public static NPanelLogin4FA self;

    public bool isFinishLogin;

    private DelegateWithParam	onFinishLogin;
    public NPanelLogin4FA ()
    {
        // The most recently constructed instance is kept in self.
        self = this;
    }

    public static string pName = "PanelLogin4FA";

    /// <summary>
    /// 刷新面板
    /// </summary>
    public override void refreshPanel()
    {
        // Each refresh clears the flag, so it reflects only a login completed since then.
        isFinishLogin = false;
    }

    /// <summary>
    /// 处理网络数据
    /// </summary>
    /// <param name="data"></param>
    public override void procNetwork(OnNetWorkData data)
    {
    }

    public void init(DelegateWithParam onFinishLogin)
    {
        this.onFinishLogin = onFinishLogin;
    }

    // 机器人登录
    private void onClickButtonLogin()
    {
        // Without a callback from init, the click does nothing and the flag stays false.
        if (onFinishLogin != null) {
            isFinishLogin = true;
            NPanelManager.hideTopPanelImmed();
            onFinishLogin(Utl.uuid());
        }
    }

    // 第三方登录
    private void onClickButtonLoginFacebook()
    {
    }

    // 处理第三方登录
    private void onLogined(System.Object obj)
    {
        // Results arriving while another panel is on top are ignored.
        if (NPanelManager.topPanel != this) {
            return;
        }
        string gameUid = obj.ToString();
        if (!string.IsNullOrEmpty(gameUid) && onFinishLogin != null) {
            isFinishLogin = true;
            NPanelManager.hideTopPanelImmed();
            onFinishLogin(gameUid);
        }
    }


    public override bool hideSelfOnKeyBack()
    {
        return false;
    }
}
