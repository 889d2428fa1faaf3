/*
 * Keeps recorded alerts in arrival order by appending, so mostRecent is the last entry, or null
 * when the log is empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AlertLog{
	
	public List<RecordedAlert> messages = new List<RecordedAlert>();

	public RecordedAlert mostRecent{
		get
			{
				if(messages.Count > 0)
				return messages[messages.Count-1];
				else return null;
			}
	}

	public void Add(string header, string message, System.DateTime time){
		messages.Add(new RecordedAlert(header,message,time));
	}
	
}
