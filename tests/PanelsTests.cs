using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The panel framework and the screens between the others: a panel over the main panel with its
/// list and its close button, the alert's buttons, the busy wheel, the alliance detail screen and
/// the island loader that takes the player to another island and home again.
/// </summary>
[Collection("Game")]
public class PanelsTests : IDisposable
{
	public void Dispose()
	{
		Play.clean();
	}

	[Fact]
	public void aPanelOverTheMainPanelListsItsCellsAndClosesBackToIt()
	{
		Play.offline();

		Assert.True(Scene.click("PanelMain/ButtonDefense"));
		Assert.True(Play.until(Play.onTop<NPanelShop>, 1f));
		NPanelShop shop = NPanelShop.self();
		Assert.True(NPanelMain._self.isActive);
		Assert.Equal(-200f, shop.transform.localPosition.z);
		Assert.Equal(-50f, NPanelMain._self.transform.localPosition.z);
		int defenses = DBUtl.getCfgGoodsByType((int)ShopType.defend).Count + DBUtl.getCfgGoodsByType((int)ShopType.atk).Count;
		Assert.Equal(defenses, cells(shop.gridBuy));

		Assert.True(Scene.click("PanelShop/tabRoot/tabRoot/3"));
		int traps = DBUtl.getCfgGoodsByType((int)ShopType.trap).Count;
		Assert.Equal(traps, cells(shop.gridBuy));
		Assert.Equal(System.Math.Max(traps, defenses), shop.gridBuy.transform.childCount);

		// The close button as the prefab has it: it hides the top panel.
		GameObject close = new GameObject("ButtonClose");
		close.transform.parent = shop.transform;
		close.AddComponent<MyButtonMessage>().hideTopPanel = true;
		Assert.True(Scene.click("PanelShop/ButtonClose"));
		Assert.True(Play.until(Play.onTop<NPanelMain>, 1f));
		Assert.False(shop.isActive);
	}

	/// <summary>
	/// The back key closes the panel on top, but not while an alert is up.
	/// </summary>
	[Fact]
	public void theBackKeyClosesThePanelOnTopUnlessAnAlertIsUp()
	{
		Play.offline();
		Play.tap("PanelMain/ButtonDefense");
		NPanelAlert.show(AlertSize.SmallAlert, "?", null, false);
		Scene.back();
		Play.run(0.5f);
		Assert.True(Play.onTop<NPanelShop>());

		Play.answer(true);
		Scene.back();
		Assert.True(Play.until(Play.onTop<NPanelMain>, 1f));
	}

	// The active cells of a list, checked to be named by their place: 00000, 00001, ...
	static int cells(UIGrid grid)
	{
		int n = 0;
		for (int i = 0; i < grid.transform.childCount; i++)
		{
			Transform cell = grid.transform.GetChild(i);
			if (cell.gameObject.activeSelf)
			{
				Assert.Equal(NumEx.nStrForLen(n++, 5), cell.name);
			}
		}
		return n;
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void theAlertsButtonsReachTheirCallbacks(bool ok)
	{
		Play.offline();
		Play.tap("PanelMain/ButtonMail");
		Assert.Equal(Play.loc("NotWorkForTasteMode"), Play.alert());
		Assert.Equal(Play.loc("NetworkMode"), NPanelAlert.self.LabelOk.text);

		Play.answer(ok);
		Play.run(0.3f);

		Assert.False(NPanelAlert.self.isActive);
		// Network mode leaves taste mode for the login; cancel leaves the player where it was.
		Assert.Equal(ok, Cfg.self.isNetwork);
		Assert.Equal(ok, Play.onTop<NPanelLogin4FA>());
		Assert.Equal(!ok, Play.onTop<NPanelMain>());
	}

	[Fact]
	public void theBusyWheelGivesUpAfterHalfAMinute()
	{
		Play.unanswered();
		Assert.True(NHotWheel.self.isActive);

		StandIn.wait(29.5f);
		Assert.True(NHotWheel.self.isActive);
		StandIn.wait(1f);
		Assert.False(NHotWheel.self.isActive);
	}

	/// <summary>
	/// A rival with an alliance, "Corsairs", and the captain, who has an alliance harbour and none,
	/// logged in; the captain finds the rival's alliance and visits it: its detail screen.
	/// </summary>
	static void toTheRivalsAlliance()
	{
		Play.fresh(true, Play.serve());
		Play.other("rival", () =>
		{
			Play.harbour();
			Net.createClan(1, "Corsairs", "Fair winds", "g", 0, 0);
		});
		Play.other("captain", Play.harbour);
		Play.login("captain");
		Assert.NotNull(SIsland.self.alliance);

		// The harbour's alliance button opens the alliance screen; its second tab searches.
		NPanelManager.showTopPanel(NPanelAlliance.self(), true, true);
		Assert.True(Play.until(Play.onTop<NPanelAlliance>, 1f));
		Assert.True(Scene.click("PanelAlliance/tabRoot/tabRoot/2"));
		NPanelAlliance.self().panelSearch.InputName.text = "Corsairs";
		Assert.True(Scene.click("panelSearch/ButtonSearch"));
		Assert.True(Play.until(() => GameObject.Find("panelSearch/grid/grid/00000") != null, 2f));
		Assert.True(Scene.click("panelSearch/grid/grid/00000"));
		Assert.True(Play.until(Play.onTop<NPanelAllianceProc>, 1f));
		Assert.True(Scene.click("PanelAllianceProc/ButtonVisit"));
		Assert.True(Play.until(Play.onTop<NPanelAllianceDetail>, 2f));
	}

	[Fact]
	public void theAllianceDetailScreenShowsTheAlliance()
	{
		toTheRivalsAlliance();

		NPanelAllianceDetail detail = NPanelAllianceDetail.self();
		Assert.Equal("Corsairs", detail.LabelName.text);
		Assert.Equal("Fair winds", detail.LabelAllianceDesc.text);
		Assert.StartsWith("1/", detail.LabelMembers.text);
	}

	[Fact]
	public void visitingAMemberLoadsTheirIslandAndGoingHomeBringsTheMainPanelBack()
	{
		toTheRivalsAlliance();
		string home = SIsland.self.data.name;

		Assert.True(Scene.click("PanelAllianceDetail/table/table/00000"));
		Assert.True(Play.until(Play.onTop<NPanelAllianceProc>, 1f));
		Assert.True(Scene.click("PanelAllianceProc/ButtonVisit"));
		Assert.True(Play.until(Play.onTop<NPanelMainVisit>, 5f));
		Assert.Equal(GameMode.visit, GlVar.gameMode);
		Assert.Equal(GlVar.targetIslandInfor.name, SIsland.self.data.name);
		Assert.NotEqual(home, SIsland.self.data.name);

		Assert.True(Scene.click("PanelMainVisit/Gohome"));

		Assert.True(Play.until(Play.onTop<NPanelMain>, 5f));
		Assert.Equal(GameMode.normal, GlVar.gameMode);
		Assert.Equal(home, SIsland.self.data.name);
	}
}
