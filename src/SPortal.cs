/*
 * A click switches the game into explore mode and then shows the UIPExploreStart panel as the top
 * panel.
 */
using UnityEngine;


public class SPortal : UIEventListener
{
    AsyncOperation async;

    void OnClick() {
        Utl.chgGameMode(GameMode.explore);
		NPanelManager.showTopPanel(UIPExploreStart.self());
    }
  
}
