/*
 * Drives single screens and UI helpers by building small object trees in the test scene, running
 * fixed frames (0.1 seconds, or 0.02 for typing), and checking widgets, audio sources and the
 * game's current screen. Some tests set private fields by name or register prefabs under resource
 * paths so that the components under test find what they load at run time. Shared static settings
 * such as the text size boost and the height counters are reset by the tests that depend on them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using monoflow;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : GameTest
{
	[Fact]
	public void TheEndSequencePlaysUnskippableCreditsThenResetsTheGame()
	{
		// Shortens the credits so the whole end sequence finishes within the test's 80 frames.
		scene.credits.duration = 2f;
		// Queues an alert and moves it past due so the next frame delivers it, giving the end
		// sequence a log, a list entry and a badge to clear.
		StaticScriptCommands.QueueAlert("A", "old", 0f);
		Advance(5);
		Frames(1);
		YieldHelper.StartCoroutine(StaticScriptCommands.DoEndSequence());
		Frames(40);
		Assert.Same(game.creditsScreen, game.currentScreen);
		Assert.Equal(0f, scene.colorCard.image.color.a);
		Assert.False(scene.credits.skipButton.gameObject.activeSelf);
		// The end sequence hides the skip button, and calling Skip anyway must leave the credits
		// and their music running.
		scene.credits.Skip();
		Frames(1);
		Assert.True(scene.audio.musicSource.isPlaying);

		Frames(40);
		Assert.False(scene.audio.musicSource.isPlaying);
		Assert.Empty(game.gameState.alertLog.messages);
		Assert.Empty(scene.alertList.GetComponentsInChildren<AlertView>());
		Assert.False(scene.mainMenu.alertBadge.activeSelf);
		Assert.Same(game.mainMenuScreen, game.currentScreen);
		Assert.True(game.statusBar.activeSelf);
	}

	[Fact]
	public void SkippableCreditsEndAtTheSkipAndStopTheMusic()
	{
		bool ended = false;
		// Sets the flag only once the wait for the skippable credits has returned.
		IEnumerator Watch()
		{
			yield return game.TransitionToCreditsScreenAndWait(true);
			ended = true;
		}
		game.StartCoroutine(Watch());
		Frames(2);
		Assert.True(scene.audio.musicSource.isPlaying);
		scene.credits.skipButton.onClick.Invoke();
		Frames(2);
		Assert.True(ended);
		Assert.False(scene.audio.musicSource.isPlaying);
	}

	[Fact]
	public void StoryboardsStepOnByCommandAndOnceByAFullFingerScan()
	{
		FingerScanner.isComplete = false;
		// Builds a deck of three boards, each with every listed private option turned on by
		// reflection and only the first active.
		StoryBoardManager manager = FlipperScene.Add<StoryBoardManager>("Storyboards", scene.root);
		for(int i = 0; i < 3; i++)
		{
			StoryBoard board = FlipperScene.Add<StoryBoard>("Board" + i, manager.gameObject);
			board.player = board.gameObject.AddComponent<MPMP>();
			board.image = FlipperScene.Add<RawImage>("Image", board.gameObject);
			board.continueButton = FlipperScene.Add<Button>("Continue", board.gameObject);
			foreach(string option in new[] { "motionTransition", "playMusicOnEnter", "playMovieOnEnter", "stopMovieOnExit", "buttonNotVisibleOnEnter" })
				FlipperScene.SetPrivate(board, option, true);
			board.gameObject.SetActive(i == 0);
			manager.storyBoards.Add(board);
		}
		StoryBoard first = manager.storyBoards[0], second = manager.storyBoards[1];
		first.OnEnter();
		Frames(2);
		// Steps to the next board; the 12 frames after let the transition finish, so the first
		// board is hidden and its movie stopped while the second plays.
		StaticScriptCommands.UpdateStoryboardSlide(manager);
		Frames(12);
		Assert.False(first.gameObject.activeSelf);
		Assert.False(first.player.IsPlaying());
		Assert.True(second.player.IsPlaying());
		Assert.Equal(Color.white, second.image.color);
		Assert.False(second.continueButton.gameObject.activeSelf);
		Assert.True(scene.audio.musicSource.isPlaying);
		Assert.Same(second.transform, game.currentScreen);

		second.RegisterForNotifications();
		Assert.Equal(1, PlayerPrefs.GetInt("notif_enabled_", 0));

		FingerScanner scanner = FlipperScene.Add<FingerScanner>("Scanner", second.gameObject);
		scanner.storyBoard = manager;
		scanner.fillObject = (RectTransform)scanner.transform;
		// Holding the scanner fills it by 0.02 per 0.1-second frame: after 49 frames the fill is
		// 0.98 and the deck has not moved, and the next frames complete the fill, step once to
		// board 2 and reset the fill to zero.
		scanner.OnPointerDown(null);
		Frames(49);
		Assert.Equal(0.98f, scanner.fillObject.anchorMax.y, 3);
		Assert.Equal(1, manager.current);
		Frames(5);
		Assert.Equal(2, manager.current);
		Assert.Equal(0f, scanner.fillObject.anchorMax.y);

		// Exiting and re-entering the last board checks that its motion transition ends at its
		// resting position and leaves it active.
		manager.storyBoards[2].OnExit();
		manager.storyBoards[2].OnEnter();
		Frames(3);
		Assert.Equal(Vector2.zero, ((RectTransform)manager.storyBoards[2].transform).anchoredPosition);
		Frames(10);
		Assert.True(manager.storyBoards[2].gameObject.activeSelf);
	}

	[Fact]
	public void TheContextMenuCallsTheButtonPickedEvenWithOneHidden()
	{
		ContextMenu menu = FlipperScene.Child("Menu", scene.root).AddComponent<Animator>().gameObject.AddComponent<ContextMenu>();
		var buttons = new List<Button>();
		for(int i = 0; i < 3; i++)
		{
			int index = i;
			Button button = FlipperScene.Add<Button>("Button" + i, menu.gameObject);
			FlipperScene.Add<Text>("Label", button.gameObject);
			button.onClick.AddListener(() => menu.OnButton(index));
			buttons.Add(button);
		}
		// Fills the menu's private button list by reflection; each button's click calls OnButton
		// with its own captured index.
		FlipperScene.SetPrivate(menu, "_buttons", buttons);
		Animator animator = menu.GetComponent<Animator>();
		string picked = null;

		// The middle option has an empty label and a null action, so its button is hidden while
		// the third button still carries Delete and its callback.
		menu.Show(() => picked = "cancel", "Copy", () => picked = "copy", "", null, "Delete", () => picked = "delete");
		Assert.True(animator.GetBool("open"));
		Assert.False(buttons[1].gameObject.activeSelf);
		Assert.Equal("Delete", buttons[2].GetComponentInChildren<Text>().text);
		buttons[2].onClick.Invoke();
		Assert.Equal("delete", picked);
		Assert.False(animator.GetBool("open"));

		menu.Show(() => picked = "cancel", "Copy", () => picked = "copy", "Share", () => picked = "share");
		Assert.True(buttons[1].gameObject.activeSelf);
		Assert.False(buttons[2].gameObject.activeSelf);
		buttons[1].onClick.Invoke();
		Assert.Equal("share", picked);
		menu.Show(() => picked = "cancel", "Copy", () => picked = "copy");
		menu.OnCancel();
		Assert.Equal("cancel", picked);
		Assert.False(animator.GetBool("open"));
	}

	[Fact]
	public void TypeTextErasesTheOldTextThenTypesTheNewCorrectingItsTyposWithKeySounds()
	{
		const string old = "see you later";
		const string typed = "okay, meet me at the arcade on coney island at nine tonight";
		Text bubble = FlipperScene.Add<Text>("Bubble", scene.root);
		bubble.text = old;
		// A fixed seed makes the random typos repeatable.
		UnityEngine.Random.InitState(4);
		Frames(1, 0.02f);
		game.StartCoroutine(Utilities.TypeText(bubble, typed));
		var shown = new List<string>();
		for(int i = 0; i < 400; i++)
		{
			shown.Add(bubble.text);
			Frames(1, 0.02f);
		}
		Assert.Equal(typed, bubble.text);
		// After skipping every frame that still shows a shrinking prefix of the old text, the next
		// one must be empty, so erasing finishes before typing starts.
		Assert.Equal("", shown.SkipWhile(text => text.Length > 0 && old.StartsWith(text)).First());
		// At least one frame shows text that is a prefix of neither string, which is a typo that
		// gets corrected later.
		Assert.Contains(shown, text => !typed.StartsWith(text) && !old.StartsWith(text));
		Assert.Same(scene.audio.typeClip, scene.audio.typingSource.lastOneShot);
	}

	[Theory]
	[InlineData(-60, "Just now")]
	[InlineData(9, "Just now")]
	[InlineData(30, "30 seconds ago")]
	[InlineData(119, "1 minute ago")]
	[InlineData(150, "2 minutes ago")]
	[InlineData(7190, "1 hour ago")]
	[InlineData(10800, "3 hours ago")]
	[InlineData(172700, "1 day ago")]
	[InlineData(259300, "3 days ago")]
	public void TimeSinceFloorsToItsLargestUnit(int secondsAgo, string expected)
	{
		// The unit is floored: 119 seconds is 1.98 minutes and shows as 1 minute, and 7190 seconds
		// is just under 2 hours and shows 1 hour; 9 seconds, or a time 60 seconds ahead, shows
		// Just now.
		Assert.Equal(expected, Utilities.TimeSince(DateTime.Now.AddSeconds(-secondsAgo)));
	}

	[Fact]
	public void TextSizesFollowTheSharedBoostAndTheTablet()
	{
		ResizableText.UpdateTextSizeBoost(0f);
		Text early = FlipperScene.Add<Text>("Early", scene.root);
		early.fontSize = 20;
		early.gameObject.AddComponent<ResizableText>().localScale = 0.5f;
		ResizableText.UpdateTextSizeBoost(10f);
		Text late = FlipperScene.Add<Text>("Late", scene.root);
		late.gameObject.AddComponent<ResizableText>();
		// The boost reaches texts created before it changed: 20 plus 10 times the 0.5 scale gives
		// 25; the text added afterwards, at its default size and scale, ends at 24.
		Assert.Equal(25, early.fontSize);
		Assert.Equal(24, late.fontSize);
		ResizableText.UpdateTextSizeBoost(0f);

		Screen.dpi = 200f;
		GameObject grid = FlipperScene.Child("Grid", scene.root);
		Text title = grid.AddComponent<Text>();
		grid.AddComponent<IncreaseTextSizeOnTablet>();
		grid.AddComponent<IncreaseGridSizeOnTablet>();
		grid.AddComponent<SetTitleText>();
		Frames(2);
		// The checks run right after raising the dpi with no frame in between, so the sizes
		// checked are the ones set while the dpi was 200.
		Screen.dpi = 440f;

		Assert.Equal(17, title.fontSize);
		Assert.Equal(new Vector2(120f, 120f), grid.GetComponent<GridLayoutGroup>().cellSize);
		Assert.Equal("1.51exfiltrati0n.apk", title.text);
	}

	/// <summary>
	/// Creates a GameObject named after the path's last segment, adds the given components and
	/// registers it under the full path for later loads.
	/// </summary>
	private static GameObject Prefab(string path, params Type[] components)
	{
		var prefab = new GameObject(path.Split('/').Last());
		foreach(Type component in components) prefab.AddComponent(component);
		Resources.Add(path, prefab);
		return prefab;
	}

	[Fact]
	public void AContactRowShowsTheContactAndOpensItsChatInUserAndCpuBubbles()
	{
		// Zeroes the shared height counters so the values checked below come only from this test's
		// row and bubbles.
		DynamicHeight.contactHeight = DynamicHeight.messageHeight = 0f;
		CharacterInfo jerry = Prefab("Flipper/Characters/Jerry", typeof(CharacterInfo)).GetComponent<CharacterInfo>();
		jerry.saveData = new CharacterSave { charName = "Jerry", lastText = "stale", charUserLog = { "old" } };
		ContactManager.contacts = new List<CharacterInfo> { jerry };
		ContactManager.hasChanges = true;
		var row = new GameObject("ContactMessage");
		row.AddComponent<Buttons>();
		FlipperScene.Add<Text>("Name", row);
		FlipperScene.Add<Text>("LastText", row);
		Resources.Add("Flipper/TextPrefabs/ContactMessage", row);
		foreach(string bubble in new[] { "User", "CPU", "Spacer" }) Prefab("Flipper/TextPrefabs/" + bubble + "_DialogText", typeof(Text));

		GlobalManager menu = FlipperScene.Add<GlobalManager>("MenuManager", scene.root);
		menu.messaging = FlipperScene.Child("Messaging", scene.root);
		menu.messaging.SetActive(false);
		ChatLog chat = FlipperScene.Add<ChatLog>("Chat", menu.messaging);
		FlipperScene.Child("User", chat.gameObject);
		FlipperScene.Child("CPU", chat.gameObject);
		menu.contacts = FlipperScene.Add<ContactManager>("Contacts", scene.root).gameObject;
		Frames(3);
		Buttons contact = menu.contacts.GetComponentInChildren<Buttons>();
		Text[] texts = contact.GetComponentsInChildren<Text>();
		// After starting, the row shows the name with an empty last text and the stale user log is
		// gone, so the manager resets the saved chat before listing it.
		Assert.Equal(new[] { "Jerry", "" }, texts.Select(text => text.text));
		Assert.Empty(jerry.saveData.charUserLog);
		Assert.Equal(325f, DynamicHeight.contactHeight);
		jerry.saveData.lastText = "see you";
		Frames(1);
		Assert.Equal("see you", texts[1].text);

		contact.SelectCharacter();
		Assert.True(menu.messaging.activeSelf);
		Assert.False(menu.contacts.activeSelf);
		jerry.saveData.charUserLog.AddRange(new[] { "hi", "_spacer" });
		jerry.saveData.charCpuLog.AddRange(new[] { "_spacer", "hey" });
		// Each _spacer entry becomes a spacer bubble carrying the other log's text at the same
		// index: the user column gets hi then a spacer with hey, and the CPU column a spacer with
		// hi then hey.
		ChatLog.hasUserChanged = ChatLog.hasCpuChanged = true;
		Frames(1);
		string Column(int child) => string.Join(" ", chat.transform.GetChild(child).GetComponentsInChildren<Text>().Select(text => text.name + ":" + text.text));
		Assert.Equal("User_DialogText(Clone):hi Spacer_DialogText(Clone):hey", Column(0));
		Assert.Equal("Spacer_DialogText(Clone):hi CPU_DialogText(Clone):hey", Column(1));
		Assert.Equal(520f, DynamicHeight.messageHeight);
	}
}
