/*
 * A queued alert's header, message and due time. Unity serialization does not keep a DateTime
 * field, so before saving the time is written to datestring in the invariant culture and parsed
 * back after loading; an empty string leaves the default current time.
 */
using UnityEngine;
using System;
using System.Globalization;

[System.Serializable]
public class ScheduledAlerts : ISerializationCallbackReceiver{
	public string header = string.Empty;
	public string message = string.Empty;
	public DateTime time = DateTime.Now;
	public string datestring = string.Empty;
	public ScheduledAlerts(string hdr, string msg, DateTime t){
		header = hdr;
		message = msg;
		time = t;
	}

	public void OnBeforeSerialize(){
		datestring = time.ToString(CultureInfo.InvariantCulture);
	}

	public void OnAfterDeserialize(){
		if(!string.IsNullOrEmpty(this.datestring))
			time = DateTime.Parse(this.datestring, CultureInfo.InvariantCulture);
	}
}
