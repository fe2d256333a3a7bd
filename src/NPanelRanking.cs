/*
 * Ranking panel with four tabs keyed "1" to "4", served by the player, all-player, clan and
 * all-clan ranking requests. Each tab keeps its own cached list in GlVar, a fetch timestamp and a
 * static page counter. Showing a tab redraws it from the cache when the cache is under two minutes
 * old; otherwise it clears the cache and calls getRanks. getRanks requests the current tab's page,
 * and procNetwork appends each returned page to the grid and the cache and advances that tab's
 * counter. Tabs 1 and 2 draw into grid, and tabs 3 and 4 into gridAlliance.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ServiceClientBuilder;

public class NPanelRanking : NAbsPanel
{
	public const string pName = "PanelRanking";
	/// <summary>
	/// Cache lifetime in milliseconds: 120000 ms is two minutes. A cached list older than this is
	/// cleared and fetched again.
	/// </summary>
	private const int TimeOut = 120000;

	public UIGrid grid;
	public UIGrid gridAlliance;
	public GameObject cellStart;
	public GameObject cellAllianceStart;
	public GameObject buttonNextPage;
	public GameObject LabelCooldownGo;
	public UILabel LabelCooldown;
	public UILabel LabelCooldown2;
	public UILocalize LabelDesc;
	public UILabel LabelNo1;
	public UILabel LabelNo2;
	public UILabel LabelNo3;
	/// <summary>
	/// The active tab. Its values match the tab buttons' GameObject names, which OnClickTab copies
	/// in.
	/// </summary>
	private string curtab = "1";
    
	/// <summary>
	/// Next page to request for tabs 1 to 4. These are static, so they outlive the panel instance;
	/// each is reset to 1 whenever its tab's cache is cleared or found empty.
	/// </summary>
	public static int curPage = 1;
	public static int curPage2 = 1;
	public static int curPage3 = 1;
	public static int curPage4 = 1;

	public Transform tabRoot;

	public static NPanelRanking self ()
	{
		return NPanelManager.getPanel (pName) as NPanelRanking;
	}

	public void init (string tab)
	{
		this.curtab = tab;
	}

	public override void showPanel ()
	{
		// A tab value outside "1" to "4" matches no case, so nothing is drawn and base.showPanel
		// is not called.
		switch (this.curtab) {
		case "1":
			NGUITools.SetActive (this.gridAlliance.gameObject, false);
			NGUITools.SetActive (this.grid.gameObject, true);
			this.showRankingMatch ();
			break;
		case "2":
			NGUITools.SetActive (this.gridAlliance.gameObject, false);
			NGUITools.SetActive (this.grid.gameObject, true);
			this.showAllRanking ();
			break;
		case "3":
			NGUITools.SetActive (this.gridAlliance.gameObject, true);
			NGUITools.SetActive (this.grid.gameObject, false);
			this.showAllianceRankingMatch ();
			break;
		case "4":
			NGUITools.SetActive (this.gridAlliance.gameObject, true);
			NGUITools.SetActive (this.grid.gameObject, false);
			this.showAllianceAllRanking ();
			break;
		}
	}

	/// <summary>
	/// One-time grid setup flags, one per tab. Tabs 1 and 2 share grid and tabs 3 and 4 share
	/// gridAlliance, so each grid's Awake and Start can run once for each tab that uses it.
	/// </summary>
	private bool finishInitGrid;
	private bool finishInitGrid2;
	private bool finishInitGrid3;
	private bool finishInitGrid4;

	private void showRankingMatch ()
	{
		if (!this.finishInitGrid) {
			this.finishInitGrid = true;
			this.grid.repositionNow = false;
			this.grid.Awake ();
			this.grid.Start ();
		}
		base.showPanel();
		this.doShowRankingMatch ();
	}

	private void doShowRankingMatch ()
	{
		NGUITools.SetActive(this.gridAlliance.gameObject, false);
		NGUITools.SetActive(this.grid.gameObject, true);
		NGUITools.SetActive(this.cellStart, true);
		NGUITools.SetActive(this.LabelCooldownGo, true);
		this.LabelDesc.key = "RankingMatchDesc";
		this.LabelDesc.Localize();
		this.LabelNo1.text = "1、500";
		this.LabelNo2.text = "2、450";
		this.LabelNo3.text = "3、400";
		// Time left until the rank reward, clamped at zero. A reward time 90000 ms ahead shows
		// 90000 ms; one already passed shows 0.
		long cooldown = GlVar.userInfor.rankRewardTime - Utl.nowMS();
		cooldown = cooldown < 0 ? 0 : cooldown;
		this.LabelCooldown.text = DateEx.ToTime3(cooldown);
		// Three cases: a fresh cache is redrawn as is; a stale one, older than TimeOut, is cleared
		// and refetched; an empty or null one is refetched. Both refetch paths reset the page to 1
		// and empty the grid.
		if (GlVar.ranks != null && GlVar.ranks.Count > 0) {
			if (Utl.nowMS () - GlVar.lastGetRankingTims > NPanelRanking.TimeOut) {
				GlVar.ranks.Clear ();
				NPanelRanking.curPage = 1;
				this.getRanks ();
				this.resetList (this.grid, Utl.loadGobj ("prefab/ui/cell/cellRankMatch"), new ArrayList (), typeof(NCellRankMatch), new InitCellDelegate (this.initRank));
			} else {
				this.showRanking ();
			}
		} else {
			NPanelRanking.curPage = 1;
			this.resetList (this.grid, Utl.loadGobj ("prefab/ui/cell/cellRankMatch"), new ArrayList (), typeof(NCellRankMatch), new InitCellDelegate (this.initRank));
			this.getRanks ();
		}
		this.grid.resetPosition ();
		// The match tab and the alliance match tab pin their grid at y 153.6 and the all-time
		// alliance tab at y 276; the all-time player tab keeps its grid position.
		this.grid.transform.localPosition = new Vector3 (0, 153.6F, -21);
	}

	private void doShowAllianceRankingMatch() {
        NGUITools.SetActive(this.gridAlliance.gameObject, true);
        NGUITools.SetActive(this.grid.gameObject, false);
		NGUITools.SetActive(this.cellAllianceStart, true);
        long cooldown = GlVar.userInfor.rankRewardTime - Utl.nowMS();
        cooldown = cooldown < 0 ? 0 : cooldown;
        this.LabelCooldown2.text = DateEx.ToTime3(cooldown);
        if (GlVar.allianceRanks != null && GlVar.allianceRanks.Count > 0) {
			if (Utl.nowMS () - GlVar.lastGetAllianceRankingTims > NPanelRanking.TimeOut) {
				GlVar.allianceRanks.Clear ();
				NPanelRanking.curPage3 = 1;
				this.getRanks ();
				this.resetList (this.gridAlliance, Utl.loadGobj ("prefab/ui/cell/cellAlliance"), new ArrayList (), typeof(NCellAlliance), new InitCellDelegate (this.initAllianceRank));
			} else {
				this.showAllianceRanking ();
			}
		} else {
			NPanelRanking.curPage3 = 1;
			this.resetList (this.gridAlliance, Utl.loadGobj ("prefab/ui/cell/cellAlliance"), new ArrayList (), typeof(NCellAlliance), new InitCellDelegate (this.initAllianceRank));
			this.getRanks ();
		}
       
		this.gridAlliance.resetPosition();
		this.gridAlliance.transform.localPosition = new Vector3(0, 153.6F, -21);
	}

	private void showAllianceRankingMatch ()
	{
		if (!this.finishInitGrid3) {
			this.finishInitGrid3 = true;
			this.gridAlliance.repositionNow = false;
			this.gridAlliance.Awake ();
			this.gridAlliance.Start ();
		}
		base.showPanel();
		this.doShowAllianceRankingMatch ();
	}

	private void showAllianceAllRanking ()
	{
		if (!this.finishInitGrid4) {
			this.finishInitGrid4 = true;
			this.gridAlliance.repositionNow = false;
			this.gridAlliance.Awake ();
			this.gridAlliance.Start ();
		}
        base.showPanel();
        this.doShowAllianceAllRanking ();
	}

	private void showAllRanking ()
	{
		if (!this.finishInitGrid2) {
			this.finishInitGrid2 = true;
			this.grid.repositionNow = false;
			this.grid.Awake ();
			this.grid.Start ();
		}
		base.showPanel();
		this.doShowAllRanking ();
	}

	private void doShowAllRanking() {
        NGUITools.SetActive(this.gridAlliance.gameObject, false);
        NGUITools.SetActive(this.grid.gameObject, true);
		NGUITools.SetActive(this.cellStart, true);
		// The all-time tab has no reward cooldown, so the cooldown label is hidden and emptied;
		// its description and three fixed prize lines also differ from tab 1.
		NGUITools.SetActive(this.LabelCooldownGo, false);
        this.LabelCooldown.text = string.Empty;
        this.LabelDesc.key = "RankingAllAwardDesc";
        this.LabelDesc.Localize();
        this.LabelNo1.text = "1、500";
        this.LabelNo2.text = "2、400";
        this.LabelNo3.text = "3、300";
        if (GlVar.ranks2 != null && GlVar.ranks2.Count > 0) {
			if (Utl.nowMS () - GlVar.lastGetRankingTims2 > NPanelRanking.TimeOut) {
				GlVar.ranks2.Clear ();
				NPanelRanking.curPage2 = 1;
				this.getRanks ();
				this.resetList (this.grid, Utl.loadGobj ("prefab/ui/cell/cellRankMatch"), new ArrayList (), typeof(NCellRankMatch), new InitCellDelegate (this.initRank));
			} else {
				this.showRanking2 ();
			}
		} else {
			NPanelRanking.curPage2 = 1;
			this.resetList (this.grid, Utl.loadGobj ("prefab/ui/cell/cellRankMatch"), new ArrayList (), typeof(NCellRankMatch), new InitCellDelegate (this.initRank));
			this.getRanks ();
		}
		this.grid.resetPosition ();
	}

	private void doShowAllianceAllRanking ()
	{
		NGUITools.SetActive(this.gridAlliance.gameObject, true);
		NGUITools.SetActive(this.grid.gameObject, false);
		NGUITools.SetActive(this.cellAllianceStart, false);
		if (GlVar.allianceRanks2 != null && GlVar.allianceRanks2.Count > 0) {
			if (Utl.nowMS () - GlVar.lastGetAllianceRankingTims2 > NPanelRanking.TimeOut) {
				GlVar.allianceRanks2.Clear ();
				NPanelRanking.curPage4 = 1;
				this.getRanks ();
				this.resetList (this.gridAlliance, Utl.loadGobj ("prefab/ui/cell/cellAlliance"), new ArrayList (), typeof(NCellAlliance), new InitCellDelegate (this.initAllianceRank));
			} else {
				this.showAllianceRanking2 ();
			}
		} else {
			NPanelRanking.curPage4 = 1;
			this.resetList (this.gridAlliance, Utl.loadGobj ("prefab/ui/cell/cellAlliance"), new ArrayList (), typeof(NCellAlliance), new InitCellDelegate (this.initAllianceRank));
			this.getRanks ();
		}
		this.gridAlliance.resetPosition();
		this.gridAlliance.transform.localPosition = new Vector3(0, 276, -21);
	}

	public override void refreshPanel ()
	{
		// Only passes curtab and tabRoot to setTabSelected; the list contents are drawn by
		// showPanel and OnClickTab.
		this.setTabSelected (tabRoot, this.curtab);
	}

	private void showRanking ()
	{
		// Empties the grid, then appends the whole cached list starting at index 0.
		this.resetList (this.grid, Utl.loadGobj ("prefab/ui/cell/cellRankMatch"), new ArrayList (), typeof(NCellRankMatch), new InitCellDelegate (this.initRank));
		this.appendList (this.grid, Utl.loadGobj ("prefab/ui/cell/cellRankMatch"), GlVar.ranks, typeof(NCellRankMatch), 0, this.buttonNextPage, new InitCellDelegate (this.initRank), -100);
	}

	private void showRanking2 ()
	{
		this.resetList (this.grid, Utl.loadGobj ("prefab/ui/cell/cellRankMatch"), new ArrayList (), typeof(NCellRankMatch), new InitCellDelegate (this.initRank));
		this.appendList (this.grid, Utl.loadGobj ("prefab/ui/cell/cellRankMatch"), GlVar.ranks2, typeof(NCellRankMatch), 0, this.buttonNextPage, new InitCellDelegate (this.initRank), -100);
	}

	private void showAllianceRanking ()
	{
		this.resetList (this.gridAlliance, Utl.loadGobj ("prefab/ui/cell/cellAlliance"), new ArrayList (), typeof(NCellAlliance), new InitCellDelegate (this.initAllianceRank));
		this.appendList (this.gridAlliance, Utl.loadGobj ("prefab/ui/cell/cellAlliance"), GlVar.allianceRanks, typeof(NCellAlliance), 0, this.buttonNextPage, new InitCellDelegate (this.initAllianceRank), -120);
	}

	private void showAllianceRanking2 ()
	{
		this.resetList (this.gridAlliance, Utl.loadGobj ("prefab/ui/cell/cellAlliance"), new ArrayList (), typeof(NCellAlliance), new InitCellDelegate (this.initAllianceRank));
		this.appendList (this.gridAlliance, Utl.loadGobj ("prefab/ui/cell/cellAlliance"), GlVar.allianceRanks2, typeof(NCellAlliance), 0, this.buttonNextPage, new InitCellDelegate (this.initAllianceRank), -120);
	}

	private void addRanking (ArrayList list)
	{
		// The new page is drawn starting at the cache's current count, so its cells follow those
		// already shown. It is added to the cache only after drawing, and then the incoming list
		// is emptied; the cache already holds its items by then.
		this.appendList (this.grid, Utl.loadGobj ("prefab/ui/cell/cellRankMatch"), list, typeof(NCellRankMatch), GlVar.ranks.Count, this.buttonNextPage, new InitCellDelegate (this.initRank), -100);
		GlVar.ranks.AddRange (list);
		list.Clear ();
		list = null;
	}

	private void addRanking2 (ArrayList list)
	{
		this.appendList (this.grid, Utl.loadGobj ("prefab/ui/cell/cellRankMatch"), list, typeof(NCellRankMatch), GlVar.ranks2.Count, this.buttonNextPage, new InitCellDelegate (this.initRank), -100);
		GlVar.ranks2.AddRange (list);
		list.Clear ();
		list = null;
	}

	private void addAllianceRanking (ArrayList list)
	{
		Debug.Log ("list.Count==" + list.Count);
		this.appendList (this.gridAlliance, Utl.loadGobj ("prefab/ui/cell/cellAlliance"), list, typeof(NCellAlliance), GlVar.allianceRanks.Count, this.buttonNextPage, new InitCellDelegate (this.initAllianceRank), -120);
		GlVar.allianceRanks.AddRange (list);
		list.Clear ();
		list = null;
	}

	private void addAllianceRanking2( ArrayList list)
	{
		this.appendList (this.gridAlliance, Utl.loadGobj ("prefab/ui/cell/cellAlliance"), list, typeof(NCellAlliance), GlVar.allianceRanks2.Count, this.buttonNextPage, new InitCellDelegate (this.initAllianceRank), -120);
		GlVar.allianceRanks2.AddRange (list);
		list.Clear ();
		list = null;
	}

	private void initRank (GameObject go, object obj)
	{
		NCellRankMatch cell = go.GetComponent<NCellRankMatch> ();
		// obj is one row of a player rank list and must be an NRankUser; clicks on the cell go to
		// onClickCell.
		cell.init ((NRankUser)obj, this.onClickCell);
	}

	private void initAllianceRank (GameObject go, object obj)
	{
		NCellAlliance cell = go.GetComponent<NCellAlliance> ();
		NRankClan data = (NRankClan)obj;
		cell.init (data, this.OnClickRankClan);
	}

	/// <summary>
	/// Expects the clicked NCellAlliance, whose rankData supplies the clan id and name.
	/// </summary>
	private void OnClickRankClan (object obj)
	{
		NCellAlliance cell = (NCellAlliance)obj;
		// Only the id and name are filled from the rank row. The second flag passed to init is
		// true when the player's own alliance id is empty.
		DBAlliance alliance = new DBAlliance ();
		alliance.id = cell.rankData.ccid;
		alliance.name = cell.rankData.cname;
		if (string.IsNullOrEmpty (GlVar.getAlliance ().id)) {
			NPanelAllianceProc.self ().init (alliance, true, true, false, false);
		} else {
			NPanelAllianceProc.self ().init (alliance, true, false, false, false);
		}
		NPanelManager.showTopPanel (NPanelAllianceProc.self (), true, true);
	}

	private void onClickCell (object obj)
	{
		NCellRankMatch cell = (NCellRankMatch)obj;
		// Opens the player detail panel for the clicked row's data.
		NPanelRankingProc.self ().init (cell.data);
		NPanelManager.showTopPanel (NPanelRankingProc.self (), true, true);
	}

	public override void procNetwork (OnNetWorkData data)
	{
		// The busy wheel shown by getRanks is hidden on every response, whether it succeeded or
		// not.
		NHotWheel.hide ();
		// succ 0 means success; any other value shows data.obj as red alert text.
		if (data.succ == 0) {
			ArrayList list = null;
			switch (data.interfaceName) {
			case "onGetNRankUse":
				list = (ArrayList)data.obj;
				// A non-empty page advances the page counter, stamps the cache time checked
				// against TimeOut, and appends the rows. An empty or null page only shows the
				// "NoMoreContent" alert and leaves the counter unchanged, so the next request asks
				// for the same page.
				if (list != null && list.Count > 0) {
					curPage++;
					GlVar.lastGetRankingTims = Utl.nowMS ();
					this.addRanking (list);
				} else {
					NAlertTxt.add (Utl.getLocString ("NoMoreContent"),Color.red,1f);
				}
				break;
			case "onGetNRankUsersByAll":
				list = (ArrayList)data.obj;
				if (list != null && list.Count > 0) {
					curPage2++;
					GlVar.lastGetRankingTims2 = Utl.nowMS ();
					this.addRanking2 (list);
				} else {
					NAlertTxt.add (Utl.getLocString ("NoMoreContent"),Color.red,1f);
				}
				break;
			case "onGetNRankClan":
				list = (ArrayList)data.obj;
				if (list != null && list.Count > 0) {
					curPage3++;
					GlVar.lastGetAllianceRankingTims = Utl.nowMS ();
					this.addAllianceRanking (list);
				} else {
					NAlertTxt.add (Utl.getLocString ("NoMoreContent"),Color.red,1f);
				}
				break;
			case "onGetNRankClanByAll":
				list = (ArrayList)data.obj;
				if (list != null && list.Count > 0) {
					curPage4++;
					GlVar.lastGetAllianceRankingTims2 = Utl.nowMS ();
					this.addAllianceRanking2 (list);
				} else {
					NAlertTxt.add (Utl.getLocString ("NoMoreContent"),Color.red,1f);
				}
				break;
			}
		} else {
			NAlertTxt.add (data.obj.ToString (), Color.red, 1f);
		}
	}

	public void getRanks ()
	{
        NHotWheel.showImm();
        // Requests the page for the active tab; any value other than "1", "2" or "3" falls through
        // to the all-clan request.
        if (this.curtab == "1") {
            Net.getRanksPlayer(curPage); 
		} else if (this.curtab == "2") {
            Net.getRanksAll(curPage2); 
		} else if (this.curtab == "3") {
            Net.getRankClan(curPage3); 
		} else {
            Net.getRankAllClan(curPage4);
        }

    }
#region TabButton

    private void OnClickTab(GameObject go)
    {
        // Redraws the chosen tab directly. Unlike showPanel, this path skips the one-time grid
        // setup and base.showPanel.
        curtab = go.name;
        if (curtab.Equals("1"))
        {
            this.doShowRankingMatch();
        }
        else if (curtab.Equals("2"))
        {
            this.doShowAllRanking();
        }
		else if (curtab.Equals("3"))
		{
			this.doShowAllianceRankingMatch();
		}
        else
        {
            this.doShowAllianceAllRanking();
        }
    }

#endregion

}
