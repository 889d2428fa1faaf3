/*
 * Runs the commands of StaticScriptCommands against the engine stubs and the game's components,
 * one area per test: animation, audio, camera, characters, following, dialogue, choices, game
 * flow, vibration, services, and objects and literals. Tests build what a command acts on, run
 * yielding commands inside a coroutine through Run, step frames with Frames, and then check the
 * recorded state. Spawn registers a character prefab and spawns it, so commands can address the
 * character by id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using VelveZo.CameraChain;
using VelveZo.Navigation2D;
using VelveZo.NightScript;
using Xunit;
using static StaticScriptCommands;

public class CommandTests : GameTest
{
	public CommandTests()
	{
		// CharacterDatabase.main outlives each test instance (xUnit makes a new instance per
		// test), so this drops entries that earlier tests added through Spawn.
		CharacterDatabase.main.entries.Clear();
	}

	/// <summary>
	/// Makes body the Start entry point of a new Script under the scene root, runs it, and returns
	/// the script.
	/// </summary>
	private Script Run(Func<ScriptThreadMetaData, IEnumerator> body)
	{
		Script script = FlipperScene.Add<Script>("Script", scene.root);
		script.entryPoints["Start"] = body;
		script.Run();
		return script;
	}

	/// <summary>
	/// Never ends, so a script running it stays busy until something stops it.
	/// </summary>
	private static IEnumerator Idle()
	{
		while(true) yield return null;
	}

	/// <summary>
	/// A loose marker object at the given point, not parented to the scene root.
	/// </summary>
	private static Transform Locator(Vector3 at)
	{
		Transform locator = new GameObject("Locator").transform;
		locator.position = at;
		return locator;
	}

	/// <summary>
	/// A character's prefab in the database, spawned by the command: its copy registers itself as the live actor.
	/// </summary>
	private static T Spawn<T>(string id) where T : Actor
	{
		var prefab = new GameObject(id);
		// Resources.Add turns the object into an asset outside the scene, so only the spawned copy
		// takes part in frames.
		Resources.Add("Characters/" + id, prefab);
		prefab.AddComponent<T>().characterID = id;
		// The Upper layer gives the commands a named layer beyond the base one. The Body and Head
		// children give GetCharacterBodyPart something to find.
		prefab.AddComponent<Animator>().layers.Add("Upper");
		prefab.AddComponent<Speaker>();
		FlipperScene.Child("Head", FlipperScene.Child("Body", prefab));
		CharacterDatabase.main.entries.Add(new CharacterEntry { id = id, name = id, actorPrefab = prefab });
		SpawnCharacter(id, Locator(Vector3.zero));
		return (T)GetCharacter(id);
	}

	[Fact]
	public void AnimationCommandsDriveTheCharacterAnimator()
	{
		Animator animator = Spawn<NonPlayerCharacter>("Guard").GetComponent<Animator>();
		Transform mark = Locator(new Vector3(2f, 1f, 0f));
		float took = 0f;
		IEnumerator Animate()
		{
			float start = Time.time;
			yield return AnimateCharacter("Guard", "Upper", "Wave", 0.5f, 1f);
			TriggerCharacter("Guard", "Jump", 2);
			SetAnimatorBool("Guard", "Sitting", true);
			CrossFadeToAnimation(animator, "Base Layer", "Walk", 0.5f);
			yield return MatchAnimation("Guard", mark);
			took = Time.time - start;
		}
		Run(data => Animate());
		Frames(20);
		// The base layer is expected to hold the cross-faded Walk, and the Upper layer Wave.
		Assert.Equal(("Walk", "Wave"), (animator.states[0], animator.states[1]));
		Assert.Equal((2, true, true), (animator.GetInteger("AnimIndex"), animator.GetBool("Jump"), animator.GetBool("Sitting")));
		Assert.InRange(took, 1.45f, 1.75f);
		Assert.Equal(mark.position, animator.matchPosition);
		SetTrigger(animator, "Wave", 3);
		Assert.Equal(3, animator.GetInteger("AnimIndex"));
		Frames(50);
		// Fifty frames later, the Jump trigger is expected to be cleared.
		Assert.False(animator.GetBool("Jump"));
	}

	[Fact]
	public void AnUnknownAnimatorLayerFallsBackToTheBaseLayer()
	{
		Animator animator = Spawn<NonPlayerCharacter>("Guard").GetComponent<Animator>();
		Run(data => AnimateCharacter("Guard", "Legs", "Kneel"));
		// Legs is not a layer of this animator, so the state lands on layer 0. Arms below does the
		// same, and no second layer entry appears.
		Assert.Equal("Kneel", animator.states[0]);
		CrossFadeToAnimation(animator, "Arms", "Wave");
		Assert.Equal("Wave", animator.states[0]);
		Assert.Single(animator.states);
	}

	[Fact]
	public void AudioCommandsPlayFadeAndStopSources()
	{
		AudioSource music = FlipperScene.Add<AudioSource>("Music", scene.root);
		AudioSource rain = FlipperScene.Add<AudioSource>("Rain", scene.root);
		var clip = new AudioClip { length = 10f };
		var night = new AudioMixerSnapshot();
		PlayClipOnSource(music, clip, 3f, false);
		// Started 3 s into the clip, not looping.
		Assert.Equal((true, false, 3f), (music.isPlaying, music.loop, music.time));
		rain.volume = 0.6f;
		FadeSource(rain);
		FadePitch(music, 2f);
		FadeLevels(night, 2f);
		Run(data => PlaySoundOnce(clip, null, 0.5f));
		AudioSource once = GameObject.Find("Sound").GetComponent<AudioSource>();
		// With no position given, the one-shot is expected on a new Sound object, fully 2D at
		// volume 0.5.
		Assert.Equal((0f, 0.5f, clip), (once.spatialBlend, once.volume, once.lastOneShot));
		Frames(1);
		// FadeSource is expected to raise rain from near silence back to the 0.6 set before it.
		Assert.InRange(rain.volume, 0.01f, 0.3f);
		Frames(10);
		Assert.Equal((0.6f, 2f, night), (rain.volume, music.pitch, AudioMixerSnapshot.current));
		StopSource(music);
		Assert.False(music.isPlaying);
		Frames(100);
		// Once the ten-second clip has played out, the Sound object is expected to be gone.
		Assert.Null(GameObject.Find("Sound"));
	}

	[Fact]
	public void CameraCommandsCutMoveAndLetterboxTheView()
	{
		CameraRig wide = FlipperScene.Add<CameraRig>("Wide", scene.root);
		CameraRig close = FlipperScene.Add<CameraRig>("Close", scene.root);
		close.transform.position = new Vector3(10f, 0f, 0f);
		close.orthSize = 2f;
		CutToCam(wide, true, null, 0f);
		Assert.Equal(new Vector3(0f, 0f, 5f), CameraRig.viewPosition);
		CutToCam(close, true, Locator(new Vector3(4f, 4f, 0f)), 3f);
		Assert.Equal(new Vector3(4f, 4f, 3f), CameraRig.viewPosition);
		Frames(11);
		// The move ends on the close rig at (10, 0), with z equal to its orthSize of 2.
		Assert.Equal(new Vector3(10f, 0f, 2f), CameraRig.viewPosition);
		LetterboxMode(true, wide);
		// Letterboxing with a rig cuts to it and locks the camera; turning letterboxing off
		// unlocks it.
		Assert.Equal((wide, true, true), (CameraRig.current, CameraRig.isLocked, Letterbox.main.isEnabled));
		LetterboxMode(false, null);
		Assert.Equal((false, false), (CameraRig.isLocked, Letterbox.main.isEnabled));
	}

	[Fact]
	public void CharacterCommandsSpawnWalkTurnLookAndDespawnACharacter()
	{
		NonPlayerCharacter guard = Spawn<NonPlayerCharacter>("Guard");
		Transform door = Locator(new Vector3(3f, 0f, 0f));
		float took = 0f;
		IEnumerator Walk()
		{
			float start = Time.time;
			yield return MoveCharacterTo("Guard", door);
			took = Time.time - start;
		}
		SetCharMaxSpeed("Guard", 6f);
		Run(data => Walk());
		Frames(15);
		// At max speed 6, the 3-unit walk is expected to take 0.7 to 1.1 s and to end facing the
		// locator's forward.
		Assert.Equal((door.position, door.forward), (guard.transform.position, guard.facing));
		Assert.InRange(took, 0.7f, 1.1f);
		SpawnCharacter("Guard", Locator(Vector3.one));
		Assert.Equal(Vector3.one, GetCharacter("Guard").transform.position);
		ParentCharacterTo("Guard", door);
		// While parented, the character and its navigation agent are disabled; unparenting turns
		// both back on.
		Assert.Equal((false, false, door), (guard.enabled, guard.agentRef.enabled, guard.transform.parent));
		UnparentCharacter("Guard");
		Assert.Equal((true, true, null), (guard.enabled, guard.agentRef.enabled, guard.transform.parent));
		GameObject hat = FlipperScene.Child("Hat", guard.gameObject);
		guard.gameObject.AddComponent<CharacterProps>().props.Add(hat);
		EnableProp("Guard", "Hat", false);
		LookAt("Guard", door);
		Assert.Equal((false, door), (hat.activeSelf, guard.lookTarget));
		LockAutoLook("Guard", true);
		// Locking auto-look also clears the current look target.
		Assert.Equal((false, null), (guard.lookAtCurrentSpeaker, guard.lookTarget));
		Transform chest = FlipperScene.Child("Chest", guard.gameObject).transform;
		LookAtCharacter("Guard", "Guard", HumanBodyBones.Chest);
		Assert.Same(chest, guard.lookTarget);
		Transform head = GetCharacterBodyPart("Guard");
		// With no bone given, the Head under Body is expected.
		Assert.Equal(("Head", guard.transform), (head.name, head.parent.parent));
		DespawnCharacter("Guard");
		Frames(1);
		// Despawning is expected to take a frame; the check uses the engine object's == rather
		// than Assert.Null.
		Assert.True(GetCharacter("Guard") == null);
	}

	[Fact]
	public void FollowingKeepsABandOfOneUnitAroundTheTargetDistance()
	{
		NonPlayerCharacter guard = Spawn<NonPlayerCharacter>("Guard");
		Transform player = Locator(Vector3.one);
		NPCFollow("Guard", player, false, 5f);
		// A follow distance of 5 gives a band of one unit either side: 4 to 6.
		Assert.Equal((player, 4f, 6f, false), (guard.followTarget, guard.followMinDist, guard.followMaxDist, guard.useWaypoints));
		SetNPCWalkAhead("Guard", player, Locator(Vector3.zero), 10f);
		// Walk-ahead at distance 10 is expected to narrow the band to 2 to 4 and turn on
		// walkAhead.
		Assert.Equal((2f, 4f, 10f, true), (guard.followMinDist, guard.followMaxDist, guard.aheadDist, guard.walkAhead));
		StopNPCFollow(guard);
		NPCFollow("Nobody", player);
		// An unknown character id changes nothing on the guard.
		Assert.Null(guard.followTarget);
	}

	[Fact]
	public void DialogueCommandsLoadAPackageAndPlayItsLinesInTurn()
	{
		Speaker guard = Spawn<NonPlayerCharacter>("Guard").GetComponent<Speaker>();
		Speaker clerk = Spawn<NonPlayerCharacter>("Clerk").GetComponent<Speaker>();
		var hello = new DialogLine { character = "Guard", text = "Hello, friend.", duration = 1f };
		Dialog.AddLine("Intro", "hello", hello);
		Dialog.AddLine("Intro", "hi", new DialogLine { character = "Clerk", text = "Hi.", duration = 1f });
		ThoughtBubble.wasSpawnedRecently = false;
		bool loaded = false;
		List<string> ports = null;
		IEnumerator Talk(ScriptThreadMetaData data)
		{
			yield return LoadDlgPack("Intro");
			// Read between load and play: loading marks the pack's lines loaded, and UnloadDlgPack
			// clears that again.
			loaded = hello.isLoaded;
			yield return PlayLines("Intro", new List<string> { "hello", "hi" }, data);
			ports = data.firedPorts;
			// The escaped \n in the text is expected to become a real line break.
			yield return UntranslatedDialog(clerk, "Bye.\\nSee you.", 0.5f);
			yield return UnloadDlgPack("Intro");
		}
		Run(Talk);
		Frames(40);
		Assert.Equal(new[] { "Hello, friend." }, guard.spokenLines);
		Assert.Equal(new[] { "Hi.", "Bye.\nSee you." }, clerk.spokenLines);
		// One port fires per line played, named by the line's index.
		Assert.Equal(new[] { "0", "1" }, ports);
		Assert.Equal((true, false), (loaded, hello.isLoaded));
	}

	[Fact]
	public void PlayLinesResumesAtTheStoredLineAndSkipsAMissingOne()
	{
		Speaker guard = Spawn<NonPlayerCharacter>("Guard").GetComponent<Speaker>();
		var three = new DialogLine { character = "Guard", text = "Three.", duration = 0.2f };
		Dialog.AddLine("Night", "one", new DialogLine { character = "Guard", text = "One.", duration = 0.2f, isLoaded = true });
		Dialog.AddLine("Night", "two", new DialogLine { character = "Guard", text = "Two.", duration = 0.2f, isLoaded = true });
		Dialog.AddLine("Night", "three", three);
		ThoughtBubble.wasSpawnedRecently = false;
		Run(data =>
		{
			// lineAt 1 starts at two. The missing entry is skipped, and three, not yet loaded, is
			// expected to load before it plays.
			data.SetMetaData("lineAt", 1);
			return PlayLines("Night", new List<string> { "one", "two", "missing", "three" }, data);
		});
		Frames(30);
		Assert.Equal(new[] { "Two.", "Three." }, guard.spokenLines);
		Assert.True(three.isLoaded);
	}

	[Theory]
	[InlineData(SelectedChoice.Left, false)]
	[InlineData(SelectedChoice.Right, true)]
	[InlineData(SelectedChoice.Top, false)]
	[InlineData(SelectedChoice.Else, true)]
	public void InitiateChoiceSetsThePickedPathFiresAnyAndStopsTheIdleScript(SelectedChoice pick, bool interruptIdle)
	{
		PlayerCharacter player = Spawn<PlayerCharacter>("Player");
		Script idle = FlipperScene.Add<Script>("Idle", scene.root);
		idle.entryPoints["Start"] = data => Idle();
		ScriptThreadMetaData choice = null;
		Run(data => InitiateChoice("Yes", "No", "Leave", -1f, idle, interruptIdle, choice = data));
		Frames(1);
		Assert.True(idle.isBusy);
		// Else is reached by cancelling rather than by a pick.
		if(pick == SelectedChoice.Else) CancelChoice();
		else player.currentSelection.selected = pick;
		Frames(5);
		// Whatever interruptIdle is, the idle script is expected to stop once the choice ends, and
		// the picked name goes into choicePath.
		Assert.Equal((pick.ToString(), true, false), (choice.GetMetaData<string>("choicePath"), player.currentSelection.ended, idle.isBusy));
		Assert.Equal(new[] { "Any" }, choice.firedPorts);
	}

	[Fact]
	public void GeneralCommandsLoadSaveFadeAndHandOverControl()
	{
		PlayerCharacter player = Spawn<PlayerCharacter>("Player");
		// Counters are read first so the check below looks only at this test's increments.
		var counts = (SaveUtility.saveCount, SaveUtility.unloadCount, SaveUtility.deleteProfilesCount);
		IEnumerator General()
		{
			yield return LoadScene("Harbor", "Dock", "");
			yield return FadeToBlack(0.5f);
			SaveGame();
			StartOver();
		}
		Run(data => General());
		Frames(10);
		LevelLoader loader = LevelLoader.main;
		Assert.Equal(("Harbor", "Dock", true, false), (loader.loadedScene, loader.loadedSpawnPoint, loader.beginSceneOnLoad, loader.showMenuOnLoad));
		Assert.IsType<FadingLoadSequence>(loader.loadedSequence);
		// FadeToBlack is expected to leave the color card fully opaque.
		Assert.Equal(1f, scene.colorCard.image.color.a);
		Assert.Equal((counts.Item1 + 1, counts.Item2 + 1, counts.Item3 + 1), (SaveUtility.saveCount, SaveUtility.unloadCount, SaveUtility.deleteProfilesCount));
		EnablePlayerControl(false);
		Assert.Equal((false, false, player), (player.controlEnabled, Interactable.globalUseEnabled, GetPlayerActor()));
		Transform from = Locator(new Vector3(3f, 4f, 0f));
		Transform to = Locator(Vector3.zero);
		// A 3-4-5 triangle, so the locators are 5 apart.
		Assert.Equal(5f, DistanceBetween(from, to));
		SetObjectPosition(to, from, false);
		Assert.Equal(from.position, to.position);
		SetTimeScale(0.5f);
		Frames(1);
		// At time scale 0.5, the frame's scaled delta is 0.05 s.
		Assert.Equal(0.05f, Time.deltaTime, 4);
	}

	[Fact]
	public void VibrationTakesEachSidesStrongerWeightAndAPulseFadesToAStopInUnscaledTime()
	{
		var pad = InControl.InputManager.ActiveDevice = new InControl.InputDevice();
		ControllerVibrate(0.5f, 0.4f, 1f, 0.8f, 0f);
		Assert.Equal((0.4f, 0.5f), (pad.leftMotor, pad.rightMotor));
		ControllerVibrate(2f, 1f, -1f);
		// Out-of-range weights 2 and -1 end up as 1 and 0.
		Assert.Equal((1f, 0f), (pad.leftMotor, pad.rightMotor));
		SetTimeScale(0f);
		// At time scale 0 the pulse still fades, so it runs on unscaled time: mid-fade after 5
		// frames, off after 11.
		ControllerPulse(1f, 1f);
		Frames(5);
		Assert.InRange(pad.leftMotor, 0.3f, 0.7f);
		Frames(6);
		Assert.Equal((0f, 0f), (pad.leftMotor, pad.rightMotor));
	}

	[Fact]
	public void SocialTutorialAndNavigationCommandsReachTheirServices()
	{
		OverheadTutorial tutorial = Spawn<PlayerCharacter>("Player").gameObject.AddComponent<OverheadTutorial>();
		NavMeshTypeSwitch ladder = FlipperScene.Add<NavMeshTypeSwitch>("Ladder", scene.root);
		Social.Active.progress.Clear();
		SetAchievement("FirstCall");
		// The achievement is reported complete, as progress 100.
		Assert.Equal(100d, Social.Active.progress["FirstCall"]);
		ActivateTutorial("Hold to jump", 0.5f);
		Assert.Equal(("Hold to jump", 0.5f, true), (tutorial.tutorialText, tutorial.height, tutorial.isShowing));
		EndTutorial();
		Assert.False(tutorial.isShowing);
		SetNavType(ladder, NavMeshSurfaceType.Jump);
		SetNavJumpType(ladder, 2, 3);
		// SetNavJumpType sets the in and out transition animation indexes.
		Assert.Equal((NavMeshSurfaceType.Jump, 2, 3), (ladder.construct.surfaceType, ladder.construct.transitionAnimationIndexIn, ladder.construct.transitionAnimationIndexOut));
	}

	[Fact]
	public void ObjectParticleLiteralAndDebugCommandsActOnTheirTargets()
	{
		GameObject lamp = FlipperScene.Child("Lamp", scene.root);
		GlowingObject glow = lamp.AddComponent<GlowingObject>();
		FadeParticle smoke = lamp.AddComponent<FadeParticle>();
		SpriteRenderer sprite = lamp.AddComponent<SpriteRenderer>();
		Image image = lamp.AddComponent<Image>();
		ParticleSystem sparks = lamp.AddComponent<ParticleSystem>();
		Collider collider = lamp.AddComponent<Collider>();
		Interactable switcher = lamp.AddComponent<Interactable>();
		IEnumerator Fade()
		{
			yield return FadeGlowingObject(glow, 0f, 0.5f);
			yield return StaticScriptCommands.FadeParticle(smoke, 0.2f, 0.5f);
		}
		Run(data => Fade());
		// Called directly, not through Run; these and the fades in the script have all finished by
		// the 15 frames below.
		FadeObject(sprite, 0.3f);
		FadeUIObject(image, 0f);
		PlayParticle(sparks);
		EnableCollider(collider, false);
		EnableInteractable(switcher, false);
		EnableAllInteractables(true);
		Frames(15);
		Assert.Equal((0f, 0.2f, 0.3f, 0f), (glow.intensity, smoke.emissionPercent, sprite.color.a, image.color.a));
		// Disabling one interactable leaves the global switch on after
		// EnableAllInteractables(true).
		Assert.Equal((true, false, false, true), (sparks.isPlaying, collider.enabled, switcher.useEnabled, Interactable.globalUseEnabled));
		StopParticle(sparks);
		ActivateObject(lamp, false);
		Assert.False(IsObjectActive(lamp) || sparks.isPlaying);
		// The literal commands hand back the strings and values that scripts pass on.
		Assert.Equal(("7", "2", "True", 3, 1.5f, true), (IntToString(7), FloatToString(2f), BoolToString(true), Integer(3), Float(1.5f), Flag(true)));
		DebugLog(StaticScriptCommands.String("literal"));
	}
}
