/*
 * Checks chat scheduling through StaticScriptCommands: per-character queues, pushed versus queued
 * messages, typing delay, the username tag, flag and knowledge tags, clock and day timing, and
 * choice and photo requests that wait on a script thread. Each test queues messages, moves the
 * clock with Advance and steps frames with Frames, then reads the character's queue and log. Run
 * starts a command as a new script's entry point so the test keeps its thread data.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine.UI;
using VelveZo.NightScript;
using Xunit;

public class ChatTests : GameTest
{
	[Fact]
	public void QueuedMessagesArriveInTimeOrderBehindAPushedOneWithTypingDelayAndUsername()
	{
		CharacterChatController darlene = game.GetControllerForCharacter("Darlene");
		DateTime before = DateTime.Now;
		StaticScriptCommands.QueueNode("Darlene", "Darlene", "hey [username], you up?", 1f);
		StaticScriptCommands.QueueNode("Darlene", "Jerry", "hi", 0f);
		StaticScriptCommands.PushNode("Darlene", "first", 0f);
		// Index 1, because the pushed message went to the front.
		ScheduledChatMessage typed = darlene.queue.queue[1];
		Assert.Equal(0.9f, typed.typingTime, 3);
		// The test expects 0.9 s of typing for this line and a due time of 1 s delay plus 0.9 s
		// typing, so 1.9 s after the call.
		Assert.InRange(typed.time, before.AddSeconds(1.9), DateTime.Now.AddSeconds(1.9));
		// The next line asked for no delay and has no typing time, yet lands one second after the
		// line before it.
		Assert.Equal(typed.time.AddSeconds(1), darlene.queue.last.time);
		Assert.Equal(0f, darlene.queue.last.typingTime);

		Frames(2);
		Assert.Equal(new[] { "first" }, darlene.log.messages.Select(m => m.message));
		Advance(10);
		Frames(2);
		// The username tag is expected to be replaced by the player's name, and the other
		// speaker's line stays in the same thread.
		Assert.Equal(new[] { "first", "hey Kevin, you up?", "hi" }, darlene.log.messages.Select(m => m.message));
	}

	[Fact]
	public void FlagAndKnowledgeTagsTakeEffectInTurnAndAreNotLogged()
	{
		StaticScriptCommands.QueueNode("Jerry", "Jerry", "it's Jerry", 5f);
		// No thread given: the flag rides the last queued thread, behind the pending message.
		StaticScriptCommands.SetFlag("Met_Jerry");
		StaticScriptCommands.QueueCharacterKnowledge("Jerry", "Jerry", ContactFlagType.Name, true, 0f);
		Advance(3);
		Frames(3);
		// Three seconds in, the message due at five has not arrived, so neither tag has taken
		// effect.
		Assert.False(GlobalVariableManager.main.GetFlag("Met_Jerry"));
		Assert.False(game.contactKnowledge.GetCharacterFlags("Jerry").nameKnown);

		Advance(10);
		Frames(3);
		Assert.True(GlobalVariableManager.main.GetFlag("Met_Jerry"));
		Assert.True(game.contactKnowledge.GetCharacterFlags("Jerry").nameKnown);
		Assert.Equal(new[] { "it's Jerry" }, game.GetControllerForCharacter("Jerry").log.messages.Select(m => m.message));
	}

	[Fact]
	public void QueueNodeAtTimeMovesAMessageDueInQuietHoursToTheGivenTimeNextDay()
	{
		DateTime today = DateTime.Today;
		CharacterChatQueue queue = game.GetControllerForCharacter("Jerry").queue;
		// A message due at 23:00 tonight is expected to move to 8:15 the next day; one due at 9:00
		// tomorrow keeps its time.
		StaticScriptCommands.QueueNodeAtTime("Jerry", "Jerry", "late", 8, 15, 0, MinutesUntil(today.AddHours(23)));
		Assert.Equal(today.AddDays(1).AddHours(8).AddMinutes(15), queue.last.time);

		DateTime morning = today.AddDays(1).AddHours(9);
		StaticScriptCommands.QueueNodeAtTime("Jerry", "Jerry", "morning", 8, 15, 0, MinutesUntil(morning));
		// MinutesUntil drops the partial minute, so the time can land up to a minute early.
		Assert.InRange(queue.last.time, morning.AddMinutes(-1), morning.AddSeconds(1));
	}

	[Fact]
	public void QueueNodeInDaysRollsATimeInThePastForwardOneDay()
	{
		DateTime before = DateTime.Now;
		CharacterChatQueue queue = game.GetControllerForCharacter("Jerry").queue;
		StaticScriptCommands.QueueNodeInDays("Jerry", "Jerry", "earlier", 0, -2, 0);
		// Two hours ago is in the past, so it rolls a day forward: 24 - 2 = 22 hours out. The call
		// below adds 1 day, 2 hours and 30 minutes, giving 26.5 hours.
		Assert.InRange(queue.last.time, before.AddHours(22), DateTime.Now.AddHours(22));

		StaticScriptCommands.QueueNodeInDays("Jerry", "Jerry", "later", 1, 2, 30);
		Assert.InRange(queue.last.time, before.AddHours(26.5), DateTime.Now.AddHours(26.5));
	}

	[Theory]
	[InlineData(1, "A", "yes Kevin")]
	[InlineData(2, "B", "no")]
	[InlineData(3, "C", "maybe")]
	public void AChoiceComesAfterTheQueuedMessageAndThePickSetsThePathAndClearsTheQueue(int pick, string path, string answer)
	{
		CharacterChatController darlene = game.GetControllerForCharacter("Darlene");
		StaticScriptCommands.QueueNode("Darlene", "Darlene", "coming?", 0f);
		// Due ten seconds ago, so a choice timed from it is due too, and one timed from now is not.
		Advance(10);
		// The choice waits on this script thread; the 60 s message queued after it is expected to
		// be dropped once a pick is made.
		ScriptThreadMetaData thread = Run(data => StaticScriptCommands.QueueChoiceAndWait("Darlene", "yes [username]", "no", "maybe", data, 2f));
		StaticScriptCommands.QueueNode("Darlene", "Darlene", "hello?", 60f);

		Frames(2);
		scene.chatView.OpenThread("Darlene");
		scene.chatView.MakeChoice(pick);
		Frames(2);
		Assert.Equal(path, thread.GetMetaData<string>("choicePath"));
		// Only the Now port fires; the pick is reported through choicePath instead.
		Assert.Equal(new[] { "Now" }, thread.firedPorts);
		Assert.Empty(darlene.queue.queue);
		Assert.Equal(new[] { "coming?", answer }, darlene.log.messages.Select(m => m.message));
	}

	[Fact]
	public void ANewerChoiceCancelsTheWaitingOneWhichPicksNothingAndKeepsTheQueue()
	{
		CharacterChatController jerry = game.GetControllerForCharacter("Jerry");
		ScriptThreadMetaData first = Run(data => StaticScriptCommands.QueueChoiceAndWait("Jerry", "a", "b", "c", data, 0f));
		ScriptThreadMetaData second = Run(data => StaticScriptCommands.QueueChoiceAndWait("Jerry", "d", "e", "f", data, 0f));
		StaticScriptCommands.QueueNode("Jerry", "Jerry", "still there?", 60f);
		Frames(2);
		// The first waiting script is expected to end with no path, and the queued message stays.
		Assert.False(first.threadRef.scriptRef.isBusy);
		Assert.Null(first.GetMetaData<string>("choicePath"));
		Assert.Single(jerry.queue.queue);

		scene.chatView.OpenThread("Jerry");
		scene.chatView.MakeChoice(1);
		Frames(2);
		Assert.Equal("A", second.GetMetaData<string>("choicePath"));
		Assert.Equal("d", jerry.log.messages.Single().message);
	}

	[Fact]
	public void EachWrongAttachmentFiresIncorrectOnceAndTheRightPhotoEndsTheRequest()
	{
		CharacterChatController darlene = game.GetControllerForCharacter("Darlene");
		scene.chatView.OpenThread("Darlene");
		Button rightPhoto = AttachmentPickerButton(AttachmentButton.AttachmentType.Photo, "selfie");
		Button wrongPhoto = AttachmentPickerButton(AttachmentButton.AttachmentType.Photo, "meme");
		Button videoOfSameId = AttachmentPickerButton(AttachmentButton.AttachmentType.Video, "selfie");
		ScriptThreadMetaData thread = Run(data => StaticScriptCommands.QueuePhotoRequestAndWait("Darlene", "selfie", data, 0f));
		StaticScriptCommands.QueueNode("Darlene", "Darlene", "well?", 60f);
		Frames(2);

		wrongPhoto.onClick.Invoke();
		Frames(3);
		// Each wrong send is recorded as the last photo, and a video with the right id also counts
		// as wrong.
		Assert.True(StaticScriptCommands.IsLastPhoto("meme"));
		videoOfSameId.onClick.Invoke();
		Frames(3);
		Assert.Equal(new[] { "Now", "Incorrect", "Incorrect" }, thread.firedPorts);
		Assert.Null(thread.GetMetaData<string>("choicePath"));

		rightPhoto.onClick.Invoke();
		Frames(2);
		Assert.Equal("Correct", thread.GetMetaData<string>("choicePath"));
		// The right photo sets the Correct path without firing another port, and clears both the
		// request and the queue.
		Assert.Equal(new[] { "Now", "Incorrect", "Incorrect" }, thread.firedPorts);
		Assert.Null(darlene.log.currentAttachmentRequest);
		Assert.Empty(darlene.queue.queue);
		Assert.True(StaticScriptCommands.IsLastPhoto("selfie"));
	}

	private static int MinutesUntil(DateTime time)
	{
		// The cast truncates toward zero: 59.9 minutes gives 59.
		return (int)(time - DateTime.Now).TotalMinutes;
	}

	/// <summary>
	/// Runs the command as the one node of a new script and returns the node's thread data.
	/// </summary>
	private ScriptThreadMetaData Run(Func<ScriptThreadMetaData, IEnumerator> command)
	{
		ScriptThreadMetaData thread = null;
		Script script = FlipperScene.Add<Script>("Script", scene.root);
		script.entryPoints["Start"] = data => { thread = data; return command(data); };
		script.Run();
		// thread is set only when the entry point is called; if Run has not called it by now, this
		// returns null.
		return thread;
	}

	/// <summary>
	/// Adds a button under the scene root carrying an AttachmentButton of the given type and id,
	/// for the tests to click.
	/// </summary>
	private Button AttachmentPickerButton(AttachmentButton.AttachmentType type, string id)
	{
		Button button = FlipperScene.Add<Button>(id, scene.root);
		AttachmentButton attachment = button.gameObject.AddComponent<AttachmentButton>();
		attachment.type = type;
		attachment.id = id;
		return button;
	}
}
