using UnityEngine;

/// <summary>
/// The leader's editor of the alliance description, opened over the members tab; the same rule as
/// at founding: not empty, at most 100 characters.
/// </summary>
public class NPanelAllianceDescModify : NAbsPanel
{
	public const string pName = "PanelAllianceDescModify";
	public UIInput InputDesc;

	private string newDesc;

	public static NPanelAllianceDescModify self()
	{
		return NPanelManager.getPanel(pName) as NPanelAllianceDescModify;
	}

	public override void refreshPanel()
	{
		InputDesc.text = GlVar.getAlliance().desc;
	}

	private void OnClickSave()
	{
		newDesc = InputDesc.text.Trim();
		if (string.IsNullOrEmpty(newDesc) || newDesc.Length > 100)
		{
			NAlertTxt.add(Utl.getLocString("AllianceDescAlert"), Color.red, 1);
			return;
		}
		NHotWheel.showImm();
		Net.service.changeClan(GlVar.getAlliance().flag, newDesc);
	}

	/// <summary>
	/// Closing shows the members tab beneath again, with the new description.
	/// </summary>
	public override void procNetwork(OnNetWorkData data)
	{
		if (data.interfaceName != CallSeaWarServiceI.const_ChangeClan)
		{
			return;
		}
		NHotWheel.hide();
		if (data.succ == 0)
		{
			GlVar.getAlliance().desc = newDesc;
			NAlertTxt.add(Utl.getLocString("ProcSuccess"), Color.yellow, 1);
			NPanelManager.hideTopPanel();
		}
	}
}
