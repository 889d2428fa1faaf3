using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CharacterChatLog{
	public string characterName;
	public List<RecordedChatMessage> messages = new List<RecordedChatMessage>();
	/// <summary>
	/// AttachmentRequest is not serializable, so an open request is not saved.
	/// </summary>
	public AttachmentRequest currentAttachmentRequest;

	public CharacterChatLog(string name){
		characterName = name;
	}

	public void Add(string character, string message, System.DateTime time){
		messages.Add(new RecordedChatMessage(character,message,time));
	}
}
