/*
 * One chat line waiting in a thread's queue until its time, with the seconds its sender is shown
 * typing. Its time is saved through datestring as an invariant-culture string and parsed back
 * after loading.
 */
using UnityEngine;
using System;
using System.Globalization;

[System.Serializable]
public class ScheduledChatMessage : ISerializationCallbackReceiver{
	public string character = string.Empty;
	public string message = string.Empty;
	public DateTime time = DateTime.Now;
	public string datestring = string.Empty;
	/// <summary>
	/// Seconds the sender is shown typing before the message arrives at time.
	/// </summary>
	public float typingTime;
	public ScheduledChatMessage(string chr, string msg, DateTime t, float typing){
		character = chr;
		message = msg;
		time = t;
		typingTime = typing;
	}

	public void OnBeforeSerialize(){
		// JsonUtility does not save DateTime, so without this string a loaded message would lose
		// its due time.
		datestring = time.ToString(CultureInfo.InvariantCulture);
	}

	public void OnAfterDeserialize(){
		if(!string.IsNullOrEmpty(this.datestring))
			time = DateTime.Parse(this.datestring, CultureInfo.InvariantCulture);
	}
}
