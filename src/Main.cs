using System.Collections;
using ServiceClientBuilder;
using UnityEngine;

/// <summary>
/// The main scene's start. It shows the publisher's logo, which leads to the login screen, runs
/// the server's replies and the back key on the main thread every frame, and keeps the session:
/// its heartbeat and polls run while isCheckAnybody is set (the login sets it, a kick clears it).
/// </summary>
public class Main : MonoBehaviour
{
	public static Main self;
	public Main() {
		self = this;
	}

	/// <summary>
	/// Seconds between two rounds of the session's heartbeat and polls.
	/// </summary>
	public float checkInterval = 30f;

	private bool _isCheckAnybody = false;
	public bool isCheckAnybody {
		get { return _isCheckAnybody; }
		set {
			bool starting = value && !_isCheckAnybody;
			_isCheckAnybody = value;
			// A new session first fetches what only changes on the server's side, and polls at once.
			if (starting) {
				Net.service.getAchievements();
				Net.service.getOwnClan();
				checkAnybody();
			}
		}
	}

	private bool isOffline = false;

	void Start()
	{
		InvokeRepeating("checkAnybody", checkInterval, checkInterval);
		// The splash scene registered its own panels; this scene's are registered anew.
		NPanelManager.self.reset();
		NPanelManager.showTopPanel(NPanelCompany.self);
	}

	void Update()
	{
		Net.update();
		// The back key closes what the panel on top lets it close.
		if (Input.GetKeyDown(KeyCode.Escape) && NPanelManager.topPanel != null) {
			NPanelManager.topPanel.hideSelfOnKeyBack();
		}
	}

	/// <summary>
	/// Taste mode keeps the player and the island on the device when the game is left.
	/// </summary>
	void OnApplicationPause(bool paused)
	{
		if (GlVar.isTasteMode && GlVar.islandInfor != null) {
			// At home the scene's buildings hold their running state (an upgrade's state and end).
			if (SIsland.self != null) {
				foreach (ArrayList units in new ArrayList[] { SIsland.self.buildings, SIsland.self.defenses, SIsland.self.traps, SIsland.self.obstructs }) {
					foreach (SUnitScene unit in units) {
						if (unit.data.state != BState.Temp) {
							DBUtl.refreshIslandInfor(unit.data);
						}
					}
				}
			}
			DBUtl.saveUser(GlVar.userInfor);
			DBUtl.saveIsland(GlVar.islandInfor);
		}
	}

	void OnApplicationQuit()
	{
		OnApplicationPause(true);
	}

	/// <summary>
	/// Asks for the mails and fight reports newer than the newest one held.
	/// </summary>
	private void checkAnybody()
	{
		if (!_isCheckAnybody) {
			return;
		}
		Net.service.heart();
		// Away from home the island shown is another's, which the player's own stores would overwrite.
		if (DBUtl.isHome()) {
			Net.service.getPInfo();
		}
		Net.service.getNChats();
		Net.service.getNMails(GlVar.mails.Count > 0 ? ((NMail)GlVar.mails[0]).mid : 0);
		Net.service.getAttMails(GlVar.fightReports.Count > 0 ? ((NAttMail)GlVar.fightReports[0]).mid : 0);
	}

	/// <summary>
	/// The connection is gone or the island is out of step with the server: the session stops and
	/// the player is asked to log in again. Later calls, while that question is up, add nothing.
	/// </summary>
	public void onOffline()
	{
		isCheckAnybody = false;
		Net.close();
		if (isOffline) {
			return;
		}
		isOffline = true;
		NPanelAlert.show(AlertSize.SmallAlert, Utl.getLocString("error_-9999"), reLoading, false);
	}

	/// <summary>
	/// Leaves taste mode (or a lost session) for the login screen, which connects to the server.
	/// </summary>
	public void reLoading()
	{
		isOffline = false;
		isCheckAnybody = false;
		Net.close();
		Cfg.self.isNetwork = true;
		if (NPanelManager.topPanel != NPanelLoading.self()) {
			NPanelManager.hideAllPanel();
			NPanelManager.showTopPanel(NPanelLoading.self());
		} else {
			NPanelLoading.self().refreshPanel();
		}
	}
}
