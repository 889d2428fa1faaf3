using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh game: a temporary data folder, the example's scene and its first frame.
/// Disposing quits the application, which saves and clears the engine.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "flipper-test-" + Guid.NewGuid().ToString("N"));
	protected FlipperScene scene;

	protected FlipperGameManager game { get { return scene.manager; } }

	protected GameTest()
	{
		Application.persistentDataPath = dataPath;
		scene = FlipperScene.Build();
		Frames(1);
	}

	protected static void Frames(int count, float dt = 0.1f)
	{
		for(int i = 0; i < count; i++) Application.RunFrame(dt);
	}

	/// <summary>
	/// Brings every queued alert and chat message the given seconds nearer, as if that time had passed.
	/// </summary>
	protected void Advance(double seconds)
	{
		foreach(ScheduledAlerts alert in game.gameState.alertQueue.queue) alert.time = alert.time.AddSeconds(-seconds);
		foreach(CharacterChatQueue queue in game.gameState.chatQueues)
		{
			foreach(ScheduledChatMessage message in queue.queue) message.time = message.time.AddSeconds(-seconds);
		}
	}

	public void Dispose()
	{
		Application.Quit();
		Directory.Delete(dataPath, true);
	}
}
