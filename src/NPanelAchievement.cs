/*
 * Shows the task list or the achievement list, depending on the chosen tab, and applies the local
 * effects of a reward once the server confirms it. refreshPanel fills the grid from DBUtl with one
 * cell per entry through initCell. A cell's reward click records that cell in selectedAchieve, and
 * procNetwork then uses it to advance the achievement or mark the daily task done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NPanelAchievement : NAbsPanel
{
	public const string pName = "PanelAchievement";
	public UIGrid grid;
	public Transform tabRoot;
	NCellAchievement selectedAchieve=null;
	/// <summary>
	/// Holds the name of the last clicked tab object, so the tabs are named "1" and "2". Any other
	/// name leaves refreshPanel doing nothing.
	/// </summary>
	string currTab = "1";           //1 任务 2 成就
	
	public override void refreshPanel()
	{
		ArrayList list = null;
		switch (currTab)
		{
			case "1":
				list = DBUtl.getTasks();
				resetList(grid, Utl.loadGobj("prefab/ui/cell/cellAchievement"), list, typeof(NCellAchievement), new InitCellDelegate(initCell));
				list.Clear();
				list = null;
				break;
			case "2":
				list = DBUtl.getAchievements();
				resetList(grid, Utl.loadGobj("prefab/ui/cell/cellAchievement"), list, typeof(NCellAchievement), new InitCellDelegate(initCell));
				list.Clear();
				list = null;
				break;
		}
		
	}
	
	void initCell(GameObject go, object obj)
	{
		NCellAchievement cell = go.GetComponent<NCellAchievement>();
		cell.init((DBAcheveData)obj, onClickReward);
	}

	void onClickReward(object obj)
	{
		selectedAchieve = (NCellAchievement)obj;
	}
	
    static Dictionary<string, int> ft = null;
    static Dictionary<string, int> fu = null;
	/// <summary>
	/// 领取成就后
	/// </summary>
	void finishReward()
	{
		// Adds the reward to the user, then finds the matching entry in GlVar.achievements by GID.
		// It moves that entry to the next tier's id, or marks it drawn when getNext returns none.
		if (selectedAchieve == null)
		{
			return;
		}
		GlVar.userInfor.lev += selectedAchieve.attr.Exp;
		GlVar.userInfor.crystal += selectedAchieve.attr.Diamond;
		if (NPanelMain._self != null)
		{
			NPanelMain._self.refreshRes();
		}
		int count = GlVar.achievements.Count;
		ServiceClientBuilder.NAchievement a = null;
		for (int i = 0; i < count; ++i)
		{
			a = (ServiceClientBuilder.NAchievement)GlVar.achievements[i];
			if (a.gid == selectedAchieve.attr.GID)
			{				
				DBAchevement attr = DBCFAchevement.getNext(selectedAchieve.attr.GID, selectedAchieve.attr.id);
				int newId = attr == null ? 0 : attr.id;
				if (newId > 0)
				{
					a.localId = newId;
					a.isDraw = false;
				}
				else
				{
					a.isDraw = true;
				}
				break;
			}
		}
		refreshPanel();
		NHotWheel.hide();
	}

	public override void procNetwork(NAbsPanel.OnNetWorkData data)
	{
		NHotWheel.hide();
		// Only a successful reply, with succ 0, changes anything, and the hot wheel is hidden
		// either way.
		if (data.succ == 0)
		{
			switch (data.interfaceName)
			{
				case "onAchievementReward":
					finishReward();
					break;
				case "onDayTasksReward":
				if (selectedAchieve == null)
					{
						return;
					}
					// Daily task rewards are recorded under the task's localId as a string key.
					GlVar.userInfor.taskDaily[selectedAchieve.data.content.localId.ToString()] = true;
					if (NPanelMain._self != null)
					{
						NPanelMain._self.refreshRes();
					}
				refreshPanel();
				break;
			}
		}
	}
	
	public static NPanelAchievement self()
	{
		return NPanelManager.getPanel(pName) as NPanelAchievement;
	}

	void OnClickTab(GameObject tab)
	{
		currTab = tab.name;
		refreshPanel();
	}
}
