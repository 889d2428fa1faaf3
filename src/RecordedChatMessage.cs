/*
 * One logged chat line with its sender, text and time. The time travels through datestring as an
 * invariant-culture string, written before saving and parsed back after loading.
 */
using UnityEngine;
using System;
using System.Globalization;

[System.Serializable]
public class RecordedChatMessage : ISerializationCallbackReceiver{
	public string character = string.Empty;
	public string message = string.Empty;
	public DateTime timestamp = DateTime.Now;
	public string datestring = string.Empty;

	public RecordedChatMessage(string chr, string msg, DateTime time){
		character = chr;
		message = msg;
		timestamp = time;
	}

	public void OnBeforeSerialize(){
		// JsonUtility does not save DateTime fields, so this string carries the timestamp.
		datestring = timestamp.ToString(CultureInfo.InvariantCulture);
	}

	public void OnAfterDeserialize(){
		if(!string.IsNullOrEmpty(this.datestring))
			timestamp = DateTime.Parse(this.datestring, CultureInfo.InvariantCulture);
	}
}
