using UnityEngine;
using System;
using System.Text.RegularExpressions;
using VelveZo.NightScript;

public class CharacterChatController{
	/// <summary>
	/// The id of the last attachment the player sent on any thread.
	/// </summary>
	public static string lastAttID;
	public string threadName;
	public CharacterChatQueue queue;
	public CharacterChatLog log;
	public ChatChoice currentChoice;
	private ChatChoice scheduledChoice;
	private AttachmentRequest scheduledRequest;

	public CharacterChatController(CharacterChatLog sLog, CharacterChatQueue sQueue){
		log = sLog;
		queue = sQueue;
		threadName = log.characterName;
	}
	/// <summary>
	/// A new choice cancels the one waiting or shown before it.
	/// </summary>
	public void ScheduleChoice(ChatChoice choice){
		if(scheduledChoice != null) scheduledChoice.isCancelled = true;
		if(currentChoice != null) currentChoice.isCancelled = true;
		currentChoice = null;
		scheduledChoice = choice;
	}
	/// <summary>
	/// A new request cancels the one waiting or open before it.
	/// </summary>
	public void ScheduleAttachmentRequest(AttachmentRequest request){
		if(scheduledRequest != null) scheduledRequest.isCancelled = true;
		if(log.currentAttachmentRequest != null) log.currentAttachmentRequest.isCancelled = true;
		log.currentAttachmentRequest = null;
		scheduledRequest = request;
	}
	/// <summary>
	/// The player picks answer 1, 2 or 3 of the current choice; it is logged as the player's message.
	/// </summary>
	public void MakeChoice(int choice){
		currentChoice.choiceMade = choice;
		log.Add(FlipperGameManager.main.gameState.userName, currentChoice.choices[choice-1], DateTime.Now);
		currentChoice = null;
	}
	/// <summary>
	/// The player sends an attachment; an open request is Correct when type and id match, else Incorrect.
	/// </summary>
	public void SendAttachment(AttachmentButton.AttachmentType type, string id){
		lastAttID = id;
		AttachmentRequest request = log.currentAttachmentRequest;
		if(request != null){
			request.state = (request.type == type && request.id == id) ? AttachmentRequest.AttachmentFulfillmentState.Correct : AttachmentRequest.AttachmentFulfillmentState.Incorrect;
		}
	}
	/// <summary>
	/// Tagged messages set a flag or unlock contact knowledge; any other message is logged.
	/// </summary>
	private void ProcessMessage(ScheduledChatMessage msg){
		Match tag = Regex.Match(msg.message, @"^\[(SetFlag|UnlockCharKnowledge)=(.*)\]\[isOn=(\w+)\]$");
		if(!tag.Success){
			log.Add(msg.character, msg.message, msg.time);
		}else if(tag.Groups[1].Value == "SetFlag"){
			GlobalVariableManager.main.SetFlag(tag.Groups[2].Value, bool.Parse(tag.Groups[3].Value));
		}else{
			ContactFlagType type = (ContactFlagType)Enum.Parse(typeof(ContactFlagType), tag.Groups[2].Value);
			FlipperGameManager.main.contactKnowledge.UnlockVariable(msg.character, type, bool.Parse(tag.Groups[3].Value));
		}
	}
	/// <summary>
	/// At most one due message is handled per frame, like AlertController.
	/// </summary>
	public void Update(){
		if(scheduledChoice != null && DateTime.Now >= scheduledChoice.time){
			currentChoice = scheduledChoice;
			scheduledChoice = null;
		}
		if(scheduledRequest != null && DateTime.Now >= scheduledRequest.time){
			log.currentAttachmentRequest = scheduledRequest;
			scheduledRequest = null;
		}
		if(queue.first != null && DateTime.Now >= queue.first.time){
			ProcessMessage(queue.PopFirst());
		}
	}
}
