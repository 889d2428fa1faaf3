using System;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: builds the scene, lets a script queue an alert and a chat message, runs frames in real
/// time until both have arrived, prints them and quits, which saves. A second run starts from that
/// save and shows it.
/// </summary>
public static class Program
{
	public static void Main()
	{
		FlipperScene scene = FlipperScene.Build();
		Application.RunFrame(0f);
		FlipperGameState state = scene.manager.gameState;
		CharacterChatLog thread = state.GetOrCreateChatLog("Darlene");
		Console.WriteLine("Loaded from " + Application.persistentDataPath + ": " + state.alertLog.messages.Count + " alert(s), " + thread.messages.Count + " message(s) from Darlene");
		int alerts = state.alertLog.messages.Count;
		int messages = thread.messages.Count;

		StaticScriptCommands.QueueAlert("Security", "New sign-in to your account", 1f);
		StaticScriptCommands.QueueNode("Darlene", "Darlene", "hey [username], you up?", 1f);
		DateTime last = DateTime.Now;
		DateTime giveUp = last.AddSeconds(30);
		while((state.alertLog.messages.Count == alerts || thread.messages.Count == messages) && DateTime.Now < giveUp)
		{
			Thread.Sleep(33);
			Application.RunFrame((float)(DateTime.Now - last).TotalSeconds);
			last = DateTime.Now;
		}

		Console.WriteLine("Banner: " + scene.banner.headerText.text + " - " + scene.banner.messageText.text);
		Console.WriteLine("Alert log:");
		foreach(RecordedAlert alert in state.alertLog.messages)
			Console.WriteLine("  " + alert.timestamp + "  " + alert.header + ": " + alert.message);
		Console.WriteLine("Thread with " + scene.manager.contactKnowledge.CheckForName("Darlene") + ":");
		foreach(RecordedChatMessage message in thread.messages)
			Console.WriteLine("  " + message.timestamp + "  " + message.character + ": " + message.message);
		Application.Quit();
	}
}
