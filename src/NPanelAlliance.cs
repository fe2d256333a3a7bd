using UnityEngine;
using ServiceClientBuilder;

/// <summary>
/// The alliance building's screen. Its tabs (named "1" to "4" under tabRoot) are the player's
/// alliance with its members, the search, the founding of an alliance and the requests to join.
/// The tab panels sit inside this one, which stays the top panel while they work, so their replies
/// come here and go on to the tab that asked. Opening it fetches the player's alliance afresh.
/// </summary>
public class NPanelAlliance : NAbsPanel
{
	public const string pName = "PanelAlliance";
	public Transform tabRoot;
	public NPanelAllianceMembers panelMembers;
	public NPanelAllianceSearch panelSearch;
	public NPanelAllianceNew panelNew;
	public GameObject panelRequests;
	public UIGrid gridRequests;
	public UILabel LabelNoneRequest;

	private string currTab = "1";
	private NClanRequest selectedRequest;
	private int index;

	public static NPanelAlliance self()
	{
		return NPanelManager.getPanel(pName) as NPanelAlliance;
	}

	public override void showPanel()
	{
		NHotWheel.showImm();
		Net.service.getOwnClan();
		Net.service.getOwnClanMember();
		Net.service.getOwnClanRequest();
		base.showPanel();
	}

	public override void refreshPanel()
	{
		setTabSelected(tabRoot, currTab);
		showTab();
	}

	private void OnClickTab(GameObject tab)
	{
		currTab = tab.name;
		showTab();
	}

	private void showTab()
	{
		showTabPanel(panelMembers, currTab == "1");
		showTabPanel(panelSearch, currTab == "2");
		showTabPanel(panelNew, currTab == "3");
		NGUITools.SetActive(panelRequests, currTab == "4");
		if (currTab == "4")
		{
			showRequests();
		}
	}

	private void showTabPanel(NAbsPanel panel, bool isShow)
	{
		if (isShow)
		{
			panel.showPanel();
		}
		else
		{
			panel.hidePanel();
		}
	}

	private void showRequests()
	{
		index = 1;
		resetList(gridRequests, Utl.loadGobj("prefab/ui/cell/cellAllianceApply"), GlVar.clanRequests,
			typeof(NCellAllianceApply), new InitCellDelegate(initRequest));
		NGUITools.SetActive(LabelNoneRequest.gameObject, GlVar.clanRequests.Count == 0);
	}

	private void initRequest(GameObject go, object obj)
	{
		NCellAllianceApply cell = go.GetComponent<NCellAllianceApply>();
		cell.init(index++, (NClanRequest)obj, new DelegateWithParam(onClickRequest));
	}

	/// <summary>
	/// The request a cell answers; its reply takes it off the list.
	/// </summary>
	private void onClickRequest(object obj)
	{
		selectedRequest = ((NCellAllianceApply)obj).data;
	}

	/// <summary>
	/// SeaWarServiceImp has already stored the alliance data these replies carry. A founded
	/// alliance is shown on the members tab; an accepted member is fetched with the member list.
	/// </summary>
	public override void procNetwork(OnNetWorkData data)
	{
		switch (data.interfaceName)
		{
		case CallSeaWarServiceI.const_GetOwnClan:
		case CallSeaWarServiceI.const_GetOwnClanMember:
		case CallSeaWarServiceI.const_GetOwnClanRequest:
		case CallSeaWarServiceI.const_ExitClan:
			NHotWheel.hide();
			showTab();
			break;
		case CallSeaWarServiceI.const_SearchClan:
			NHotWheel.hide();
			panelSearch.procNetwork(data);
			break;
		case CallSeaWarServiceI.const_CreatClan:
			NHotWheel.hide();
			panelNew.procNetwork(data);
			if (data.succ == 0)
			{
				currTab = "1";
				refreshPanel();
			}
			break;
		case CallSeaWarServiceI.const_AcceptJoinIn:
		case CallSeaWarServiceI.const_RefuseJoinIn:
			NHotWheel.hide();
			if (data.succ == 0)
			{
				GlVar.clanRequests.Remove(selectedRequest);
				if (data.interfaceName == CallSeaWarServiceI.const_AcceptJoinIn)
				{
					Net.service.getOwnClanMember();
				}
				showTab();
			}
			break;
		}
	}
}
