/*
 * Tests the script runtime and its global variables through the static script commands, using
 * small Script objects whose entry points are local coroutines. Mark records which entry ran and
 * Loop counts frames forever, so the tests can tell which scripts ran, whether a script is still
 * advancing, and what survives a quit and rebuild.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VelveZo.NightScript;
using Xunit;
using static StaticScriptCommands;

public class ScriptTests : GameTest
{
	private readonly List<string> ran = new List<string>();
	private int ticks;

	private Script ScriptOf(string name, Func<ScriptThreadMetaData, IEnumerator> start)
	{
		Script script = FlipperScene.Add<Script>(name, scene.root);
		script.entryPoints["Start"] = start;
		return script;
	}

	private IEnumerator Mark(string what)
	{
		ran.Add(what);
		yield break;
	}

	private IEnumerator Loop()
	{
		while(true)
		{
			ticks++;
			yield return null;
		}
	}

	[Fact]
	public void GlobalVariablesSetByCommandsAreSavedAndReadBackAfterARestart()
	{
		SetInteger("visits", 2);
		IncrementInteger("visits");
		IncrementInteger("calls", 5);
		SetInteger("roll", 7);
		int rolled = 0;
		for(int i = 0; i < 20; i++)
		{
			// Each of the 20 draws with an upper bound of 1 yields zero, so the sum checked after
			// the restart is 0 and the saved roll reads back as 0.
			SetIntegerRandom("roll", 1);
			rolled += GetInteger("roll");
		}
		SetFloat("trust", 0.5f);
		SetFlagNoQueue("metDarlene");
		SetBool("sawPhoto", true);
		SetString("mood", "angry");
		Application.Quit();

		scene = FlipperScene.Build();
		Frames(1);
		Assert.Equal(0, rolled);
		// visits goes from 2 to 3 by one increment, and calls starts unset and is incremented by
		// 5.
		Assert.Equal((3, 5, 0, 0.5f), (GetInteger("visits"), GetInteger("calls"), GetInteger("roll"), GetFloat("trust")));
		Assert.Equal((true, true, false), (GetFlag("metDarlene"), GetBool("sawPhoto"), GetFlag("sawNothing")));
		Assert.Equal((true, false), (GetStringEqual("mood", "angry"), GetStringEqual("mood", "calm")));
	}

	[Fact]
	public void ScriptCommandsRunInterruptResumeStopAndWaitForOtherScripts()
	{
		var seen = new List<bool>();
		Script looper = ScriptOf("Looper", data => Loop());
		Script waiter = ScriptOf("Waiter", data => Wait(1f));
		IEnumerator Direct(ScriptThreadMetaData data)
		{
			RunScript(looper, data);
			yield return Wait(0.5f);
			// Interrupting pauses the looper: over the next half second it is not running and its
			// tick count stays put, and resuming lets the ticks grow again.
			yield return InterruptAndWait(looper);
			int held = ticks;
			yield return Wait(0.5f);
			seen.Add(IsScriptRunning(looper));
			seen.Add(ticks == held);
			ResumeScript(looper);
			yield return Wait(0.5f);
			seen.Add(ticks > held);
			StopScript(looper);
			yield return WaitForScript(looper);
			seen.Add(IsScriptRunning(looper));
			float start = Time.time;
			yield return RunScriptAndWait(waiter);
			// The waiter's Start waits one second, so a run-and-wait must take more than 0.9
			// seconds.
			seen.Add(Time.time - start > 0.9f);
			RunScriptSaved(looper, data);
			seen.Add(IsScriptRunning(looper));
		}
		ScriptOf("Director", Direct).Run();
		Frames(40);
		Assert.Equal(new[] { false, true, true, false, true, true }, seen);
	}

	[Fact]
	public void SavedScriptStatesResumeAtTheirNodeWhenTheGameStartsAgain()
	{
		Script[] Scripts()
		{
			Script chapter = ScriptOf("Chapter", data => Mark("Chapter from start"));
			chapter.id = 41;
			chapter.nodes[3] = data => Mark("Chapter at node 3");
			Script phone = ScriptOf("Phone", data => Mark("Phone from start"));
			phone.id = 42;
			phone.nodes[8] = data => Mark("Phone at node 8");
			return new[] { chapter, phone };
		}
		Script[] scripts = Scripts();
		FlipperGameState state = game.gameState;
		// Setting the same node twice must still start the chapter only once; the phone's state
		// left after the removal names node 9, which has no node entry, so it starts from Start.
		state.SetScriptState(scripts[0], 3);
		state.SetScriptState(scripts[0], 3);
		state.SetScriptState(scripts[1], 8);
		state.SetScriptState(scripts[1], 9);
		state.RemoveScriptState(scripts[1], 8);
		Application.Quit();

		scene = FlipperScene.Build();
		Scripts();
		Assert.Empty(ran);
		Frames(1);
		Assert.Equal(new[] { "Chapter at node 3", "Phone from start" }, ran);
		// Resumed states are removed once their scripts start.
		Assert.Empty(game.gameState.scriptStates);
	}

	[Fact]
	public void AChannelStopsItsOtherScriptsAndKeepsABookmark()
	{
		var channel = ScriptableObject.CreateInstance<ScriptChannel>();
		Script ambient = ScriptOf("Ambient", data => Loop());
		Script radio = ScriptOf("Radio", data => Loop());
		IEnumerator Interrupt(ScriptThreadMetaData data)
		{
			// Stops the other scripts on this script's channel: the ambient loop, but not the
			// radio loop, which has no channel, and not the boss itself, which is still waiting.
			StopScriptsOnChannel(channel, false, data);
			SetBookmark("Later", data);
			return Wait(1f);
		}
		Script boss = ScriptOf("Boss", Interrupt);
		boss.entryPoints["Later"] = data => Mark("Boss later");
		ambient.channel = boss.channel = channel;
		// The loner has no channel, so its bookmark is not the one the channel holds; only the
		// boss's Later bookmark runs.
		ScriptOf("Loner", data => { SetBookmark("Later", data); return Mark("Loner"); }).Run();
		ambient.Run();
		radio.Run();
		boss.Run();
		Frames(2);
		Assert.Equal((false, true, true), (ambient.isBusy, radio.isBusy, boss.isBusy));
		Assert.True(HasBookmark(channel));
		RunBookmark(channel);
		ClearBookmark(channel);
		RunBookmark(channel);
		Assert.Equal(new[] { "Loner", "Boss later" }, ran);
		Assert.False(HasBookmark(channel));
		channel.Bookmark(boss, "Later");
		ClearSavedBookmark();
		Assert.False(HasBookmark(channel));
	}

	[Fact]
	public void RunScriptFromEntryRunsTheNamedEntryAndOnlyLogsAMissingOne()
	{
		Script script = ScriptOf("Lobby", data => Mark("Start"));
		script.entryPoints["Night"] = data => Mark("Night");
		// A missing entry runs nothing, not even Start.
		RunScriptFromEntry(script, "Nowhere");
		RunScriptFromEntry(script, "Night");
		Assert.Equal(new[] { "Night" }, ran);
	}
}
