using UnityEngine;
using System;

/// <summary>
/// A thread's request for one photo or video, open from time on.
/// </summary>
public class AttachmentRequest{
	public enum AttachmentFulfillmentState { None, Correct, Incorrect }

	public AttachmentButton.AttachmentType type;
	public string id;
	public DateTime time;
	public AttachmentFulfillmentState state = AttachmentFulfillmentState.None;
	public bool isCancelled = false;

	public AttachmentRequest(AttachmentButton.AttachmentType aType, string aID, DateTime t){
		type = aType;
		id = aID;
		time = t;
	}
}
