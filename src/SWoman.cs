/*
 * Controls a non-combat figure. It shows tips when initialised and picks a random idle
 * sub-animation each time it goes idle while its state is idle. In normal mode a click shows the
 * figure's talk tip and hides its state bar.
 */
using UnityEngine;

public class SWoman : SFigure
{
    public override void init(int type, int gid, int lev, bool isOffense)
    {
        base.init(type, gid, lev, isOffense);
        showTips();
    }

    public void stop()
    {
        // Stops both path following and wandering before switching to the idle action.
        aiPath.stopPathFinding();
        aiPath.stopWander();
        setAction(SRoleAction.Action.idel, null);
    }

	public override void setAction(SRoleAction.Action action, DelegateWithParam onCompleteMotion)
	{
		base.setAction(action, onCompleteMotion);
		if(action == SRoleAction.Action.idel&&state ==State.idle)
		{
			// Maps the random index to a blend value from 0 upward in steps of 0.1; for example,
			// index 7 gives SubAction 0.7.
			int index = NumEx.NextInt (0, 10);
			role.animator.SetFloat ("SubAction", ((float)index) / 10f);
		}
	}

	public void OnClick()
	{
		// Public entry point that forwards to the click handler with no argument.
		onClick (null);
	}

    public override void onClick(object obj)
    {
        // Clicks are ignored outside normal mode.
        if (GlVar.gameMode != GameMode.normal)
            return;
        
        TipsGuidContent tips = TipsGuide.getWomanTalking();
        if (tips != null)
        {
            NPanelTipsGuid.show(tips);    
        }

        hideStateBar();
    }

    public override void clean()
    {
        base.clean();
    }
}
