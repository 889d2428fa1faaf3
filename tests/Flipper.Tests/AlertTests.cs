/*
 * Checks the alert path end to end. StaticScriptCommands put alerts in the game state's queue, and
 * each due alert is expected to reach the log, the unread count and badge, the banner, the alert
 * sound and the list. Each test queues alerts, moves the clock with Advance, steps frames with
 * Frames, then reads back the queue, the log and the scene widgets.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class AlertTests : GameTest
{
	/// <summary>
	/// Takes the second Text of each AlertView row as its message, in child order, so the array
	/// follows the list's on-screen order.
	/// </summary>
	private string[] ListedMessages()
	{
		return scene.alertList.GetComponentsInChildren<AlertView>().Select(row => row.GetComponentsInChildren<Text>()[1].text).ToArray();
	}

	private string[] QueuedMessages()
	{
		return game.gameState.alertQueue.queue.Select(alert => alert.message).ToArray();
	}

	[Fact]
	public void ADueAlertIsLoggedCountedBadgedShownAndListed()
	{
		StaticScriptCommands.QueueAlert("Security", "New sign-in", 5f);
		Frames(1);
		// Due five seconds out, so one frame delivers nothing yet.
		Assert.Empty(game.gameState.alertLog.messages);

		Advance(5);
		Frames(1);
		Assert.Equal("New sign-in", game.gameState.alertLog.mostRecent.message);
		Assert.Equal(1, game.gameState.unreadAlerts);
		Assert.True(scene.mainMenu.alertBadge.activeSelf);
		Assert.Equal("SECURITY", scene.banner.headerText.text);
		Assert.Equal("New sign-in", scene.banner.messageText.text);
		Assert.True(scene.banner.isOpen);
		Assert.True(scene.audio.alertSource.isPlaying);
		Assert.Equal(new[] { "New sign-in" }, ListedMessages());
	}

	[Fact]
	public void QueuedAlertsKeepTheirOrderAPushedOneGoesFirstAndOneArrivesAFrame()
	{
		StaticScriptCommands.QueueAlert("A", "first", 10f);
		StaticScriptCommands.QueueAlert("A", "second", 0f);
		StaticScriptCommands.PushAlert("A", "pushed", 0f);
		var queue = game.gameState.alertQueue.queue;
		Assert.Equal(new[] { "pushed", "first", "second" }, QueuedMessages());
		// The second alert asked for no delay, yet it is expected one second after the first
		// rather than at the call time.
		Assert.Equal(1, (queue[2].time - queue[1].time).TotalSeconds, 3);

		Advance(20);
		Frames(1);
		// All three are due, but one frame moves only one into the log; two more frames move the
		// rest in queue order.
		Assert.Single(game.gameState.alertLog.messages);
		Frames(2);
		Assert.Equal(new[] { "pushed", "first", "second" }, game.gameState.alertLog.messages.Select(alert => alert.message));
	}

	[Fact]
	public void TimedAlertsLandOnTheirDayOrClockAndSkipWaitTimesLandsEachOneSecondOn()
	{
		DateTime past = DateTime.Now.AddMinutes(-2);
		StaticScriptCommands.QueueAlertInDays("A", "in days", 0, -1, 0);
		StaticScriptCommands.QueueAlertAtTime("A", "at time", past.Hour, past.Minute);
		game.skipWaitTimes = true;
		StaticScriptCommands.QueueAlert("A", "skipped", 3600f);
		var queue = game.gameState.alertQueue.queue;
		// Zero days and minus one hour lies in the past, so it is expected a day later, about 23
		// hours out. A clock time two minutes ago likewise lands tomorrow.
		Assert.InRange((queue[0].time - DateTime.Now).TotalHours, 22.99, 23);
		Assert.Equal(past.Date.AddDays(1).AddHours(past.Hour).AddMinutes(past.Minute), queue[1].time);
		// With skipWaitTimes set, the hour's delay is dropped and the alert lands one second after
		// the last queued one.
		Assert.Equal(queue[1].time.AddSeconds(1), queue[2].time);
	}

	[Fact]
	public void OpeningTheListMarksAllReadAndListsNewestFirst()
	{
		StaticScriptCommands.QueueAlert("A", "older", 0f);
		StaticScriptCommands.QueueAlert("A", "newer", 0f);
		GUILayout.lines.Clear();
		game.alerts.DrawDebugGUI();
		Assert.StartsWith("CURRENT TIME: ", GUILayout.lines[0]);
		Assert.Equal(game.gameState.alertQueue.queue[1].time.ToString().PadRight(12) + "newer", GUILayout.lines[2]);

		Advance(5);
		Frames(2);
		// Moved off the top so the check below shows that opening the screen resets it to 1.
		scene.alertList.scrollRect.verticalNormalizedPosition = 0.3f;
		Assert.True(scene.mainMenu.alertBadge.activeSelf);
		game.TransitionToAlertsScreen();
		Frames(3);
		Assert.Equal(0, game.gameState.unreadAlerts);
		Assert.False(scene.mainMenu.alertBadge.activeSelf);
		Assert.Same(game.alertsScreen, game.currentScreen);
		Assert.Equal(new[] { "newer", "older" }, ListedMessages());
		Assert.Equal(1f, scene.alertList.scrollRect.verticalNormalizedPosition);
	}

	[Fact]
	public void ScrollToTopTweensToTheTopAndADragStopsIt()
	{
		ScrollRect scroll = scene.alertList.scrollRect;
		scene.scrollToTopButton.onClick.Invoke();
		// One short frame leaves the tween mid-way, so the drag has something to freeze.
		Frames(1, 0.05f);
		scene.alertList.OnBeginDrag(new PointerEventData());
		float stopped = scroll.verticalNormalizedPosition;
		Frames(5);
		Assert.InRange(stopped, 0.1f, 0.9f);
		Assert.Equal(stopped, scroll.verticalNormalizedPosition);

		scene.scrollToTopButton.onClick.Invoke();
		Frames(3);
		Assert.Equal(1f, scroll.verticalNormalizedPosition);
	}

	[Fact]
	public void TheCrashAlertArmsOneRestartThatRunsTheSequenceAndTheStartScript()
	{
		int runs = 0;
		scene.banner.darleneStart = FlipperScene.ScriptOf("DarleneStart", scene.root, () => runs++);
		StaticScriptCommands.QueueAlert("E Corp", "Hello", 0f);
		StaticScriptCommands.QueueAlert("E Corp", "Sorry, we ran into a problem. E-Corp Messaging will restart now.", 0f);
		Advance(5);
		Frames(1);
		scene.banner.RestartSequenceCheck();
		// After one frame only the first alert has arrived, so the check does not start the
		// restart yet.
		Assert.Equal(0, runs);

		Frames(1);
		scene.banner.RestartSequenceCheck();
		scene.banner.RestartSequenceCheck();
		// Two checks after the crash message arrives still run the start script only once.
		Assert.Equal(1, runs);
		Assert.False(game.statusBar.activeSelf);
		Assert.Same(game.loadingScreen, game.currentScreen);
		Frames(60);
		Assert.Same(game.mainMenuScreen, game.currentScreen);
		Assert.True(game.statusBar.activeSelf);
		Assert.Equal(0f, scene.colorCard.image.color.a);
	}
}
