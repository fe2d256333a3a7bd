using System;
using Xunit;

/// <summary>
/// The start as the host runs it: the main scene, the company logo, the loading screen, taste mode's
/// starter island, the prologue's replay, the main panel.
/// </summary>
[Collection("Game")]
public class StartTests : IDisposable
{
	public void Dispose()
	{
		Play.clean();
	}

	[Fact]
	public void offlineStartReachesTheMainPanelInTasteMode()
	{
		Play.fresh(false);

		Assert.True(Scene.start());

		Assert.True(GlVar.isTasteMode);
		Assert.False(Cfg.self.isNetwork);
		Assert.True(NPanelMain._self.isActive);
		Assert.NotNull(SIsland.self.headquarters);
		Assert.Equal(GlVar.islandInfor.name, SIsland.self.data.name);
		Assert.Contains("[PanelMain]", Scene.show());
	}
}
