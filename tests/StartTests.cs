using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The start as the host runs it: the main scene, the company logo, the loading screen, taste mode's
/// starter island, the prologue's replay, the main panel.
/// </summary>
[Collection("Game")]
public class StartTests
{
	[Fact]
	public void offlineStartReachesTheMainPanelInTasteMode()
	{
		StandIn.persistentDataPath = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));
		Scene.build(false);

		Assert.True(Scene.start());

		Assert.True(GlVar.isTasteMode);
		Assert.False(Cfg.self.isNetwork);
		Assert.True(NPanelMain._self.isActive);
		Assert.NotNull(SIsland.self.headquarters);
		Assert.Equal(GlVar.islandInfor.name, SIsland.self.data.name);
		Assert.Contains("[PanelMain]", Scene.show());
	}
}
