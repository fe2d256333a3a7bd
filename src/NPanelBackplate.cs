/*
 * Backplate panel that NPanelManager shows or hides through proc after each top-panel change,
 * based on the top panel's isNeedBackplate; it has no content or network handling of its own.
 */
using UnityEngine;

public class NPanelBackplate : NAbsPanel {
    public static NPanelBackplate self;
	// Use this for initialization
	public NPanelBackplate()
	{
		self = this;
	}


    public override void refreshPanel()
    {
    }

    public override void procNetwork(NAbsPanel.OnNetWorkData data)
    {
		
    }

    /// <summary>
    /// Pops the top panel through the manager.
    /// </summary>
    void CloseTopPanel()
    {
        NPanelManager.hideTopPanel();
    }

    public void proc(NAbsPanel panel)
    {
        // Null means the top-panel stack is empty.
        if (panel == null)
        {
            hidePanel();
        }
        else
        {
            if (panel.isNeedBackplate)
            {
                showPanel();
            }
            else
            {
                hidePanel();
            }
        }
    }
}
