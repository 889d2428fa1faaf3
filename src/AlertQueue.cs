/*
 * Holds scheduled alerts in a list whose order decides release, because first and PopFirst take
 * index 0. QueueAlert appends, spacing each new alert after the last entry's time, while PushAlert
 * inserts at the front at the given time with no spacing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class AlertQueue {
	public List<ScheduledAlerts> queue = new List<ScheduledAlerts>();

	/// <summary>
	/// The last entry's time, or now when empty; with a last entry at 10:00:00, QueueAlert with
	/// delay 5 schedules 10:00:05.
	/// </summary>
	public DateTime latest{
		get{
			DateTime d = DateTime.Now;
			if(queue.Count > 0){
				d = queue[queue.Count-1].time;
			}
			return d;
		}
	}

	/// <summary>
	/// Orders by time, earliest first; List.Sort is not stable, so entries with equal times may
	/// swap.
	/// </summary>
	public void Sort(){
		queue.Sort((ScheduledAlerts scml, ScheduledAlerts scmr)=>{
			if(scml.time < scmr.time){ return -1;}
			if(scml.time > scmr.time){ return 1;}
			return 0;
		});
	}

	public void QueueAlert(string header, string message, float delay){
		QueueAlert(header,message,latest.AddSeconds(delay));
	}
	public void QueueAlert(string header, string message, DateTime time){
		// A time not after latest moves to one second past it, so appended times keep rising;
		// skipWaitTimes forces that one-second gap for every alert.
		if(time <= latest){
			time = latest.AddSeconds(1);
		}
		if(FlipperGameManager.main.skipWaitTimes){
			time = latest.AddSeconds(1);
		}
		ScheduledAlerts alert = new ScheduledAlerts(header,message,time);
		queue.Add(alert);
	}
	public void PushAlert(string header, string message, float delay){
		PushAlert(header,message,DateTime.Now.AddSeconds(delay));
	}
	public void PushAlert(string header, string message, DateTime time){
		ScheduledAlerts alert = new ScheduledAlerts(header,message,time);
		queue.Insert(0,alert);
	}

    public ScheduledAlerts first {
        get {
            return queue.Count > 0 ? queue[0] : null;
        }
    }

	public ScheduledAlerts last{
		get{
				if(queue.Count > 0) return queue[queue.Count - 1];
				else return null;
		}
	}

	public ScheduledAlerts PopFirst(){
		if(queue.Count > 0){
			ScheduledAlerts popd = queue[0];
			queue.RemoveAt(0);
			return popd;
		}
		return null;
	}

	public void Clear(){
		queue.Clear();
	}
}
