using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class CharacterChatQueue {
	/// <summary>
	/// The contact whose queue took the last queued message; SetFlag falls back to it.
	/// </summary>
	public static string lastQueuedThread;
	public string contactName;
	public List<ScheduledChatMessage> queue = new List<ScheduledChatMessage>();

	public CharacterChatQueue(string name){
		contactName = name;
	}

	/// <summary>
	/// Time of the last queued message, or now if the queue is empty; delays are counted from here.
	/// </summary>
	public DateTime latest{
		get{
			return queue.Count > 0 ? queue[queue.Count-1].time : DateTime.Now;
		}
	}

	public void QueueMessage(string character, string message, float delay, float typing){
		QueueMessage(character,message,latest.AddSeconds(delay),typing);
	}
	/// <summary>
	/// Keeps the queue in time order: each queued message lands at least one second after the last.
	/// With skipWaitTimes on it always lands exactly one second after.
	/// </summary>
	public void QueueMessage(string character, string message, DateTime time, float typing){
		if(time <= latest){
			time = latest.AddSeconds(1);
		}
		if(FlipperGameManager.main.skipWaitTimes){
			time = latest.AddSeconds(1);
		}
		queue.Add(new ScheduledChatMessage(character,message,time,typing));
		lastQueuedThread = contactName;
	}
	/// <summary>
	/// Puts the message at the head of the queue, due delay seconds from now.
	/// </summary>
	public void PushMessage(string character, string message, float delay){
		queue.Insert(0,new ScheduledChatMessage(character,message,DateTime.Now.AddSeconds(delay),0f));
	}

	public ScheduledChatMessage first{
		get{
			return queue.Count > 0 ? queue[0] : null;
		}
	}

	public ScheduledChatMessage last{
		get{
			return queue.Count > 0 ? queue[queue.Count-1] : null;
		}
	}

	public ScheduledChatMessage PopFirst(){
		ScheduledChatMessage popd = first;
		if(popd != null){
			queue.RemoveAt(0);
		}
		return popd;
	}

	public void Clear(){
		queue.Clear();
	}
}
