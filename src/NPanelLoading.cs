using UnityEngine;

/// <summary>
/// The login and loading screen, where the game starts and every relogin comes back. Offline
/// (Cfg.isNetwork false) it starts taste mode from the saved or starter island. Online it connects,
/// logs in the account in GlVar.platformUid (asking for one on NPanelLogin4FA, or the channel's SDK,
/// when there is none), waits in the server's queue on NPanelWaiting4Login, then loads the island
/// and opens the main screen; a new player first sees the prologue, which leads into the guide.
/// </summary>
public class NPanelLoading : NAbsPanel
{
	public const string pName = "PanelLoading";
	public UISlider sliderLoading;

	/// <summary>
	/// Set while the login panel is up: it closes itself before handing over the uid, and that
	/// brings this panel back on top before the uid comes.
	/// </summary>
	private bool isWaitLoginPanel = false;

	public static NPanelLoading self()
	{
		return NPanelManager.getPanel(pName) as NPanelLoading;
	}

	public override void refreshPanel()
	{
		sliderLoading.sliderValue = 0;
		if (!Cfg.self.isNetwork)
		{
			GlVar.isTasteMode = true;
			GlVar.init(onFinishTasteInit);
		}
		else if (!isWaitLoginPanel)
		{
			if (string.IsNullOrEmpty(GlVar.platformUid))
			{
				showLoginPanel();
			}
			else
			{
				login();
			}
		}
	}

	/// <summary>
	/// The login panel stays above this one until the player picks an account. The 91 channel logs
	/// in through its SDK instead, which answers with PlfND91And.OnLoginSuccess or OnLoginFail.
	/// </summary>
	private void showLoginPanel()
	{
		if (Cfg.self.chlType == ChlType.ND91AND)
		{
			PlfND91And.self.login(onLoginUid);
			return;
		}
		isWaitLoginPanel = true;
		NPanelLogin4FA panel = NPanelManager.getPanel(NPanelLogin4FA.pName) as NPanelLogin4FA;
		panel.init(onLoginUid);
		NPanelManager.showTopPanel(panel, true, true);
	}

	private void onLoginUid(object uid)
	{
		isWaitLoginPanel = false;
		GlVar.platformUid = uid.ToString();
		login();
	}

	/// <summary>
	/// Starts a fresh session: the lists of the last one are dropped and the connection is opened
	/// again. A failed connection offers to try again.
	/// </summary>
	private void login()
	{
		GlVar.clean();
		NHotWheel.showImm();
		if (!Net.connect())
		{
			NHotWheel.hide();
			NPanelAlert.show(AlertSize.SmallAlert, Utl.getLocString("error_-9999"), refreshPanel, false);
			return;
		}
		sliderLoading.sliderValue = 0.3f;
		Net.loginUPlayer(GlVar.platformUid);
	}

	/// <summary>
	/// SeaWarServiceImp has already filled GlVar.userInfor and islandInfor when the login reply
	/// comes. On -20 obj is the wait in the server's queue in seconds; the queue panel closes when
	/// it runs out, and this panel, on top again, logs in once more. Another failure lets the
	/// player pick the account again (-8000 and the offline codes are NAbsPanel's).
	/// </summary>
	public override void procNetwork(OnNetWorkData data)
	{
		if (data.interfaceName != CallSeaWarServiceI.const_LoginUPlayer)
		{
			return;
		}
		NHotWheel.hide();
		if (data.succ == 0)
		{
			GlVar.isTasteMode = false;
			Main.self.isCheckAnybody = true;
			loadIsland();
		}
		else if (data.succ == -20)
		{
			NPanelWaiting4Login.self().init((long)data.obj);
			NPanelManager.showTopPanel(NPanelWaiting4Login.self(), true, true);
		}
		else if (data.succ != -8000 && data.succ > -9999)
		{
			GlVar.platformUid = string.Empty;
			showLoginPanel();
		}
	}

	/// <summary>
	/// GlVar.init hands over the saved island, or the starter island, which it doesn't keep itself.
	/// </summary>
	private void onFinishTasteInit(object obj)
	{
		GlVar.islandInfor = (DBIsland)obj;
		loadIsland();
	}

	/// <summary>
	/// A new player (guide step 1) goes through the prologue in guide mode; its replay needs the
	/// island loaded first.
	/// </summary>
	private void loadIsland()
	{
		sliderLoading.sliderValue = 0.6f;
		GlVar.gameMode = GameMode.normal;
		DBPrefsTask.setLoginDate(Utl.nowMS().ToString());
		if (GlVar.userInfor.guid_step == 1)
		{
			GlVar.newGuidMode = true;
			SIsland.self.init(GlVar.islandInfor, showPrologue, FBattle.Type.none);
		}
		else
		{
			SIsland.self.init(GlVar.islandInfor, showMain, FBattle.Type.none);
		}
	}

	private void showPrologue()
	{
		sliderLoading.sliderValue = 1;
		NPanelManager.showTopPanel(NPanelPrologue.self());
	}

	private void showMain()
	{
		sliderLoading.sliderValue = 1;
		// Online the heroes are asked for once the island's load has revived those whose time is up.
		if (!GlVar.isTasteMode)
		{
			Net.service.refreshHeros();
		}
		NPanelManager.showTopPanel(NPanelMain.self());
	}

	/// <summary>
	/// The back key doesn't leave the login screen.
	/// </summary>
	public override bool hideSelfOnKeyBack()
	{
		return false;
	}
}
