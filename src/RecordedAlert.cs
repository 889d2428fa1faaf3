using UnityEngine;
using System;
using System.Globalization;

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
		datestring = timestamp.ToString(CultureInfo.InvariantCulture);
	}

	public void OnAfterDeserialize(){
		// Written and read in the invariant culture, so a save reads back under any locale; an
		// empty string leaves the time as it is.
		if(!string.IsNullOrEmpty(this.datestring))
			timestamp = DateTime.Parse(this.datestring, CultureInfo.InvariantCulture);
	}
}
