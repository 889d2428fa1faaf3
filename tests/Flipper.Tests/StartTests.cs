/*
 * Checks what carries over when the application quits and the scene is rebuilt on the same data
 * folder: the saved game state, the settings file, and the recovery profiles that start scripts on
 * load. Some tests edit the saved JSON or change the culture between save and load, others call
 * the profile check directly, or pause and resume to see saving and the scheduling of a local
 * notification.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Profile = FlipperSaveSaver.RecoveryProfile;

public class StartTests : GameTest
{
	[Fact]
	public void TheGameSavesOnQuitAndTheNextStartLoadsIt()
	{
		// A day past the twelfth, so a date written or read in a day-first culture cannot pass.
		CultureInfo culture = CultureInfo.CurrentCulture;
		DateTime received = new DateTime(2026, 1, 31, 15, 0, 0);
		// Due next year, so these entries stay queued across the restart instead of being
		// delivered.
		DateTime due = new DateTime(DateTime.Now.Year + 1, 1, 31, 15, 0, 0);
		StaticScriptCommands.QueueAlert("Security", "New sign-in", 0f);
		StaticScriptCommands.QueueNode("Jerry", "Jerry", "hi", 0f);
		Advance(10);
		Frames(1);
		CharacterChatController jerry = game.GetControllerForCharacter("Jerry");
		game.gameState.alertLog.mostRecent.timestamp = received;
		jerry.log.messages.Single().timestamp = received;
		StaticScriptCommands.QueueAlert("Security", "later", 0f);
		StaticScriptCommands.QueueNode("Jerry", "Jerry", "later", 0f);
		// Only the first alert and message were delivered; the later ones are moved to the future
		// date, which leaves one unread alert after the restart.
		game.gameState.alertQueue.first.time = due;
		jerry.queue.first.time = due;
		// Saving under a day-first culture and loading under the original one checks that
		// timestamps do not round-trip through culture-dependent text.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Application.Quit();

		scene = FlipperScene.Build();
		CultureInfo.CurrentCulture = culture;
		Frames(1);
		jerry = game.GetControllerForCharacter("Jerry");
		Assert.Equal("New sign-in", game.gameState.alertLog.mostRecent.message);
		Assert.Equal(received, game.gameState.alertLog.mostRecent.timestamp);
		Assert.Equal(received, jerry.log.messages.Single().timestamp);
		Assert.Equal(due, game.gameState.alertQueue.first.time);
		Assert.Equal(due, jerry.queue.first.time);
		Assert.Equal(1, game.gameState.unreadAlerts);
	}

	[Fact]
	public void ASavedAlertWithoutItsDateStillLoads()
	{
		Application.Quit();
		string save = Path.Combine(dataPath, "gamestate.json");
		// Splices one alert with an empty date string into the saved log; the replacement only
		// matches if the save wrote an empty alert log in exactly this compact form.
		File.WriteAllText(save, File.ReadAllText(save).Replace("\"alertLog\":{\"messages\":[]", "\"alertLog\":{\"messages\":[{\"header\":\"A\",\"message\":\"undated\",\"datestring\":\"\"}]"));
		scene = FlipperScene.Build();
		Frames(1);
		Assert.Equal("undated", game.gameState.alertLog.mostRecent.message);
	}

	[Fact]
	public void QueuedAlertsAndMessagesKeepTheirDueTimeAcrossARestart()
	{
		DateTime soon = DateTime.Now.AddHours(2);
		StaticScriptCommands.QueueAlertAtTime("Security", "later", soon.Hour, soon.Minute);
		StaticScriptCommands.QueueNodeInDays("Jerry", "Jerry", "in two days", 2, 0, 0);
		DateTime alertDue = game.gameState.alertQueue.first.time;
		DateTime messageDue = game.GetControllerForCharacter("Jerry").queue.first.time;
		Application.Quit();

		scene = FlipperScene.Build();
		Frames(1);
		CharacterChatController jerry = game.GetControllerForCharacter("Jerry");
		Assert.Equal(alertDue, game.gameState.alertQueue.first.time, TimeSpan.FromSeconds(1));
		Assert.Equal(messageDue, jerry.queue.first.time, TimeSpan.FromSeconds(1));
		Assert.Empty(game.gameState.alertLog.messages);
		Assert.Empty(jerry.log.messages);

		// The message, two days out, is the later of the two, so advancing past it plus a second
		// releases both on the next frame.
		Advance((messageDue - DateTime.Now).TotalSeconds + 1);
		Frames(1);
		Assert.Equal("later", game.gameState.alertLog.mostRecent.message);
		Assert.Equal("in two days", jerry.log.messages.Single().message);
	}

	[Fact]
	public void SavedSettingsSilenceTheSoundsAtTheNextStart()
	{
		// Writes settings with all three sounds off before the restart, so the rebuilt game reads
		// them at start.
		bool saved = new SettingsData { alertSfx = false, music = false, typingSfx = false }.Save(Path.Combine(dataPath, "settings.json"), result => { });
		Application.Quit();
		scene = FlipperScene.Build();
		Frames(1);
		StaticScriptCommands.QueueAlert("A", "quiet", 0f);
		Advance(5);
		Frames(1);
		StaticScriptCommands.PlayRandomMusic();
		AudioManager.main.TypeOneCharacter();

		Assert.True(saved);
		// The alert is still shown on the banner; only its sound stays off.
		Assert.Equal("quiet", scene.banner.messageText.text);
		Assert.False(scene.audio.alertSource.isPlaying);
		Assert.False(scene.audio.musicSource.isPlaying);
		Assert.False(scene.audio.typingSource.isPlaying);
	}

	[Theory]
	[InlineData(null, false)]
	[InlineData("", false)]
	[InlineData("{ not json", false)]
	[InlineData("{\"music\":false}", true)]
	public void SettingsFallBackToDefaultsUnlessTheFileParses(string json, bool parsed)
	{
		string path = Path.Combine(dataPath, "test-settings.json");
		// The null case leaves no file at all; missing, empty and malformed files all report false
		// and keep the default of music on.
		if(json != null) File.WriteAllText(path, json);
		bool? loaded = null;
		SettingsData.Load(path, result => loaded = result);
		Assert.Equal(parsed, loaded);
		Assert.Equal(!parsed, FlipperGameManager.settings.music);
		// The parsed file sets only music, so alertSfx keeps its default of true.
		Assert.True(FlipperGameManager.settings.alertSfx);
	}

	[Fact]
	public void TheSaveRecoveryRunsAnApplicableProfilesScriptOnceAcrossStarts()
	{
		int runs = 0;
		for(int start = 0; start < 2; start++)
		{
			Application.Quit();
			scene = FlipperScene.Build();
			// The profile is added anew at each start, yet its script runs once in total, so the
			// first run is remembered across the restart.
			scene.saveSaver.profiles.Add(new Profile { thread = "Darlene", scriptToStart = FlipperScene.ScriptOf("Recover", scene.root, () => runs++) });
			Frames(1);
		}
		Assert.Equal(1, runs);
	}

	[Fact]
	public void ARecoveryProfileAppliesOnlyWhenEachOfItsConditionsHolds()
	{
		Func<Profile, bool> applies = scene.saveSaver.IsProfileApplicable;
		game.GetControllerForCharacter("Darlene").log.Add("Darlene", "hi", DateTime.Now);
		game.GetControllerForCharacter("Darlene").log.Add("Darlene", "bye", DateTime.Now);
		StaticScriptCommands.QueueNode("Jerry", "Jerry", "later", 60f);
		VelveZo.NightScript.GlobalVariableManager.main.SetFlag("Met", true);

		// The thread has two messages and both count bounds of 2 pass, so the bounds are
		// inclusive, while 3 and 1 fail below; text conditions match whole messages, since h does
		// not match hi.
		Assert.True(applies(new Profile { thread = "Darlene", flagsMustBeTrue = { "Met" }, mustBeMoreMsgsThan = 2, mustBeFewerMsgsThan = 2, mustHaveTexts = { "hi" } }));
		Assert.True(applies(new Profile { thread = "Jerry", queueMustBeEmpty = false }));
		Assert.False(applies(new Profile { thread = "Nobody", queueMustBeEmpty = false, choiceMustBeEmpty = false }));
		// A profile left at its defaults fails while its thread has a queued message.
		Assert.False(applies(new Profile { thread = "Jerry" }));
		// Requiring every queue empty fails because another thread has a queued message.
		Assert.False(applies(new Profile { thread = "Darlene", allQueuesMustBeEmpty = true }));
		Assert.False(applies(new Profile { thread = "Darlene", flagsMustBeTrue = { "Other" } }));
		Assert.False(applies(new Profile { thread = "Darlene", flagsMustBeFalse = { "Met" } }));
		Assert.False(applies(new Profile { thread = "Darlene", mustBeMoreMsgsThan = 3 }));
		Assert.False(applies(new Profile { thread = "Darlene", mustBeFewerMsgsThan = 1 }));
		Assert.False(applies(new Profile { thread = "Darlene", mustHaveTexts = { "h" } }));
		Assert.False(applies(new Profile { thread = "Darlene", mustNotHaveTexts = { "bye" } }));
		// A pending choice makes a default profile fail.
		game.GetControllerForCharacter("Darlene").currentChoice = new ChatChoice("Darlene", "yes", "no", "", DateTime.Now);
		Assert.False(applies(new Profile { thread = "Darlene" }));
	}

	[Fact]
	public void PausingSavesAndWithNotificationsOnSchedulesOneAtTheSoonestEntry()
	{
		AndroidLocalNotification.scheduled.Clear();
		StaticScriptCommands.QueueAlert("A", "sooner", 120f);
		StaticScriptCommands.PushAlert("A", "pushed later", 300f);
		// Pausing writes the save even before notifications are registered, but schedules nothing.
		Application.SendPause(true);
		Assert.Contains("pushed later", File.ReadAllText(Path.Combine(dataPath, "gamestate.json")));
		Assert.Empty(AndroidLocalNotification.scheduled);

		Application.SendPause(false);
		StoryBoard.RegisterForNotificationsStatic();
		Application.SendPause(true);
		// Once registered, a pause schedules a single notification whose delay matches the
		// 120-second alert, not the 300-second pushed one.
		Assert.InRange(AndroidLocalNotification.scheduled[8].delay, 119, 120);
		Application.SendPause(false);
		// Resuming clears the scheduled notifications.
		Assert.Empty(AndroidLocalNotification.scheduled);

		StaticScriptCommands.QueueNode("Jerry", "Jerry", "soonest", 60f);
		// The 60-second message is now the soonest entry, so the single notification moves to it.
		Application.SendPause(true);
		Assert.Single(AndroidLocalNotification.scheduled);
		Assert.InRange(AndroidLocalNotification.scheduled[8].delay, 59, 60);
	}
}
