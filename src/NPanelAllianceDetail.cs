using UnityEngine;
using System.Collections;

/// <summary>
/// Another alliance seen from outside (the answer to a visit from NPanelAllianceProc): its flag,
/// name, bonuses, description, renown and members; a member's row offers a visit to that player.
/// </summary>
public class NPanelAllianceDetail : NAbsPanel
{
	public const string pName = "PanelAllianceDetail";
	public UISprite Sprite_flag;
	public UILabel LabelName;
	public UILabel LabelMembers;
	public UILabel LabelAddAttack;
	public UILabel LabelAddHP;
	public UILabel LabelAllianceDesc;
	public UILabel lbXZ;
	public UITable table;

	private DBAlliance alliance;
	private int index;

	public static NPanelAllianceDetail self()
	{
		return NPanelManager.getPanel(pName) as NPanelAllianceDetail;
	}

	public void init(DBAlliance a)
	{
		alliance = a;
	}

	public override void refreshPanel()
	{
		Sprite_flag.spriteName = "iconAlliance_" + alliance.flag;
		LabelName.text = alliance.name;
		LabelMembers.text = PStr.begin().a(alliance.currMembers).a("/").a(alliance.maxMembers).end();
		LabelAddAttack.text = PStr.begin().a(alliance.addAttack * alliance.eachAtt).a("%").end();
		LabelAddHP.text = PStr.begin().a(alliance.addHP * alliance.eachHP).a("%").end();
		LabelAllianceDesc.text = alliance.desc;
		ArrayList renowns = new ArrayList();
		foreach (DBAllianceMember m in alliance.members)
		{
			renowns.Add(m.renownAll);
		}
		lbXZ.text = DBUtl.getAllianceRenown(renowns).ToString();
		index = 1;
		alliance.members.Sort(new AllianceMemSort(true));
		resetList(table, Utl.loadGobj("prefab/ui/cell/cellAllianceMember"), alliance.members,
			typeof(NCellAllianceMember), new InitCellDelegate(initMember));
	}

	private void initMember(GameObject go, object obj)
	{
		NCellAllianceMember cell = go.GetComponent<NCellAllianceMember>();
		cell.init(index++, (DBAllianceMember)obj, new DelegateWithParam(onClickMember));
	}

	private void onClickMember(object obj)
	{
		NPanelAllianceProc.self().init(((NCellAllianceMember)obj).data, true, false, false, false);
		NPanelManager.showTopPanel(NPanelAllianceProc.self(), true, true);
	}

	/// <summary>
	/// The screen sends no request of its own.
	/// </summary>
	public override void procNetwork(OnNetWorkData data)
	{
	}
}
