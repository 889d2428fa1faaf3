/*
 * Releases timed alerts from a queue into the log and onto the screen. QueueAlert, PushAlert and
 * ClearQueue pass straight through to the AlertQueue. Update, when called, looks only at the head
 * of the queue; once the clock reaches its time, it pops it and ProcessMessage logs it, raises the
 * unread count and shows it. OnEnter zeroes the unread count and rebuilds the list view from the
 * log.
 */
using UnityEngine;
using System;
using Camera = UnityEngine.Camera;

public class AlertController{
	public AlertLog log;
	public AlertQueue queue;
	public AlertListView view;
	public AlertController (AlertLog sLog,AlertQueue sQueue,AlertListView aView){
		log = sLog;
		queue = sQueue;
		view = aView;
	}
	public void OnEnter (){
			FlipperGameManager.main.gameState.unreadAlerts = 0;
			view.Populate(log);
			// A normalized position of 1 is the top of a ScrollRect, so the rebuilt list opens on
			// its newest rows.
			view.scrollRect.verticalNormalizedPosition = 1.0f;
	}
	public void QueueAlert(string header, string message, float delay){
		queue.QueueAlert(header, message, delay);
	}
	public void QueueAlert(string header, string message, DateTime time){
		queue.QueueAlert(header,message,time);
	}
	public void PushAlert(string header, string message, float delay){
		queue.PushAlert(header, message, delay);
	}
	public void PushAlert(string header, string message, DateTime time){
		queue.PushAlert(header,message,time);
	}


	public void ClearQueue(){
		queue.Clear();
	}
	public void DrawDebugGUI(){

		GUILayout.Label("CURRENT TIME: " + DateTime.Now.ToString());
		foreach(ScheduledAlerts sa in queue.queue){
			GUILayout.BeginHorizontal();
			GUILayout.Label(sa.time.ToString(),GUILayout.Width(120));
			GUILayout.Label(sa.message.ToString());
			GUILayout.EndHorizontal();
		}
	}
	/// <summary>
	/// Records the alert in the log, bumps the unread count, shows the banner and puts it at the top
	/// of the open list.
	/// </summary>
	private void ProcessMessage(ScheduledAlerts alert){
		log.Add(alert.header, alert.message,alert.time);
		FlipperGameManager.main.gameState.unreadAlerts++;
        FlipperGameManager.main.mainMenuManager.CheckForUnreadAlerts();
		FlipperGameManager.main.alertBanner.Show(alert.header, alert.message,alert.time);
		FlipperGameManager.main.alertListView.AddMessage(alert.header,alert.message,alert.time);
	}
	public void Update(){
		// Only the head is checked and at most one alert is released per call, so a due alert
		// behind a later-timed head waits until that head is released.
		if(queue.first != null){
			if(DateTime.Now >= queue.first.time){
				ProcessMessage(queue.PopFirst());
			}
		}
	}
}
