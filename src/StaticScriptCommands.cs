/*
 * Static command library for the node-script system: each public method, tagged with a category
 * and editor hints, forwards its arguments to game singletons such as FlipperGameManager.main,
 * CharacterDatabase.main, GlobalVariableManager.main and PlayerCharacter.main. Methods returning
 * IEnumerator run over several frames and yield until a wait, a player choice, a dialogue line or
 * a movement ends; the others act at once or return a value for another node to read. Branching
 * commands report their outcome by writing "choicePath" into the thread's ScriptThreadMetaData and
 * by firing parallel ports whose names match their MultipleChoiceNode labels. Most character
 * commands look an entry up by ID and act on its runtimeActor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Scripting;
using VelveZo.CameraChain;
using VelveZo.Navigation2D;
using VelveZo.NightScript;

/// <summary>
/// Preserve stops Unity's managed code stripping from removing the class and its members from a
/// build.
/// </summary>
[Preserve]
public static class StaticScriptCommands
{
	#region FLIPPER
	
	/// <summary>
	/// Queues a chat message after a delay in seconds. When the contact's entry has typesMessages
	/// set, the delay grows by message.Length divided by defaultTypingModifier, and the same amount
	/// is passed on as the typing time. For example, a 40-character message with a modifier of 20
	/// and the default delay of 2 is queued at 4 seconds with 2 seconds of typing. A contact
	/// without typesMessages gets 0 typing time and keeps the plain delay. Username placeholders
	/// are replaced first, so the length counted is that of the final text.
	/// </summary>
	[CommandCategory ("Flipper - Messages")]
	public static void QueueNode(string thread, string character, string message, float delay = 2)
	{
        message = FlipperGameManager.main.ReplaceUsername(message);

        bool queueCharacter = ContactDatabase.main.GetEntryByName(character).typesMessages;

		float typingModifier = queueCharacter? message.Length/FlipperGameManager.main.defaultTypingModifier : 0f;

		delay += typingModifier;

        FlipperGameManager.main.QueueMessage(thread, character, message, delay, typingModifier);
    }

    /// <summary>
    /// Hands the message straight to PushMessage: unlike QueueNode, there is no username
    /// replacement and no typing time added to the delay.
    /// </summary>
    [CommandCategory ("Flipper - Messages")]
	public static void PushNode(string character, string message,  float delay)
	{
        FlipperGameManager.main.PushMessage(character, message, delay);
	}

	/// <summary>
	/// Schedules a message at a clock time rather than after a delay. The earliest time is now plus
	/// minHours and minMinutes; hour and minute are used only when that time lands in the overnight
	/// window, and otherwise the offset time stands. Both window bounds are exclusive, so a time of
	/// exactly 22:00:00 or 07:00:00 is kept.
	/// </summary>
	[CommandCategory ("Flipper - Messages")]
	public static void QueueNodeAtTime(string thread, string character, string message, int hour, int minute, int minHours = 0, int minMinutes = 0)
	{
        message = FlipperGameManager.main.ReplaceUsername(message);

        // DateTime.Now is local wall-clock time, so the overnight window follows the device's time
        // zone.
        DateTime convoStart = DateTime.Now;
        DateTime convoTime = convoStart.AddHours(minHours);
        convoTime = convoTime.AddMinutes(minMinutes);

        // The quiet window is the night the message would land in: from 22:00 to 07:00 the next
        // morning, so a time before 07:00 belongs to the night that began the evening before.
        DateTime night = convoTime.AddHours(-7);
        DateTime sleepStart = new DateTime(night.Year, night.Month, night.Day, 22, 0, 0);
        DateTime sleepEnd = new DateTime(night.Year, night.Month, night.Day, 7, 0, 0);
        sleepEnd = sleepEnd.AddDays(1);

        // A message that would land inside the quiet window is moved to hour:minute on the next
        // day. For example, at 21:30 with minHours = 1, 22:30 falls in the window, so with hour =
        // 8 the message goes to 08:00 tomorrow. A time from 07:00 to 22:00 is kept unchanged.
        if (convoTime > sleepStart && convoTime < sleepEnd)
        {
            // The night's date plus one day is the morning that closes the window, whether
            // convoTime was before or after midnight: 23:30 on day D and 03:00 on day D+1 both
            // give night on day D and so move to hour:minute on day D+1.
            convoTime = new DateTime(night.Year, night.Month, night.Day, hour, minute, 0);
            convoTime = convoTime.AddDays(1);
        }

        bool queueCharacter = ContactDatabase.main.GetEntryByName(character).typesMessages;

        float typingModifier = queueCharacter ? message.Length / FlipperGameManager.main.defaultTypingModifier : 0f;

        // The typing time is added here as seconds on a DateTime, and the QueueMessage overload
        // taking a DateTime is used instead of the one taking a delay.
        convoTime = convoTime.AddSeconds(typingModifier);
        FlipperGameManager.main.QueueMessage(thread, character, message, convoTime, typingModifier);
	}

	/// <summary>
	/// Schedules a message days, hours and minutes from now. hour and minute are offsets added to
	/// the current time, not a clock time: at 10:00 with days 1, hour 2 and minute 30 the message
	/// is due at 12:30 tomorrow.
	/// </summary>
	[CommandCategory ("Flipper - Messages")]
	public static void QueueNodeInDays(string thread, string character, string message, int days, int hour, int minute)
	{
        message = FlipperGameManager.main.ReplaceUsername(message);

        DateTime convoStart = DateTime.Now;
        DateTime convoTime = convoStart.AddDays(days);

        convoTime = convoTime.AddHours(hour);
        convoTime = convoTime.AddMinutes(minute);

        // Only negative offsets can put the result before now; for example days 0 and hour -3
        // gives three hours ago, which this step pushes to 21 hours from now.
        if (convoTime < convoStart)
        {
            convoTime = convoTime.AddDays(1);
        }

        bool queueCharacter = ContactDatabase.main.GetEntryByName(character).typesMessages;

        float typingModifier = queueCharacter ? message.Length / FlipperGameManager.main.defaultTypingModifier : 0f;

        convoTime = convoTime.AddSeconds(typingModifier);
        FlipperGameManager.main.QueueMessage(thread, character, message, convoTime, typingModifier);
	}

	/// <summary>
	/// Offers the player up to three reply choices in a chat thread and holds this node until one
	/// is picked. The "Now" port fires at once so the script keeps running in parallel; on an
	/// answer "choicePath" is set to "A", "B" or "C", matching the node's choice labels. If the
	/// thread data or the choice is cancelled first, no path is set and the queue is left
	/// untouched.
	/// </summary>
	[CommandCategory ("Flipper - Messages"), HideDefaultNextNode, MultipleChoiceNode("A", "B", "C", "Now")]
	public static IEnumerator QueueChoiceAndWait(string thread, string choice1, string choice2, string choice3, ScriptThreadMetaData data, float delay = 2)
	{
		CharacterChatController controller = FlipperGameManager.main.GetControllerForCharacter(thread);
		// The choice appears delay seconds after the last queued item, or after now if the queue
		// is empty: with the last message due at 12:00:05 and delay 2, the choice shows at
		// 12:00:07.
		DateTime time = (controller.queue.last == null? DateTime.Now.AddSeconds(delay) : controller.queue.last.time.AddSeconds(delay));

        choice1 = FlipperGameManager.main.ReplaceUsername(choice1);
        choice2 = FlipperGameManager.main.ReplaceUsername(choice2);
        choice3 = FlipperGameManager.main.ReplaceUsername(choice3);

        ChatChoice choice = new ChatChoice(thread, choice1, choice2, choice3, time);
		controller.ScheduleChoice(choice);

		// Firing "Now" before the wait lets nodes wired to that port run while the loop below
		// keeps polling every frame.
		data.TriggerParallelThread("Now");

		// Any choiceMade outside 1 to 3 counts as no answer yet, so 0 keeps the loop waiting.
		while((choice.choiceMade <= 0 || choice.choiceMade > 3) && !(data.isCancelled) && !(choice.isCancelled))
			yield return null;

		if(!data.isCancelled && !choice.isCancelled)
		{
			// ClearQueue is reached only when an answer came in, never after a cancellation.
			FlipperGameManager.main.ClearQueue(thread);
			if(choice.choiceMade == 1)
				data.SetMetaData<string>("choicePath", "A");
			else if(choice.choiceMade == 2)
				data.SetMetaData<string>("choicePath", "B");
			else if(choice.choiceMade == 3)
				data.SetMetaData<string>("choicePath", "C");

		}
	}

	/// <summary>
	/// Asks the player for a photo attachment and holds this node until the one with the given id
	/// is sent. Each wrong attachment fires "Incorrect" and the request stays open; the "Now" port
	/// fires at once so the script continues meanwhile. A correct attachment clears the thread's
	/// queue, sets "choicePath" to "Correct" and releases the log's current request.
	/// </summary>
	[ParameterClassType ("id", "PhotoSelectionParameter"), CommandCategory ("Flipper - Messages"), MultipleChoiceNode ("Correct", "Incorrect", "Now"), HideDefaultNextNode]
	public static IEnumerator QueuePhotoRequestAndWait(string thread, string id = "", ScriptThreadMetaData data = null, float delay = 2)
	{
		CharacterChatController controller = FlipperGameManager.main.GetControllerForCharacter(thread);
		// Same timing rule as QueueChoiceAndWait: delay seconds after the last queued item, or
		// after now when the queue is empty.
		DateTime time = (controller.queue.last == null? DateTime.Now.AddSeconds(delay) : controller.queue.last.time.AddSeconds(delay));


		AttachmentRequest request = new AttachmentRequest(AttachmentButton.AttachmentType.Photo, id, time);
		controller.ScheduleAttachmentRequest(request);
		data.TriggerParallelThread("Now");

		while(request.state != AttachmentRequest.AttachmentFulfillmentState.Correct && !(data.isCancelled) && !(request.isCancelled))
		{
			if(request.state == AttachmentRequest.AttachmentFulfillmentState.Incorrect)
			{
				// Setting the state back to None before firing makes each wrong attempt fire
				// "Incorrect" once instead of on every frame, and lets the player try again.
				request.state = AttachmentRequest.AttachmentFulfillmentState.None;
				data.TriggerParallelThread("Incorrect");
			}
			yield return null;
		}

		if(!data.isCancelled && !request.isCancelled)
		{
			FlipperGameManager.main.ClearQueue(thread);
			data.SetMetaData<string>("choicePath", "Correct");
			// Compared by reference, so a newer request that has since taken the log's slot is
			// left in place.
			if(controller.log.currentAttachmentRequest == request)
				controller.log.currentAttachmentRequest = null;
		}
	}

	/// <summary>
	/// Compares against the single static lastAttID on CharacterChatController, so this and
	/// IsLastVideo give the same answer for the same id and differ only in the editor parameter
	/// type.
	/// </summary>
	[ParameterClassType ("id", "PhotoSelectionParameter"), CommandCategory ("Flipper - Messages"), HideNextLastPorts]
	public static bool IsLastPhoto(string id)
	{
		return (CharacterChatController.lastAttID == id);
	}

	/// <summary>
	/// Shares lastAttID with IsLastPhoto; the video parameter type only changes which ids the
	/// editor offers.
	/// </summary>
	[ParameterClassType ("id", "VideoSelectionParameter"), CommandCategory ("Flipper - Messages"), HideNextLastPorts]
	public static bool IsLastVideo(string id)
	{
		return (CharacterChatController.lastAttID == id);
	}

	/// <summary>
	/// Applies the knowledge flag at once through UnlockVariable, unlike QueueCharacterKnowledge,
	/// which routes it through the chat queue.
	/// </summary>
	[CommandCategory ("Flipper - Character Knowledge")]
	public static void SetCharacterKnowledge(string character, ContactFlagType type = ContactFlagType.familiarity, bool on = false)
    {
        FlipperGameManager.main.contactKnowledge.UnlockVariable(character, type, on);
    }

    //CONTACT KNOWLEDGE
    [CommandCategory ("Flipper - Character Knowledge")]
	public static void QueueCharacterKnowledge(string thread, string character, ContactFlagType type = ContactFlagType.familiarity, bool on = false, float delay = 2f)
	{
		// The flag change travels as tagged message text through the thread's queue with the given
		// delay and no typing time; for type familiarity and on true the text is
		// "[UnlockCharKnowledge=familiarity][isOn=True]", since bool.ToString gives "True" or
		// "False".
		string message = "[UnlockCharKnowledge=" + type.ToString() + "][isOn=" + on.ToString() + "]";
		FlipperGameManager.main.QueueMessage(thread, character, message, delay, 0);
	}
	
	[ParameterClassType ("photoID", "PhotoSelectionParameter"), CommandCategory ("Flipper - Messages"), HideDefaultNextNode, ParamDisplayName("photoID", "Photo")]
	public static void UnlockPhoto(string photoID)
	{
		// Besides unlocking the photo, this marks the attachment view as having unread items and
		// asks the main menu to recheck them; UnlockVideo and UnlockSound only unlock.
		FlipperGameManager.main.UnlockPhotoID(photoID);
		FlipperGameManager.main.attachmentView.hasUnreadAttachments = true;
		FlipperGameManager.main.mainMenuManager.CheckForUnreadAttachments();
	}

	[ParameterClassType ("videoID", "VideoSelectionParameter"), CommandCategory ("Flipper - Messages"), HideDefaultNextNode, ParamDisplayName("videoID", "Photo")]
	public static void UnlockVideo(string videoID)
	{
		FlipperGameManager.main.UnlockVideoID(videoID);
	}

	[ParameterClassType ("soundID", "AudioSelectionParameter"), CommandCategory ("Flipper - Messages"), HideDefaultNextNode, ParamDisplayName("soundID", "Photo")]
	public static void UnlockSound(string soundID)
	{
		FlipperGameManager.main.UnlockAudioID(soundID);
	}

	[CommandCategory ("Flipper - Alerts")]
	public static void QueueAlert(string header, string message, float delay = 2)
	{
        // QueueAlert and PushAlert both pass the alert to the alerts component unchanged; which of
        // its methods is called is the only difference between the two commands.
        FlipperGameManager.main.alerts.QueueAlert(header, message, delay);
	}
	
	[CommandCategory ("Flipper - Alerts")]
	public static void PushAlert(string header, string message, float delay = 2)
    {
        FlipperGameManager.main.alerts.PushAlert(header, message, delay);
    }
	
	/// <summary>
	/// Schedules an alert at hour:minute today, or tomorrow when that time is earlier than now plus
	/// minHours. At 20:00 with hour 21 and minHours 2, 21:00 is before 22:00, so the alert goes to
	/// 21:00 tomorrow; with minHours 0 it stays at 21:00 today.
	/// </summary>
	[CommandCategory ("Flipper - Alerts")]
	public static void QueueAlertAtTime(string header, string message, int hour, int minute, int minHours = 0)
    {
        DateTime alertStart = DateTime.Now;

        DateTime alertTime = new DateTime(alertStart.Year, alertStart.Month, alertStart.Day, hour, minute, 0);

        if (alertTime < alertStart.AddHours(minHours))
        {
            alertTime = alertTime.AddDays(1);
        }

        FlipperGameManager.main.alerts.QueueAlert(header, message, alertTime);
    }
	
	/// <summary>
	/// Same offset rule as QueueNodeInDays: hour and minute are added to now plus days, and a
	/// result before now is moved one day later.
	/// </summary>
	[CommandCategory ("Flipper - Alerts")]
	public static void QueueAlertInDays(string header, string message, int days, int hour, int minute)
	{
        DateTime alertStart = DateTime.Now;
        DateTime alertTime = alertStart.AddDays(days);


        alertTime = alertTime.AddHours(hour);
        alertTime = alertTime.AddMinutes(minute);

        if (alertTime < alertStart)
        {
            alertTime = alertTime.AddDays(1);
        }

        FlipperGameManager.main.alerts.QueueAlert(header, message, alertTime);
    }

	//SCRIPTS
	[CommandCategory ("Scripts")]
	public static void RunScriptSaved(Script script, ScriptThreadMetaData meta)
	{
			// Logs the calling script's name and the called one, then starts the target without
			// waiting for it; the body matches RunScript.
			Debug.Log(meta.threadRef.scriptRef.name + " calls " + script.name);
			script.Run();
	}

	[CommandCategory("Flipper - Storyboards")]
	public static void UpdateStoryboardSlide(StoryBoardManager sbm)
	{
		sbm.UpdateSlide();
	}
	/// <summary>
	/// Plays the restart transition in a fixed order: hide the status bar, show the loading screen
	/// for 3 seconds, fade to black over 0.5 seconds, switch to the main menu, wait 1 second, then
	/// restore the status bar. The closing fade back to picture is started but not awaited, so the
	/// coroutine ends as that fade begins.
	/// </summary>
	[CommandCategory("Flipper - Other")]
	public static IEnumerator DoRestartSequence()
	{
        FlipperGameManager.SetStatusBarEnabled(false);
        FlipperGameManager.main.TransitionToLoadingScreen();
		yield return new WaitForSeconds(3f);

		yield return ColorCard.FadeToBlack(0.5f);

		FlipperGameManager.main.TransitionToMainMenuScreen();
		yield return new WaitForSeconds(1f);

		FlipperGameManager.SetStatusBarEnabled(true);
		ColorCard.FadeToPicture(0.25f);
	}

	[CommandCategory("Flipper - Other")]
	public static IEnumerator DoEndSequence()
    {
        FlipperGameManager.SetStatusBarEnabled(false);
        FlipperGameManager.main.TransitionToLoadingScreen();
        yield return new WaitForSeconds(3f);

        yield return ColorCard.FadeToBlack(0.5f);

        // The credits screen runs as its own coroutine through YieldHelper, and this sequence
        // resumes only after it finishes.
        yield return YieldHelper.StartCoroutine(FlipperGameManager.main.TransitionToCreditsScreenAndWait(false));

        yield return ColorCard.FadeToBlack(1f);
        // The game is reset while the screen is fully black, and only then is the 0.5 second fade
        // back started, without being awaited.
        FlipperGameManager.main.ClearGameAndReset();
        ColorCard.FadeToPicture(0.5f);
    }

	[CommandCategory("Flipper - Other")]
	public static void PlayRandomMusic()
	{
		AudioManager.main.PlayMusic();
	}

    [CommandCategory("Flipper - Other")]
	public static void StopRandomMusic()
	{
		AudioManager.main.StopMusic();
	}
	#endregion
	#region VARIABLES

	/// <summary>
	/// Stores a random integer from 0 up to num - 1, because Unity's integer Random.Range excludes
	/// its upper bound: num 3 gives 0, 1 or 2, and num 1 always gives 0.
	/// </summary>
	[CommandCategory("Variables")]
	[ParameterClassType("key", "GlobalVariableParameter", typeof(int))]
	public static void SetIntegerRandom(string key, int num)
	{
		int random = UnityEngine.Random.Range(0, num);
		GlobalVariableManager.main.SetInt(key, random);
	}
	#endregion

	#region ANIMATION

	/// <summary>
	/// Returns null when the character ID has no entry, when the character has no runtime actor, or
	/// when that actor has no Animator; the animation commands below check for null and stop
	/// quietly or with a log.
	/// </summary>
	static Animator GetAnimatorFromCharacterID(string characterID)
	{
		var actor = CharacterDatabase.main.GetEntry(characterID);

		if(actor == null)
			return null;

		Actor runtime = actor.runtimeActor;

		if(runtime == null)
			return null;

		return runtime.GetComponent<Animator>();
	}

    /// <summary>
    /// Crossfades a character into a named state. A missing character logs an error and ends the
    /// node; an unknown layer name logs a warning and falls back to layer 0. The node then waits
    /// waitTime seconds only when waitTime is above 0, and does not wait for the crossfade itself.
    /// </summary>
    [ParameterClassType ("characterID", "CharacterSelectionParameter"), ParameterClassType ("layer", "AnimatorLayerParameter"), ParameterClassType ("animState", "AnimatorStateParameter"), ParamDisplayName("characterID", "Character"), CommandCategory ("Animation"), NodeWidth(240)]
    public static IEnumerator AnimateCharacter(string characterID, string layer, string animState, float fadeTime = 0.5f, float waitTime = 0)
    {
        Animator animator = GetAnimatorFromCharacterID(characterID);

        if(animator == null)
        {
			Debug.LogError("AnimateCharacter: Could not find character with ID: " + characterID);
			yield break;
        }

		int layerIndex = animator.GetLayerIndex(layer);

        if(layerIndex < 0)
        {
            Debug.LogWarning("WARNING: Animation layer '" + layer + "' was not found on '" + animator.gameObject.name);

			layerIndex = 0;
        }

        animator.CrossFade(animState, fadeTime, layerIndex);

        if(waitTime > 0f)
        {
            yield return new WaitForSeconds(waitTime);
        }
    }
    
	/// <summary>
	/// AnimIndex is set before the trigger so transitions started by that trigger can read the new
	/// index.
	/// </summary>
	[CommandCategory ("Animation"), ParameterClassType ("characterID", "CharacterSelectionParameter"), ParameterClassType ("trigger", "AnimatorTriggerParameter"), ParamDisplayName("characterID", "Character"), NodeWidth(240)]
	public static void TriggerCharacter(string characterID, string trigger, int animIndex = 0)
	{
		Animator animator = GetAnimatorFromCharacterID(characterID);

        if(animator == null)
            return;
        
        animator.SetInteger("AnimIndex", animIndex);
        animator.SetTrigger(trigger);

		// Five seconds later the trigger is reset, so one that no transition has consumed by then
		// does not stay armed; YieldHelper runs the reset outside this command.
		YieldHelper.StartCoroutine(DisableTriggerInTime(animator, trigger, 5f));
	}

	[CommandCategory ("Animation"), ParameterClassType ("characterID", "CharacterSelectionParameter"), ParamDisplayName("characterID", "Character"), NodeWidth(240)]
	public static void SetAnimatorBool(string characterID, string boolName, bool on)
	{
		Animator animator = GetAnimatorFromCharacterID(characterID);

        if(animator == null)
            return;
        
        animator.SetBool(boolName, on);
    }

    /// <summary>
    /// The null check covers a character destroyed during the five-second wait, since a destroyed
    /// Unity object compares equal to null.
    /// </summary>
    static IEnumerator DisableTriggerInTime(Animator animator, string trigger, float time)
    {
        yield return new WaitForSeconds(time);

        if(animator != null)
            animator.ResetTrigger(trigger);
    }

    [CommandCategory ("Animation"), ParameterClassType ("characterID", "CharacterSelectionParameter"), ParamDisplayName("characterID", "Character"), Depricated]
	public static void AnimateCharacterMatched(string characterID, int transitionIndex, Transform target)
	{

		Animator animator = GetAnimatorFromCharacterID(characterID);

        if(animator == null)
            return;
	}

    /// <summary>
    /// Matches a body part of the character to a target transform during the current animation,
    /// between the normalized times start and end. posMask weights all three position axes equally
    /// and rotMask weights rotation. A missing character ends the node without a log.
    /// </summary>
    [CommandCategory ("Animation"), ParameterClassType ("characterID", "CharacterSelectionParameter"), ParamDisplayName("characterID", "Character")]
    public static IEnumerator MatchAnimation(string characterID, Transform target, AvatarTarget bodyPart = AvatarTarget.Root, float start = 0.25f, float end = 0.75f, float posMask = 1, float rotMask = 0)
    {
        Animator animator = GetAnimatorFromCharacterID(characterID);

        if(animator == null)
			yield break;

        // One frame passes first so a crossfade started just before this node has begun, and the
        // loop then waits for layer 0 to leave its transition, so matching applies to the state
        // being entered rather than the one being left.
        yield return null;

        while(animator.IsInTransition(0))
            yield return null;

        animator.MatchTarget(target.position, target.rotation, bodyPart, new MatchTargetWeightMask(new Vector3(posMask, posMask, posMask), rotMask), start, end);
    }

	/// <summary>
	/// Same crossfade as AnimateCharacter but on an Animator passed in directly, with an unknown
	/// layer falling back to 0 silently and no wait afterwards.
	/// </summary>
	[CommandCategory ("Animation"), ParameterClassType ("layer", "AnimatorLayerParameter"), ParameterClassType ("animation", "AnimatorStateParameter")]
	public static void CrossFadeToAnimation(Animator animator, string layer, string animation, float fadeTime = 0.2f)
	{
		if(animator == null)
            return;

		int lay = animator.GetLayerIndex(layer);

		if(lay < 0)
			lay = 0;

		animator.CrossFade(animation, fadeTime, lay);
	}

    /// <summary>
    /// Unlike TriggerCharacter, the trigger set here is never reset automatically.
    /// </summary>
    [CommandCategory("Animation")]
    public static void SetTrigger(Animator animator, string trigger, int animIndex = 0)
    {
        if (animator == null)
            return;

        animator.SetInteger("AnimIndex", animIndex);
        animator.SetTrigger(trigger);
    }

	[CommandCategory ("Animation"), Depricated]
	public static void SetAnimIndex(string actorName, int index)
	{
		Animator animator = GetAnimatorFromCharacterID(actorName);
        if(animator == null)
            return;
        
        animator.SetInteger("AnimIndex", index);
	}

    [CommandCategory("Animation"), ParameterClassType ("characterID", "CharacterSelectionParameter"), ParamDisplayName("characterID", "Character")]
    public static void SetMatchLocation(string characterID, Transform target)
    {
        // No null checks here: a missing entry or a character that is not spawned throws.
        Actor actor = CharacterDatabase.main.GetEntry(characterID).runtimeActor;

        actor.SetMatchPosition(target);
    }

	[CommandCategory ("Animation"), Depricated]
	public static void AnimateActor(string actorName, int layer, string animState, float fadeTime = 0.2f)
	{
		// Looks the actor up through CharacterDatabase by the given name and crossfades on a
		// numbered layer instead of a named one.
		CrossFadeAnimationOnLayer(CharacterDatabase.main.GetEntry(actorName).runtimeActor, animState, layer, fadeTime);
	}
	
	[CommandCategory ("Animation"), Depricated]
	public static void TriggerActor(string actorName, string triggerName)
	{
		// Uses Actor.GetActorWithName for the lookup, unlike the ID-based commands, which go
		// through CharacterDatabase.
		YieldHelper.StartCoroutine(TriggerAnimation(Actor.GetActorWithName(actorName), triggerName));
	}
	
	[CommandCategory ("Animation"), Depricated]
	public static void CrossFadeAnimation(Actor animating, string animation, float fadeTime = 0.2f)
	{
		// The crossfade always targets layer 1.
		if(animating.GetComponent<Animator>() != null)
			animating.GetComponent<Animator>().CrossFade(animation, fadeTime, 1);
	}

	[CommandCategory ("Animation"), Depricated, NodeWidth(300)]
	public static void CrossFadeAnimationOnLayer(Actor animating, string animation, int layer, float fadeTime = 0.2f)
	{
		if(animating.GetComponent<Animator>() != null)
			animating.GetComponent<Animator>().CrossFade(animation, fadeTime, layer);
	}
	
	[CommandCategory ("Animation"), Depricated]
	public static void TriggerSpecificAnimation(Actor animating, string trigger)
	{
		if(animating.GetComponent<Animator>() != null)
			animating.GetComponent<Animator>().SetTrigger(trigger);
	}
	
	[CommandCategory ("Animation"), Depricated]
	public static IEnumerator TriggerAnimation(Actor animating, string trigger)
	{
		// Two frames are yielded only when the actor has an Animator; without one the coroutine
		// ends in the same frame.
		if(animating.GetComponent<Animator>() != null)
		{
			animating.GetComponent<Animator>().SetTrigger(trigger);
			yield return null;
			yield return null;
		}
	}

	#endregion
	#region AUDIO

	[CommandCategory ("Audio")]
	public static void PlaySource(AudioSource source, float startTime = 0f, bool loop = true)
	{
		// Loop is set before playing; startTime is applied after Play so playback starts at that
		// point, and 0 or less keeps the clip's start.
		source.loop = loop;
		source.Play();
		if(startTime > 0)
			source.time = startTime;
	}

	/// <summary>
	/// Same as PlaySource but assigns the clip first, so the source switches to the given clip
	/// before it starts.
	/// </summary>
	[CommandCategory ("Audio")]
	public static void PlayClipOnSource(AudioSource source, AudioClip clip, float startTime = 0, bool loop = true)
	{
		source.loop = loop;
		source.clip = clip;
		source.Play();
		if(startTime > 0)
			source.time = startTime;
	}
	
	/// <summary>
	/// Plays a clip once through a temporary GameObject with a fully 2D AudioSource routed to the
	/// given mixer group. The object is destroyed half a second after the clip's length; for a 3
	/// second clip, after 3.5 seconds. That wait uses scaled time, so with a time scale of 0 the
	/// object stays alive.
	/// </summary>
	[CommandCategory ("Audio")]
    public static IEnumerator PlaySoundOnce(AudioClip clip, AudioMixerGroup mixerGroup, float volume = 1f)
    {
        GameObject go = new GameObject("Sound");
        go.AddComponent<AudioSource>();
        go.GetComponent<AudioSource>().spatialBlend = 0;
        go.GetComponent<AudioSource>().volume = volume;
        go.GetComponent<AudioSource>().outputAudioMixerGroup = mixerGroup;
        go.GetComponent<AudioSource>().PlayOneShot(clip);
        
        yield return new WaitForSeconds(clip.length + .5f);
        
        GameObject.Destroy(go);
    }
	
	[CommandCategory ("Audio")]
	public static void StopSource(AudioSource source)
	{
		source.Stop();
	}
	
	/// <summary>
	/// A negative volume means fade to the source's current volume. A stopped source is started at
	/// a near-silent 0.0001 so the fade rises from almost nothing: a stopped source at 0.8 with the
	/// defaults plays and fades up to 0.8 over 1 second, while a source already playing keeps its
	/// level and fades from there.
	/// </summary>
	[CommandCategory ("Audio")]
	public static void FadeSource(AudioSource source, float volume = -1f, float time = 1f)
	{
		if(volume < 0)
			volume = source.volume;

		if(!source.isPlaying)
		{
			source.volume = 0.0001f;
			source.Play();
		}

		source.Fade(volume, time);
	}

	[CommandCategory ("Audio")]
	public static void FadePitch(AudioSource source, float pitch = -1f, float time = 1f)
	{
		// The default pitch of -1 is passed to FadePitch as it stands; this command does not
		// substitute the current pitch the way FadeSource does for volume.
		source.FadePitch(pitch, time);
	}

	[CommandCategory ("Audio")]
	public static void SetSourceVolume(AudioSource source, float volume = 1f)
	{
		source.volume = volume;
	}

	[CommandCategory ("Audio")]
	public static void FadeLevels(AudioMixerSnapshot snapshot, float fadeTime)
	{
		// Unity blends the mixer toward this snapshot over fadeTime seconds.
		snapshot.TransitionTo(fadeTime);
	}

	#endregion
	#region CAMERA

	/// <summary>
	/// Moves the camera to a rig in one of three ways. A hard cut with a position cuts there at
	/// once; a hard cut without a position transitions and then snaps the rig's position
	/// immediately; a soft cut only starts a transition. In the first case the z component carries
	/// the orthographic size, so cutPos at (3, 4, 0) with cutOrtho 0 and an orthSize of 5 cuts to
	/// (3, 4, 5).
	/// </summary>
	[CommandCategory ("Camera")]
	public static void CutToCam(CameraRig cam, bool hardCut, Transform cutPos, float cutOrtho)
	{
		if(hardCut)
		{
			if(cutPos != null)
			{
                Vector3 position = cutPos.position;

                if(cutOrtho > 0f)
                    position.z = cutOrtho;
                else
                    position.z = cam.orthSize;

				cam.CutToAt(position);
			}
			else
			{
				cam.TransitionTo();
				cam.UpdatePositionImmediate();
			}
		}
		else
		{
			cam.TransitionTo();
		}
	}

	[CommandCategory ("Camera"), Depricated]
	public static void CutToCamFromPos(CameraRig cam, Transform startPos, float ortho)
	{
		// The z component of the start position is overwritten with the orthographic size,
		// following the same convention as CutToCam.
		var startVec = startPos.position;
		startVec.z = ortho;
		cam.CutToAt(startVec);
	}

	[CommandCategory ("Camera")]
	public static void LockCamera(bool doLock)
	{
		CameraRig.LockCamera(doLock);
	}

    /// <summary>
    /// Turning on transitions to the rig before locking the camera, and turning off unlocks before
    /// transitioning, so the transition is always requested while the camera is unlocked. A null
    /// rig skips the transition, and the letterbox is switched in both cases.
    /// </summary>
    [CommandCategory ("Camera")]
    public static void LetterboxMode(bool on, CameraRig cam)
    {
        if(on)
        {
            if(cam != null)
            {
                CutToCam(cam, false, null, 0f);
            }
            LockCamera(true);
            EngageLetterbox(true);
        }
        else
        {
            LockCamera(false);

			if(cam != null)
			{
                CutToCam(cam, false, null, 0f);
			}
            EngageLetterbox(false);
        }
    }

    [CommandCategory ("Camera"), Depricated]
	public static void CutTo(CameraMovementChain cam)
	{
		cam.CutTo();
	}

	[CommandCategory ("Camera"), Depricated]
	public static void CutToStartingAt(CameraMovementChain cam, Transform startPos, float ortho)
	{
		var startVec = startPos.position;
		startVec.z = ortho;
		cam.CutToAt(startVec);
	}
	
	[CommandCategory ("Camera"), Depricated]
	public static void TransitionTo(CameraMovementChain cam)
	{
		cam.TransitionTo();
	}

	#endregion
	#region CHARACTER
	
	
	[CommandCategory ("Character"), Depricated]
	public static void SetNPCDestination(NonPlayerCharacter character, Transform locator)
	{
		character.SetDestination(locator.position, false);
	}

	/// <summary>
	/// Returns the runtime actor without checks, so the result is null for a character that is not
	/// spawned, and a missing ID throws.
	/// </summary>
	[ParameterClassType ("characterID", "CharacterSelectionParameter"), CommandCategory ("Character"), HideNextLastPorts, NodeWidth(180), ParamDisplayName("characterID", "Character")]
	public static Actor GetCharacter(string characterID)
	{
		return CharacterDatabase.main.GetEntry(characterID).runtimeActor;
	}

	/// <summary>
	/// Uses the humanoid rig's bone mapping; Unity returns null when the rig has no such bone or is
	/// not humanoid.
	/// </summary>
	[ParameterClassType ("characterID", "CharacterSelectionParameter"), CommandCategory ("Character"), HideNextLastPorts, NodeWidth(200), ParamDisplayName("characterID", "Character")]
	public static Transform GetCharacterBodyPart(string characterID, HumanBodyBones bodyPart = HumanBodyBones.Head)
	{
		return CharacterDatabase.main.GetEntry(characterID).runtimeActor.GetComponent<Animator>().GetBoneTransform(bodyPart);
	}

	[CommandCategory ("Character"), ParameterClassType ("characterID", "CharacterSelectionParameter"), ParamDisplayName("characterID", "Character")]
	public static void SetCharacterMaterial(string characterID, Material material)
	{
		// Changing the material or sorting layer acts on the renderer held by the character's
		// CharacterProps, not on every renderer of the actor.
		SpriteRenderer rend = CharacterDatabase.main.GetEntry(characterID).runtimeActor.GetComponent<CharacterProps>().characterRenderer;
		rend.material = material;
	}

	[CommandCategory ("Character"), ParameterClassType ("characterID", "CharacterSelectionParameter"), ParamDisplayName("characterID", "Character")]
	public static void SetCharacterLayer(string characterID, string layer)
	{
		SpriteRenderer rend = CharacterDatabase.main.GetEntry(characterID).runtimeActor.GetComponent<CharacterProps>().characterRenderer;
		rend.sortingLayerName = layer;
	}


	/// <summary>
	/// Spawns a character that has no runtime actor by instantiating its prefab at the locator, and
	/// otherwise teleports the existing one there. The new instance is not assigned to the entry in
	/// this method. Nothing happens when the ID is unknown or the locator is null, and teleporting
	/// casts the actor to NonPlayerCharacter, which throws for any other actor type.
	/// </summary>
	[CommandCategory ("Character"), ParameterClassType ("characterID", "CharacterSelectionParameter"), ParamDisplayName("characterID", "Character"), NodeWidth(200)]
    public static void SpawnCharacter(string characterID, Transform locator)
    {
		CharacterEntry entry = CharacterDatabase.main.GetEntry(characterID);

		if(entry != null && locator != null)
        {
			if(entry.runtimeActor == null)
			{
				UnityEngine.Object.Instantiate(entry.actorPrefab, locator.position, locator.rotation);
				return;
			}

            TeleportCharacter((NonPlayerCharacter)entry.runtimeActor, locator);
        }

    }

	[CommandCategory ("Character"), ParameterClassType ("characterID", "CharacterSelectionParameter"), ParamDisplayName("characterID", "Character"), NodeWidth(200)]
	public static void DespawnCharacter(string characterID)
	{
		CharacterEntry entry = CharacterDatabase.main.GetEntry(characterID);

		// Unity's Destroy removes the object at the end of the frame, so the actor is still
		// present for the rest of this one.
		if(entry != null && entry.runtimeActor != null)
			UnityEngine.Object.Destroy(entry.runtimeActor.gameObject);
	}

	[CommandCategory ("Character"), Depricated]
	public static IEnumerator SetNPCDestinationAndWait(NonPlayerCharacter character, Transform locator, bool includeDirection = true)
	{
		character.SetDestination(locator.position, false);

		// One frame passes after setting the destination so isMoving reflects the new path before
		// the loop reads it.
		yield return null;

		while(character.isMoving)
			yield return null;

        if (includeDirection)
        {
            yield return null;

            FaceDirection(character, locator);

            yield return new WaitForSeconds(0.25f);
        }
	}

    /// <summary>
    /// Walks a character to a locator. With wait off, the node ends as soon as movement starts and
    /// WaitAndTurn finishes on its own. With wait on, it waits for arrival and turning; with exact
    /// on as well, it then slides the character exactly onto the locator, but only if the
    /// destination is still the one set here.
    /// </summary>
    [CommandCategory ("Character"), NodeWidth(200), ParameterClassType ("characterID", "CharacterSelectionParameter"), ParamDisplayName("characterID", "Character"), ParamDisplayName("includeDirection", "Direction")]
    public static IEnumerator MoveCharacterTo(string characterID, Transform locator, bool includeDirection = true, bool wait = true, bool exact = false)
    {
        CharacterEntry entry = CharacterDatabase.main.GetEntry(characterID);
		
		if(entry == null || entry.runtimeActor == null)
        {
			Debug.LogError("MoveCharacterTo: Could not find character with ID: " + characterID);
			yield break;
        }

		// The null check below catches a failed cast only in the sense of a null actor; an actor
		// of another type throws here instead.
		NonPlayerCharacter character = (NonPlayerCharacter)entry.runtimeActor;

        if (character == null)
        {
			Debug.LogError("Character '" + entry.name + "' is not spawned!");

            yield break;
        }

        character.SetDestination(locator.position, false);
        var dest = character.GetDestination();

        yield return null;

        //We use a separate coroutine to:
        //A. avoid buggy behaviour where the character decides to return to their target
        //B. more accurately judge "distance from destination"
        Coroutine co = YieldHelper.StartCoroutine(WaitAndTurn(character, locator, includeDirection));

        if(wait)
        {
            yield return co;

            if(exact)
            {
                // Comparing with dest skips the exact slide if another command gave the character
                // a new destination while it was walking.
                if(character.GetDestination() == dest)
                    yield return YieldHelper.StartCoroutine(MoveCharacterExactly(characterID, locator, includeDirection));
            }
        }
    }

    /// <summary>
    /// Waits until the character stops moving, then, when direction is wanted, waits one more
    /// frame, turns it to the locator's forward and gives the turn 0.25 seconds.
    /// </summary>
    static IEnumerator WaitAndTurn(NonPlayerCharacter character, Transform locator, bool includeDirection)
    {
        while (character.isMoving)
            yield return null;

        if (includeDirection)
        {
            yield return null;

            FaceDirection(character, locator);

            yield return new WaitForSeconds(0.25f);
        }
    }

	/// <summary>
	/// Moves a character instantly. Both the destination and the agent's placement are set to the
	/// locator, so the destination does not point back at the old spot. Null arguments log an error
	/// and change nothing.
	/// </summary>
	[CommandCategory ("Character")]
	public static void TeleportCharacter(NonPlayerCharacter character, Transform locator, bool includeDirection = true)
	{
        if (character == null)
        {
            Debug.LogError("Character is null in teleport character!");
            return;
        }

        if(locator == null)
        {
            Debug.LogError("Locator is null in teleport character!");
            return;
        }

        character.SetDestination(locator.position, false);
		character.agentRef.Place(locator.position, NavMeshSurfaceType.Any, false);

        if (includeDirection)
            FaceDirection(character, locator);
	}

	/// <summary>
	/// Slides a character in a straight line onto the locator over about a quarter second of scaled
	/// time, bypassing pathfinding. t gains deltaTime times 4 each frame, so at 60 frames per
	/// second it gains about 0.067 and reaches 1 in about 15 frames. Each frame both the
	/// destination and the agent are placed at the new point, and the direction parameters are
	/// zeroed first so no walk direction is left in the Animator.
	/// </summary>
	[CommandCategory ("Character"), ParameterClassType ("characterID", "CharacterSelectionParameter"), ParamDisplayName("characterID", "Character"), Depricated]
	public static IEnumerator MoveCharacterExactly(string characterID, Transform locator, bool includeDirection = true)
	{
		CharacterEntry entry = CharacterDatabase.main.GetEntry(characterID);

		if(entry == null || entry.runtimeActor == null)
		{
			Debug.LogError("MoveCharacterExactly: Could not find character with ID: " + characterID);
			yield break;
		}

		NonPlayerCharacter character = (NonPlayerCharacter)entry.runtimeActor;

        if(character.GetComponent<Animator>() != null)
        {
            character.GetComponent<Animator>().SetFloat("xDirection", 0);
            character.GetComponent<Animator>().SetFloat("yDirection", 0);
            character.GetComponent<Animator>().SetFloat("zDirection", 0);
        }

        Vector3 start = character.agentRef.currentPos;
		float t = 0f;

        if(includeDirection)
        {
            FaceDirection(character, locator);
        }

		while(t < 1f)
		{
			// MoveTowards caps t at exactly 1, so the last frame lands precisely on the locator.
			t = Mathf.MoveTowards(t, 1f, Time.deltaTime * 4f);
			Vector3 newPos = Vector3.Lerp(start, locator.position, t);
			character.SetDestination(newPos, false);
			character.agentRef.Place(newPos, NavMeshSurfaceType.Any, false);
			
			yield return null;
		}

        if (includeDirection)
        {
            FaceDirection(character, locator);
            yield return new WaitForSeconds(0.1f);
        }
	}

    /// <summary>
    /// Makes a character follow an object, keeping within one unit either side of targetDist: the
    /// default of 3 gives a band from 2 to 4, the same band SetNPCFollow and SetNPCWalkAhead use. A
    /// missing entry or an unspawned character logs an error and does nothing.
    /// </summary>
    [CommandCategory("Character"), ParameterClassType ("characterID", "CharacterSelectionParameter"), ParamDisplayName("characterID", "Character")]
	public static void NPCFollow(string characterID, Component followObj, bool useWaypoints = true, float targetDist = 3f)
    {
        CharacterEntry entry = CharacterDatabase.main.GetEntry(characterID);

		if(entry == null)
        {
			Debug.LogError("NPCFollow: Could not find character with ID: " + characterID);
			return;
        }

		NonPlayerCharacter character = (NonPlayerCharacter)entry.runtimeActor;

		if(character == null)
        {
			Debug.LogError("NPCFollow: Could not find runtime actor: " + entry.name);
			return;
        }

		character.SetFollow(followObj.transform, targetDist - 1f, targetDist + 1f);

		character.SetUseWaypoints(useWaypoints);
	}

	[CommandCategory("Character"), Depricated]
	public static void SetNPCFollow(NonPlayerCharacter character, Component followObj, bool useWaypoints = true)
    {
		character.SetFollow(followObj.transform, 2f, 4f);

        character.SetUseWaypoints(useWaypoints);
    }

    [CommandCategory("Character"), ParameterClassType ("characterID", "CharacterSelectionParameter"), ParamDisplayName("characterID", "Character")]
	public static void ParentCharacterTo(string characterID, Transform obj)
	{
		CharacterEntry entry = CharacterDatabase.main.GetEntry(characterID);
		
		if(entry == null)
        {
			Debug.LogError("ParentCharacterTo: Could not find character with ID: " + characterID);
			return;
        }

		// The actor and its agent are switched off before parenting and stay off until
		// UnparentCharacter turns them back on. Setting transform.parent keeps the world position.
		Actor character = entry.runtimeActor;
		character.enabled = false;
		character.agentRef.enabled = false;
		character.transform.parent = obj;
	}

	[CommandCategory("Character"), ParameterClassType ("characterID", "CharacterSelectionParameter"), ParamDisplayName("characterID", "Character")]
	public static void UnparentCharacter(string characterID)
	{
		// Reverses ParentCharacterTo and places the agent at wherever the character now stands in
		// the world, so navigation resumes from there.
		Actor character = CharacterDatabase.main.GetEntry(characterID).runtimeActor;
		character.enabled = true;
		character.agentRef.enabled = true;
		character.transform.parent = null;
		character.agentRef.Place(character.transform.position, NavMeshSurfaceType.Any, false);
	}

	[CommandCategory("Character"), ParameterClassType ("characterID", "CharacterSelectionParameter"), ParamDisplayName("characterID", "Character")]
	public static void SetNPCWalkAhead(string characterID, Component followObj, Transform destination, float aheadDist = 8f, bool waypoints = true)
	{
		CharacterEntry entry = CharacterDatabase.main.GetEntry(characterID);
		
		if(entry == null)
        {
			Debug.LogError("SetNPCWalkAhead: Could not find character with ID: " + characterID);
			return;
        }

		// The actor is cast to NonPlayerCharacter without a check, and the follow band is fixed at
		// 2 to 4 units with aheadDist passed on as given.
		Actor character = entry.runtimeActor;
		NonPlayerCharacter npc = (NonPlayerCharacter)character;

		npc.SetWalkAhead(followObj.transform, destination.position, 2f, 4f, aheadDist);
        npc.SetUseWaypoints(waypoints);
	}

	[CommandCategory("Character"), NodeWidth(180)]
	public static void StopNPCFollow(NonPlayerCharacter character)
	{
		character.StopFollow();
	}

	/// <summary>
	/// AlignWith turns the character to face the same way as the locator's forward, while
	/// FaceTowards turns it toward the locator's position. For a character at (0, 0, 0) and a
	/// locator at (2, 0, 0) facing (0, 0, 1), FaceTowards gives (2, 0, 0) and AlignWith gives (0,
	/// 0, 1).
	/// </summary>
	[CommandCategory("Character"), ParameterClassType ("characterID", "CharacterSelectionParameter"), ParamDisplayName("characterID", "Character"), NodeWidth(200)]
	public static void SetCharacterDirection(string characterID, Transform locator, CharacterAlignment alignment = CharacterAlignment.FaceTowards)
	{
		CharacterEntry entry = CharacterDatabase.main.GetEntry(characterID);
		
		if(entry == null)
        {
			Debug.LogError("SetCharacterDirection: Could not find character with ID: " + characterID);
			return;
        }

		Actor character = entry.runtimeActor;
		
		switch(alignment)
		{
			case CharacterAlignment.AlignWith:
				character.FaceDirection(locator.forward);
				break;

			case CharacterAlignment.FaceTowards:
				character.FaceDirection(locator.position - character.transform.position);
				break;
		}
	}

	public enum CharacterAlignment
	{
		FaceTowards,
		AlignWith
	}

	[CommandCategory ("Character"), ParameterClassType ("characterID", "CharacterSelectionParameter"), ParamDisplayName("characterID", "Character"), ParameterClassType ("prop", "CharacterPropParameter"), NodeWidth(200)]
	public static void EnableProp(string characterID, string prop, bool on = true)
	{
		CharacterEntry entry = CharacterDatabase.main.GetEntry(characterID);
		
		if(entry == null)
        {
			Debug.LogError("EnableProp: Could not find character with ID: " + characterID);
			return;
        }

		Actor character = entry.runtimeActor;
		// Expects a CharacterProps component on the actor; on true the named prop is enabled, on
		// false disabled.
		CharacterProps props = character.GetComponent<CharacterProps>();

		if(on)
			props.EnableProp(prop);
		else
			props.DisableProp(prop);
	}

	[CommandCategory ("Character"), ParameterClassType ("characterID", "CharacterSelectionParameter"), ParamDisplayName("characterID", "Character"), ParameterClassType ("prop", "CharacterPropParameter"), NodeWidth(200)]
	public static void CloneProp(string characterID, string prop)
	{
		Actor character = CharacterDatabase.main.GetEntry(characterID).runtimeActor;
		CharacterProps props = character.GetComponent<CharacterProps>();
		
		props.CloneProp(prop);
    }

	[CommandCategory("Character"), ParameterClassType ("characterID", "CharacterSelectionParameter"), ParamDisplayName("characterID", "Character"), ParameterClassType ("prop", "CharacterPropParameter"), NodeWidth(200)]
	public static GameObject GetProp(string characterID, string prop)
	{
		Actor character = CharacterDatabase.main.GetEntry(characterID).runtimeActor;
		CharacterProps props = character.GetComponent<CharacterProps>();

		return props.GetProp(prop);
	}
	
	[CommandCategory ("Character"), ParameterClassType ("characterID", "CharacterSelectionParameter"), ParamDisplayName("characterID", "Character"), ParameterClassType ("prop", "CharacterPropParameter"), NodeWidth(200)]
	public static Triggerable GetPropTriggerable(string characterID, string prop)
	{
		Actor character = CharacterDatabase.main.GetEntry(characterID).runtimeActor;
		CharacterProps props = character.GetComponent<CharacterProps>();

		// Reads the Triggerable from the prop's GameObject, giving null when the prop has none.
		return props.GetProp(prop).GetComponent<Triggerable>();
	}
	
	/// <summary>
	/// Used by the movement helpers above to turn a character to a locator's forward after
	/// arriving; FaceTowards instead points it at the locator's position.
	/// </summary>
	[CommandCategory("Character"), Depricated, NodeWidth(200)]
	public static void FaceDirection(Actor character, Transform directionLocator)
	{
		character.FaceDirection(directionLocator.forward);
	}
	
	[CommandCategory("Character"), Depricated, NodeWidth(200)]
	public static void FaceTowards(Actor character, Transform location)
	{
		character.FaceDirection(location.position - character.transform.position);
	}

	[CommandCategory("Character"), ParameterClassType ("characterID", "CharacterSelectionParameter"), ParamDisplayName("characterID", "Character"), NodeWidth(200)]
	public static void LookAt(string characterID, Transform locator)
	{
		CharacterEntry entry = CharacterDatabase.main.GetEntry(characterID);
		
		if(entry == null)
        {
			Debug.LogError("LookAt: Could not find character with ID: " + characterID);
			return;
        }

		Actor character = entry.runtimeActor;
		character.LookAt(locator);
	}

	[CommandCategory("Character"), ParameterClassType ("characterID", "CharacterSelectionParameter"), ParamDisplayName("characterID", "Character"), NodeWidth(200)]
	public static void LookAway(string characterID)
	{
		CharacterEntry entry = CharacterDatabase.main.GetEntry(characterID);
		
		if(entry == null)
        {
			Debug.LogError("LookAway: Could not find character with ID: " + characterID);
			return;
        }

		Actor character = entry.runtimeActor;
		character.LookAway();
	}

    [CommandCategory("Character"), ParamDisplayName("characterID", "Character"), ParamDisplayName("characterLookID", "Target Char"), NodeWidth(200), ParameterClassType("characterID", "CharacterSelectionParameter"), ParameterClassType("characterLookID", "CharacterSelectionParameter")]
	public static void LookAtCharacter(string characterID, string characterLookID, HumanBodyBones bodyPart = HumanBodyBones.Head)
	{
		CharacterEntry entry = CharacterDatabase.main.GetEntry(characterID);
		
		if(entry == null)
        {
			Debug.LogError("LookAtCharacter: Could not find character with ID: " + characterID);
			return;
        }

		Actor character = entry.runtimeActor;
        // Looks at the target character's chosen bone, the head by default; only the looking
        // character's entry is checked, so an unknown target ID throws inside
        // GetCharacterBodyPart.
        character.LookAt(GetCharacterBodyPart(characterLookID, bodyPart));
	}

	[CommandCategory("Character"), ParamDisplayName("characterID", "Character"), NodeWidth(200), ParameterClassType ("characterID", "CharacterSelectionParameter"), ParamDisplayName("locked", "Auto Off")]
	public static void LockAutoLook(string characterID, bool locked)
	{
		CharacterEntry entry = CharacterDatabase.main.GetEntry(characterID);
		
		if(entry == null)
        {
			Debug.LogError("LockAutoLook: Could not find character with ID: " + characterID);
			return;
        }

		Actor character = entry.runtimeActor;

		// locked true switches off looking at the current speaker, shown in the editor as "Auto
		// Off"; LookAway runs either way, so the character drops whatever it was looking at.
		character.lookAtCurrentSpeaker = !locked;
		character.LookAway();
	}

	[CommandCategory("Character"), ParamDisplayName("characterID", "Character"), NodeWidth(200), ParameterClassType ("characterID", "CharacterSelectionParameter")]
	public static void AllowLookUp(string characterID, bool allow = true)
	{
		Actor character = CharacterDatabase.main.GetEntry(characterID).runtimeActor;
		character.allowLookAnyDir = allow;
    }

	[CommandCategory("Character"), ParamDisplayName("characterID", "Character"), NodeWidth(180), ParameterClassType ("characterID", "CharacterSelectionParameter")]
	public static void SetCharMaxSpeed(string characterID, float speed)
	{
		Actor character = CharacterDatabase.main.GetEntry(characterID).runtimeActor;
		character.SetMaxSpeed(speed);
	}

	[CommandCategory("Character"), NodeWidth(180), ParamDisplayName("characterID", "Character"), ParameterClassType ("characterID", "CharacterSelectionParameter")]
	public static IEnumerator WaitForDestination(string characterID)
	{
		Actor character = CharacterDatabase.main.GetEntry(characterID).runtimeActor;
		// Polls every frame until the character stops moving, so a character already standing
		// still ends the node at once.
		while(((NonPlayerCharacter)character).isMoving)
		    yield return null;
	}

	#endregion
	#region DEBUG STUFF
	/// <summary>
	/// These converters let a number or flag feed a string input such as DebugLog's; float.ToString
	/// uses the current culture, so 1.5 may print as "1,5".
	/// </summary>
	[CommandCategory ("Debug")]
	public static string IntToString(int val)
	{
		return val.ToString();
	}

	[CommandCategory ("Debug")]
	public static string FloatToString(float val)
	{
		return val.ToString();
	}

	[CommandCategory ("Debug")]
	public static string BoolToString(bool val)
	{
		return val.ToString();
	}

	[CommandCategory ("Debug")]
	public static void DebugLog(string Message)
	{
		Debug.Log(Message);
	}

	[CommandCategory ("Debug")]
	public static void DebugWarning(string Message)
	{
		Debug.LogWarning(Message);	
	}
	
	[CommandCategory ("Debug")]
	public static void DebugError(string Message)
	{
		Debug.LogError(Message);	
	}

	#endregion
	#region DIALOGUE

	[CommandCategory ("Dialogue"), ParameterClassType ("packageName", "PackageSelectionParameter"), NodeWidth(300)]
	public static IEnumerator LoadDlgPack(string packageName, bool async = true)
	{
		// The node waits for whatever Dialog.LoadPackage returns, so the load has finished before
		// the next node runs.
		yield return Dialog.LoadPackage(packageName, async);
	}

	[CommandCategory ("Dialogue"), ParameterClassType ("packageName", "PackageSelectionParameter"), NodeWidth(300)]
	public static IEnumerator UnloadDlgPack(string packageName, bool async = true)
	{
		yield return Dialog.UnloadPackage(packageName, async);
	}

	[CommandCategory ("Dialogue"), Depricated]
	public static IEnumerator PlayLine(Speaker speaker, string packageName, string lineID, float duration)
	{
		DialogLine line = Dialog.GetLine(packageName, lineID);

		speaker.PlayDialog(line, duration);

		while(speaker.isPlaying)
			yield return null;

		yield return new WaitForSeconds(0.25f);
	}

    /// <summary>
    /// Plays a list of dialogue lines in order, resuming from the index saved as "lineAt". Before
    /// each line the index is stored and the port numbered with it fires, so every line has its own
    /// output. A missing line logs an error and is skipped; a line not yet loaded is loaded in
    /// English on the spot. After each played line the node stops if the thread was cancelled.
    /// </summary>
    [CommandCategory ("Dialogue"), ParameterClassType ("package", "PackageSelectionParameter"), ParameterClassType ("lineKeys", "DialogLinesListParameter"), NodeWidth(300), VariableChoiceNode ("lineKeys", 74f, 78f), HideParamPort ("package"), HideParamPort ("lineKeys"), NodePainterType ("PlayLinesCommandPainter")]
    public static IEnumerator PlayLines(string package, List<string> lineKeys, ScriptThreadMetaData data)
    {
        int lineAt = data.GetMetaData<int>("lineAt");
        for (int i = lineAt; i < lineKeys.Count; i++)
        {
			data.SetMetaData<int>("lineAt", i);
			data.TriggerParallelThread(i);

            // One frame passes between firing the line's port and starting the line, and a
            // recently spawned thought bubble adds half a second more.
            yield return null;

            if(ThoughtBubble.wasSpawnedRecently)
                yield return new WaitForSeconds(0.5f);

            string key = lineKeys[i];
            DialogLine line = Dialog.GetLine(package, key);
            
            if(line == null)
            {
                Debug.LogError("Dialog Line '" + key + "' of package '" + package + "' could not be found. From script " + data.threadRef.scriptRef.gameObject.name);
            }
            else
            {
				if(line.isLoaded == false)
				{
					Debug.LogError("WARNING: Dialog Line '" + key + "' of package '" + package + "' was loaded on the spot! consider pre-loading.");
					line.Load(SystemLanguage.English, false, true);
				}

                Speaker speaker = SpeakerFinder.main.FindSpeaker(line.character);
                // StopDialog is subscribed only while this line plays, so a hard cancel stops this
                // speaker, and it is removed afterwards so later cancels no longer reach it.
                data.onHardCancelled += speaker.StopDialog;
				speaker.PlayDialog(line, 0f);
				
				while(speaker.isPlaying)
					yield return null;

				data.onHardCancelled -= speaker.StopDialog;
				// The two 0.1 second waits leave a 0.2 second gap between consecutive lines.
				yield return new WaitForSeconds(0.1f);
				yield return new WaitForSeconds(0.1f);

				if(data.isCancelled)
					break;
            }
        }
    }

	/// <summary>
	/// Shows the player's three-way choice and waits until a side is chosen or the thread is
	/// cancelled. An optional idle script runs meanwhile. "choicePath" is set to "Left", "Right",
	/// "Top" or "Else", and "Any" fires after any outcome unless the thread was cancelled. A
	/// default timeLimit of -1 is passed to the player unchanged.
	/// </summary>
	[CommandCategory ("Dialogue"), HideDefaultNextNode, MultipleChoiceNode ("Left", "Right", "Top", "Else", "Any"), ParamDisplayName("interruptIdle", "Idle Intr")]
	public static IEnumerator InitiateChoice(string left, string right, string top, float timeLimit = -1f, Script idleScript = null, bool interruptIdle = false, ScriptThreadMetaData data = null)
	{
		PlayerCharacter character = PlayerCharacter.main;
		TalkSelection selection = character.InitiateChoice(left, right, top, timeLimit);
		// Linking Cancel to hard cancellation lets a cancelled thread close the selection; the
		// link is removed after the selection ends.
		data.onHardCancelled += selection.Cancel;

		if(idleScript != null)
			idleScript.Run();

		while(selection.selected == SelectedChoice.None && data.isCancelled == false)
			yield return null;

		if(selection.selected == SelectedChoice.Left)
			data.SetMetaData<string>("choicePath", "Left");

		if(selection.selected == SelectedChoice.Right)
			data.SetMetaData<string>("choicePath", "Right");

		if(selection.selected == SelectedChoice.Top)
			data.SetMetaData<string>("choicePath", "Top");

        if (selection.selected == SelectedChoice.Else)
            data.SetMetaData<string>("choicePath", "Else");

		if(idleScript != null)
		{
			// When interruptIdle is off, or the result is Else, the idle script is stopped with
			// Stop(true) and the node waits for it to finish; otherwise it gets 0.25 seconds more
			// before Stop(false), run on the idle script's own coroutine so this node does not
			// wait.
			if(interruptIdle == false || selection.selected == SelectedChoice.Else)
			{
				idleScript.Stop(true);
				while(idleScript.isBusy && data.isCancelled == false)
					yield return null;
			}
			else
			{
				idleScript.StartCoroutine(StopScriptInTime(idleScript, 0.25f));
			}
		}
        
		selection.End();
        data.onHardCancelled -= selection.Cancel;

		if(data.isCancelled == false)
		    data.TriggerParallelThread("Any");
	}

	static IEnumerator StopScriptInTime(Script script, float time)
	{
		yield return new WaitForSeconds(time);
        script.Stop(false);
	}

	[CommandCategory ("Dialogue")]
	public static void CancelChoice()
	{
		PlayerCharacter.main.CancelChoice();
	}

	/// <summary>
	/// Plays raw text instead of a translated line; a typed "\n" is turned into a real newline, so
	/// "Hi\nthere" shows on two lines.
	/// </summary>
	[CommandCategory ("Dialogue"), Depricated]
	public static IEnumerator UntranslatedDialog(Speaker speaker, string text, float duration = 2f)
	{
		text = text.Replace("\\n", "\n");
		speaker.PlayDialog(text, duration);
		
		while(speaker.isPlaying)
			yield return null;

		yield break;
	}

	#endregion
	#region GENERAL

	/// <summary>
	/// WaitForSeconds counts scaled time, so SetTimeScale changes how long this and the other timed
	/// waits take, and a time scale of 0 holds them.
	/// </summary>
	[CommandCategory ("General"), AlwaysActive, NodeWidth(100)]
	public static IEnumerator Wait(float time = 1f)
	{
		yield return new WaitForSeconds(time);
	}

	[CommandCategory("Scripts")]
	public static void InterruptScript(Script script, bool soft = true)
	{
		// soft is passed through to Pause; ResumeScript continues a paused script.
		script.Pause(soft);
	}

	[CommandCategory("Scripts")]
	public static void ResumeScript(Script script)
	{
		script.Resume();
	}

	[CommandCategory("Scripts")]
	public static void StopScript(Script script, bool soft = true)
	{
		script.Stop(soft);
	}

	[CommandCategory("Scripts")]
	public static void RunScript(Script script, ScriptThreadMetaData meta)
	{
		Debug.Log(meta.threadRef.scriptRef.name + " calls " + script.name);
		script.Run();
	}

	/// <summary>
	/// Starts the script and polls isBusy every frame; a script that is already idle again after
	/// Run returns ends this node in the same frame.
	/// </summary>
	[CommandCategory("Scripts")]
	public static IEnumerator RunScriptAndWait(Script script)
	{
        script.Run();
        while(script.isBusy)
            yield return null;
	}

    [CommandCategory ("Scripts")]
    public static bool IsScriptRunning(Script script)
    {
        return script.isBusy;
    }

	[CommandCategory("Scripts")]
	public static IEnumerator WaitForScript(Script script)
	{
		while(script.isBusy)
			yield return null;
	}

	/// <summary>
	/// Requests a soft pause and holds the node until the script reports it is no longer busy.
	/// </summary>
	[CommandCategory("Scripts")]
	public static IEnumerator InterruptAndWait(Script script)
	{
		script.Pause(true);
		while(script.isBusy)
			yield return null;
	}

	[CommandCategory("Scripts")]
	public static void RunScriptFromEntry(Script script, string entryPoint)
    {
        // RunFromEntryPoint returns false when the named entry node does not exist, and that case
        // is only logged.
        if(!script.RunFromEntryPoint(entryPoint))
        {
            Debug.LogError("Entry node '" + entryPoint + "' was not found!");
        }
    }

	[CommandCategory("Scripts")]
	public static void StopScriptsOnChannel(ScriptChannel channel, bool soft = true, ScriptThreadMetaData meta = null)
	{
		// The calling script is passed along with the soft flag, so StopChannel knows which script
		// issued the stop.
		channel.StopChannel(soft, meta.threadRef.scriptRef);
	}

	[CommandCategory("Scripts")]
	public static void SetBookmark(string entryPoint, ScriptThreadMetaData meta)
	{
		// A bookmark records the calling script and an entry point on that script's channel; a
		// script without a channel only logs an error.
		if(meta.threadRef.scriptRef.channel != null)
		{
			meta.threadRef.scriptRef.channel.Bookmark(meta.threadRef.scriptRef, entryPoint);
		}
		else
		{
			Debug.LogError("Tried setting bookmark to '" + entryPoint + "' but the script is not assigned to a channel!");
		}
		
	}

	[CommandCategory("Scripts")]
	public static void RunBookmark(ScriptChannel channel)
	{
		channel.RunBookmark();
    }

	[CommandCategory("Scripts")]
	public static void ClearBookmark(ScriptChannel channel)
	{
		channel.ClearBookmark();
	}

	[CommandCategory("Scripts")]
	public static void ClearSavedBookmark()
	{
		// Clears the saved state of every channel through the channel manager, not only bookmarks
		// of one channel.
		ScriptChannel.ScriptChannelManager.main.ClearAllStates();
	}

	[CommandCategory("Scripts")]
	public static bool HasBookmark(ScriptChannel channel)
	{
		return channel.HasBookmark();
	}

	[CommandCategory ("Math")]
	public static float DistanceBetween(Transform a, Transform b)
    {
        // Straight-line world-space distance between the two transforms' positions.
        return (a.position - b.position).magnitude;
    }

	[CommandCategory ("General"), NodeWidth(150), AlwaysActive, DisableCopies, HideNextLastPorts]
	public static PlayerCharacter GetPlayerActor()
	{
		return PlayerCharacter.main;
	}
	
	/// <summary>
	/// Loads a scene at a spawn point, without showing the menu and starting the scene once loaded.
	/// loadSequence optionally names a LevelLoadSequence subclass, resolved with Type.GetType,
	/// which needs an assembly-qualified name for types outside the calling assembly and mscorlib.
	/// An empty, unknown or unrelated name keeps the default FadingLoadSequence, and the chosen
	/// type needs a public parameterless constructor for Activator.CreateInstance.
	/// </summary>
	[CommandCategory ("General"), ParameterClassType ("scene", "SceneSelectionParameter"), ParameterClassType ("spawnPoint", "SpawnPointSelectionParameter"), ParameterClassType ("spawnPoint", "SpawnPointSelectionParameter")]
	public static IEnumerator LoadScene(string scene, string spawnPoint, string loadSequence)
	{
		LevelLoader.main.showMenuOnLoad = false;
        LevelLoader.main.beginSceneOnLoad = true;
		LevelLoadSequence seq = new FadingLoadSequence();

		if(!string.IsNullOrEmpty(loadSequence))
		{
			Type loadSequenceType = Type.GetType(loadSequence);
			if(loadSequenceType != null && typeof(LevelLoadSequence).IsAssignableFrom(loadSequenceType))
			{
				var sequence = Activator.CreateInstance(loadSequenceType);
				if(sequence != null && sequence is LevelLoadSequence)
					seq = sequence as LevelLoadSequence;
			}
		}
		yield return LevelLoader.main.LoadLevel(scene, spawnPoint, seq);
	}

	[CommandCategory ("General")]
	public static void SaveGame()
	{
		SaveUtility.SaveGame();
	}

    [CommandCategory ("General")]
	public static void EnableAutoSave(bool on)
    {
        LevelLoader.main.autosaveEnabled = on;
    }

	[CommandCategory ("General")]
	public static void UnloadGame()
	{
		SaveUtility.UnloadGame();
	}

    [CommandCategory ("General")]
	public static void StartOver()
	{
		// Profiles are deleted before the game is unloaded, so nothing saved remains to reload
		// afterwards.
		SaveUtility.DeleteAllProfiles();
		SaveUtility.UnloadGame();
	}

	[CommandCategory ("General")]
	public static IEnumerator FadeToBlack(float time = 1f)
	{
		yield return ColorCard.FadeToBlack(time);
	}

	[CommandCategory ("General")]
	public static IEnumerator FadeToPicture(float time = 1f)
	{
		yield return ColorCard.FadeToPicture(time);
	}

	[CommandCategory ("General"), NodeWidth(180)]
	public static void EnablePlayerControl(bool enable)
	{
        // The player part is skipped when no PlayerCharacter exists, but global interactable use
        // is switched either way.
        if(PlayerCharacter.main != null)
    		PlayerCharacter.main.SetEnabled(enable);
    		
        Interactable.EnableGlobalUse(enable);
	}

    [CommandCategory ("General")]
	public static void SetTimeScale(float timeScale)
    {
        // Sets Unity's global time scale, which slows or stops every scaled wait and fade in these
        // commands; FadeVibration counts unscaled time and is not affected.
        Time.timeScale = timeScale;
    }

	/// <summary>
	/// Drives the active controller's two motors. All inputs are clamped to 0 to 1, and each motor
	/// gets amount times the larger of its main and trigger weights. With amount 0.5, leftWeight 1,
	/// rightWeight 0.4 and rtWeight 0, the left motor gets 0.5 and the right 0.2. Nothing happens
	/// without an active InControl device.
	/// </summary>
	[CommandCategory ("General")]
	public static void ControllerVibrate(float amount, float leftWeight = 1f, float rightWeight = 1f, float ltWeight = 0f, float rtWeight = 0f)
	{
		amount = Mathf.Clamp01(amount);
		leftWeight = Mathf.Clamp01(leftWeight);
		rightWeight = Mathf.Clamp01(rightWeight);
		ltWeight = Mathf.Clamp01(ltWeight);
		rtWeight = Mathf.Clamp01(rtWeight);

        if(InControl.InputManager.ActiveDevice != null)
        {
		    InControl.InputManager.ActiveDevice.Vibrate(
				amount * Mathf.Max(leftWeight, ltWeight),
				amount * Mathf.Max(rightWeight, rtWeight));
        }
    }

	[CommandCategory("General")]
	public static void StopVibration()
	{
		// With amount 0 both motor values come out as 0 whatever the weights.
		ControllerVibrate(0f, 1f, 1f, 0f, 0f);
	}

	/// <summary>
	/// Starts the pulse on YieldHelper and returns at once, so the node does not wait for it.
	/// </summary>
	[CommandCategory ("General")]
	public static void ControllerPulse(float duration, float amount, float endAmount = 0f, float leftWeight = 1f, float rightWeight = 1f, float ltWeight = 0f, float rtWeight = 0f)
	{
		YieldHelper.StartCoroutine(FadeVibration(amount, endAmount, leftWeight, rightWeight, ltWeight, rtWeight, duration));
	}
	
	/// <summary>
	/// Lerps the amount from from to to over seconds of unscaled time: with 1 to 0 over 1 second,
	/// the amount is about 0.5 halfway. Lerp clamps, so the last frame's overshoot still yields to.
	/// StopVibration then runs even when to is above 0, and a duration of 0 or less skips the loop
	/// and stops at once.
	/// </summary>
	static IEnumerator FadeVibration(float from, float to, float left, float right, float lt, float rt, float seconds)
	{
		float t = 0f;
		while(t < seconds)
		{
			t += Time.unscaledDeltaTime;
			float amt = Mathf.Lerp(from, to, t/seconds);

            ControllerVibrate(amt, left, right, lt, rt);
			
			yield return null;
		}

        StopVibration();
	}

	[CommandCategory ("General")]
	public static void ConnectTrigger(Trigger trigger, Triggerable triggerable)
	{
		// Replaces any Triggerable the trigger already had.
		trigger.triggerable = triggerable;
	}

	[CommandCategory ("General")]
	public static void EngageLetterbox(bool enable = true)
	{
		Letterbox.main.Enable(enable);
	}

	[CommandCategory("General")]
	public static void SetObjectPosition(Transform obj, Transform locator, bool rotation)
	{
		// obj is itself a Transform, so obj.transform is the same object; rotation is copied only
		// when asked.
		obj.transform.position = locator.position;
		if(rotation)
			obj.transform.rotation = locator.rotation;
	}
	#endregion
	#region SOCIAL

	/// <summary>
	/// Authenticates the local user on each call and, on success, reports progress 100 for the key,
	/// which the Social API treats as complete. Both steps finish in callbacks after this method
	/// returns; a failed authentication reports and logs nothing.
	/// </summary>
	[CommandCategory("Social")]
	public static void SetAchievement(string key)
	{
		Social.Active.Authenticate(Social.localUser, (bool auth) =>
		{
			if(auth)
			{
				Social.Active.ReportProgress(key, 100, (bool success) =>
				{
					Debug.Log("Achievment '" + key + "' success? " + success);
				});
			}
		});
	}

	#endregion

	#region TUTORIAL
	
	[CommandCategory("Tutorial")]
	public static void ActivateTutorial(string tutorial, float height = 0.25f)
	{
		// Expects an OverheadTutorial component on the player character; height is passed to it as
		// given.
		PlayerCharacter.main.GetComponent<OverheadTutorial>().TriggerTutorial(tutorial, height);
	}
	
	[CommandCategory("Tutorial")]
	public static void EndTutorial()
	{
		PlayerCharacter.main.GetComponent<OverheadTutorial>().EndTutorial();
	}
	
	#endregion
	
	#region NAVIGATION
	
	[CommandCategory("Navigation")]
	public static void SetNavType(NavMeshTypeSwitch navSwitch, NavMeshSurfaceType surfaceType = NavMeshSurfaceType.Any)
    {
        navSwitch.SetConstructNavType(surfaceType);
    }

	[CommandCategory("Navigation")]
	public static void SetNavJumpType(NavMeshTypeSwitch navSwitch, int up, int down)
	{
		// up and down are stored as the construct's animation indices for moving into and out of
		// it.
		navSwitch.construct.transitionAnimationIndexIn = up;
		navSwitch.construct.transitionAnimationIndexOut = down;
	}
	
	#endregion
	
	#region LITERALS

	/// <summary>
	/// Identity nodes: they hand a value typed into the node to other nodes' inputs unchanged.
	/// </summary>
	[HideParamPort("value"), NodeWidth(160), AlwaysActive, HideNextLastPorts]
	[CommandCategory("Literal Values")]
	public static int Integer(int value)
	{
		return value;
	}

	[HideParamPort("value"), NodeWidth(160), AlwaysActive, HideNextLastPorts]
	[CommandCategory("Literal Values")]
	public static float Float(float value)
	{
		return value;
	}

	[HideParamPort("value"), NodeWidth(160), AlwaysActive, HideNextLastPorts]
	[CommandCategory("Literal Values")]
	public static string String(string value)
	{
		return value;
	}

	[HideParamPort("value"), NodeWidth(160), AlwaysActive, HideNextLastPorts]
	[CommandCategory("Literal Values")]
	public static bool Flag(bool value)
	{
		return value;
	}

	#endregion

	#region OBJECTS
	[CommandCategory ("Objects")]
	public static void EnableCollider(Collider collider, bool on)
	{
		collider.enabled = on;
	}

	[CommandCategory ("Objects")]
	public static void FadeObject(SpriteRenderer sprite, float alpha)
	{
		// The fade time is fixed at 0.5 seconds.
		sprite.Fade(alpha, 0.5f);
	}

	[CommandCategory ("Objects")]
	public static void FadeUIObject(UnityEngine.UI.Graphic graphic, float alpha, float duration = 0.5f)
	{
		// CrossFadeAlpha tweens the canvas renderer's alpha, not the Graphic's colour, and with
		// ignoreTimeScale false it follows the time scale.
		graphic.CrossFadeAlpha(alpha, duration, false);
	}

	[CommandCategory ("Objects")]
	public static void ActivateObject(GameObject obj, bool active = true)
	{
		obj.SetActive(active);
	}

	[CommandCategory("Objects"), HideNextLastPorts]
	public static bool IsObjectActive(GameObject obj)
	{
		return obj.activeSelf;
	}

	[CommandCategory ("Objects")]
	public static void EnableInteractable(Interactable trigger, bool enable = true)
	{
		trigger.EnableUse(enable);
	}

	[CommandCategory ("Objects")]
	public static void EnableAllInteractables(bool enable = true)
	{
		Interactable.EnableGlobalUse(enable);
	}

	/// <summary>
	/// Fades the glow intensity from its current value to the target over duration seconds of
	/// scaled time. At 60 frames per second with duration 2, t gains about 0.0083 per frame and
	/// finishes in about 120 frames. Lerp clamps, so the last frame sets exactly the target, and a
	/// duration of 0 makes t infinite and finishes in one frame.
	/// </summary>
	[CommandCategory ("Objects")]
	public static IEnumerator FadeGlowingObject(GlowingObject obj, float intensity, float duration)
	{
		float startInten = obj.intensity;
		float t = 0f;
		while(t < 1f)
		{
			t += Time.deltaTime/duration;
			obj.intensity = Mathf.Lerp(startInten, intensity, t);
			yield return null;
		}
	}

	#endregion

	#region PARTICLES

	[CommandCategory ("Particles")]
	public static void PlayParticle(ParticleSystem particle)
	{
		particle.Play();
	}

	[CommandCategory ("Particles")]
	public static IEnumerator FadeParticle(FadeParticle particle, float targetPercent = 1f, float time = 1f)
	{
		// The node waits for the emission fade, run through YieldHelper, to complete.
		yield return YieldHelper.StartCoroutine(particle.FadeEmission(targetPercent, time));
	}

	[CommandCategory ("Particles")]
	public static void StopParticle(ParticleSystem particle)
	{
		particle.Stop();
	}

	#endregion
	#region GLOBAL VARIABLES

	[CommandCategory ("Variables"), HideNextLastPorts, AlwaysActive, ParameterClassType ("key", "GlobalVariableParameter", typeof(int))]
	public static int GetInteger(string key)
	{
		return GlobalVariableManager.main.GetInt(key);
	}

	[CommandCategory ("Variables"), HideNextLastPorts, AlwaysActive, ParameterClassType ("key", "GlobalVariableParameter", typeof(float))]
	public static float GetFloat(string key)
	{
		return GlobalVariableManager.main.GetFloat(key);
	}

	/// <summary>
	/// Same call as GetFlag; SetBool likewise matches SetFlagNoQueue.
	/// </summary>
	[CommandCategory("Variables"), HideNextLastPorts, AlwaysActive, Depricated, ParameterClassType ("key", "GlobalVariableParameter", typeof(bool))]
	public static bool GetBool(string key)
	{
		return GlobalVariableManager.main.GetFlag(key);
	}

	[CommandCategory ("Variables"), HideNextLastPorts, AlwaysActive, ParameterClassType ("key", "GlobalVariableParameter", typeof(bool))]
	public static bool GetFlag(string key)
	{
		return GlobalVariableManager.main.GetFlag(key);
	}

	[CommandCategory ("Variables"), HideNextLastPorts, AlwaysActive, ParameterClassType ("key", "GlobalVariableParameter", typeof(string))]
	public static string GetString(string key)
	{
		return GlobalVariableManager.main.GetString(key);
	}

	[CommandCategory ("Variables"), ParameterClassType ("key", "GlobalVariableParameter", typeof(int))]
	public static void SetInteger(string key, int value)
	{
		GlobalVariableManager.main.SetInt(key, value);
	}

	[CommandCategory ("Variables"), ParameterClassType ("key", "GlobalVariableParameter", typeof(float))]
	public static void SetFloat(string key, float value)
	{
		GlobalVariableManager.main.SetFloat(key, value);
	}

	[CommandCategory("Variables"), Depricated, ParameterClassType ("key", "GlobalVariableParameter", typeof(bool))]
	public static void SetBool(string key, bool value)
	{
		GlobalVariableManager.main.SetFlag(key, value);
	}

	/// <summary>
	/// Sets a flag by queueing tagged text in a chat thread rather than at once; key "met" with
	/// value true queues "[SetFlag=met][isOn=True]" after delay seconds with no typing time. The
	/// thread name doubles as the character name. Only an empty string, not null, picks
	/// CharacterChatQueue.lastQueuedThread.
	/// </summary>
	[CommandCategory ("Variables"), ParameterClassType ("key", "GlobalVariableParameter", typeof(bool))]
	public static void SetFlag(string key, string thread = "", bool value = true, float delay = 0f)
	{
		if(thread == string.Empty)
			thread = CharacterChatQueue.lastQueuedThread;

		string message = "[SetFlag=" + key + "][isOn=" + value.ToString() + "]";

		FlipperGameManager.main.QueueMessage(thread, thread, message, delay, 0);
	}

	[CommandCategory ("Variables"), ParameterClassType ("key", "GlobalVariableParameter", typeof(bool))]
	public static void SetFlagNoQueue(string key, bool value = true)
	{
		// Writes the flag straight away, skipping the chat queue that SetFlag uses.
		GlobalVariableManager.main.SetFlag(key, value);
	}

	[CommandCategory ("Variables"), ParameterClassType ("key", "GlobalVariableParameter", typeof(string))]
	public static void SetString(string key, string value)
	{
		GlobalVariableManager.main.SetString(key, value);
	}

	[CommandCategory ("Variables"), ParameterClassType ("key", "GlobalVariableParameter", typeof(int))]
	public static void IncrementInteger(string key, int increment = 1)
	{
		// Read, add, write: with a stored 4 and increment -1 the value becomes 3.
		int num = GlobalVariableManager.main.GetInt(key);
		GlobalVariableManager.main.SetInt(key, num + increment);
	}

	[CommandCategory("Variables"), HideNextLastPorts, AlwaysActive, ParameterClassType ("key", "GlobalVariableParameter", typeof(string))]
	public static bool GetStringEqual(string key, string comparison)
	{
		// String == compares ordinally, so the match is case-sensitive and exact.
		return (GlobalVariableManager.main.GetString(key) == comparison);
	}

	#endregion
}
