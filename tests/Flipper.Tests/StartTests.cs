using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void TheGameSavesOnQuitAndTheNextStartLoadsIt()
	{
		StaticScriptCommands.QueueAlert("Security", "New sign-in", 0f);
		Advance(5);
		Frames(1);
		Application.Quit();

		scene = FlipperScene.Build();
		Frames(1);
		Assert.Equal("New sign-in", game.gameState.alertLog.mostRecent.message);
		Assert.Equal(1, game.gameState.unreadAlerts);
	}
}
