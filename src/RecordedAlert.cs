using UnityEngine;
using System;

[System.Serializable]
public class RecordedAlert : ISerializationCallbackReceiver{
	public string header = string.Empty;
	public string message = string.Empty;
	public DateTime timestamp = DateTime.Now;
	public string datestring = string.Empty;

	public RecordedAlert(string hdr, string msg, DateTime time){
		header = hdr;
		message = msg;
		timestamp = time;
	}

	public void OnBeforeSerialize(){
		datestring = timestamp.ToString();
	}

	public void OnAfterDeserialize(){
		// Parse uses the current culture, the same one ToString used on save; an empty or
		// foreign-format string throws here.
		timestamp = DateTime.Parse(this.datestring);
	}
}
