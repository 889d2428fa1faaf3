/*
 * Runs recovery scripts for chat threads, each profile at most once per PlayerPrefs state.
 * SaveSave walks the profiles list and marks each unmarked profile as handled in PlayerPrefs. It
 * then asks IsProfileApplicable whether the global flags, the controllers' queues and choices, and
 * the thread's message log all meet that profile's conditions. When they do, the profile's
 * scriptToStart is run. The PlayerPrefs keys are the only state kept between calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VelveZo.NightScript;

public class FlipperSaveSaver : MonoBehaviour
{
	[Serializable]
	public class RecoveryProfile
	{
		public string thread = string.Empty;
		public bool queueMustBeEmpty = true;
		public bool choiceMustBeEmpty = true;
		public bool allQueuesMustBeEmpty;
		public bool allChoicesMustBeEmpty;
		[GlobalVariableBool]
		public List<string> flagsMustBeTrue = new List<string> ();
		[GlobalVariableBool]
		public List<string> flagsMustBeFalse = new List<string> ();
		public int mustBeMoreMsgsThan = -1;
		public int mustBeFewerMsgsThan = -1;
		public List<string> mustHaveTexts = new List<string> ();
		public List<string> mustNotHaveTexts = new List<string> ();
		public Script scriptToStart;
	}

	public List<FlipperSaveSaver.RecoveryProfile> profiles = new List<RecoveryProfile>();

	/// <summary>
	/// Checks run in order and the first failing one returns false, so cheap flag checks come
	/// before scanning message logs.
	/// </summary>
	public bool IsProfileApplicable(RecoveryProfile profile)
	{
		foreach (string flag in profile.flagsMustBeTrue) {
			if (!GlobalVariableManager.main.GetFlag (flag)) {
				return false;
			}
		}
		foreach (string flag in profile.flagsMustBeFalse) {
			if (GlobalVariableManager.main.GetFlag (flag)) {
				return false;
			}
		}
		if (profile.allQueuesMustBeEmpty) {
			foreach (CharacterChatController controller in FlipperGameManager.main.allControllers) {
				if (controller.queue.queue.Count > 0) {
					return false;
				}
			}
		}
		if (profile.allChoicesMustBeEmpty) {
			foreach (CharacterChatController controller in FlipperGameManager.main.allControllers) {
				if (controller.currentChoice != null) {
					return false;
				}
			}
		}
		// If no controller matches the thread, the profile never applies.
		var controllerToInspect = FlipperGameManager.main.GetControllerForCharacter (profile.thread);
		if (controllerToInspect != null) {
			if (profile.queueMustBeEmpty && controllerToInspect.queue.queue.Count > 0) {
				return false;
			}
			if (profile.choiceMustBeEmpty && controllerToInspect.currentChoice != null) {
				return false;
			}
			// The test is "fewer than", so with 3 a log of exactly 3 messages passes; the default
			// -1 never rejects.
			if (controllerToInspect.log.messages.Count < profile.mustBeMoreMsgsThan) {
				return false;
			}
			// Only checked when positive; with 5, a log of 5 passes and 6 fails.
			if (profile.mustBeFewerMsgsThan > 0 && controllerToInspect.log.messages.Count > profile.mustBeFewerMsgsThan) {
				return false;
			}
			// Texts must match a logged message exactly.
			foreach (string desiredMsg in profile.mustHaveTexts) {
				bool found = false;
				foreach (RecordedChatMessage m in controllerToInspect.log.messages) {
					if (m.message == desiredMsg) {
						found = true;
						break;
					}
				}
				if (!found) {
					return false;
				}
			}
			foreach (string forbiddenMsg in profile.mustNotHaveTexts) {
				foreach (RecordedChatMessage m in controllerToInspect.log.messages) {
					if (m.message == forbiddenMsg) {
						return false;
					}
				}
			}
			return true;
		}
		return false;
	}

	public void SaveSave()
	{
		foreach (RecoveryProfile profile in profiles) {
			// The key joins the thread and the list index, so thread "x" at index 2 gives
			// "savesaver_x2".
			int savesaveslots = PlayerPrefs.GetInt ("savesaver_" + profile.thread +profiles.IndexOf(profile), 0);
			if (savesaveslots > 0) {
				continue;
			} else {
				// The mark is set before the check, so a profile that does not apply now is never
				// checked again.
				PlayerPrefs.SetInt ("savesaver_" + profile.thread + profiles.IndexOf(profile), 1);
				if (IsProfileApplicable (profile)) {
					if (profile.scriptToStart != null) {
						profile.scriptToStart.Run ();
					}
				}
			}
		}
	}
}
