// Stand-in for the Android local-notification plug-in: the phone's notification service, keeping
// the scheduled notifications by id.
using System.Collections.Generic;
using UnityEngine;

public static class AndroidLocalNotification
{
	public enum NotificationExecuteMode { Inexact, Exact, ExactAndAllowWhileIdle }

	public class Notification
	{
		public long delay;
		public string title;
		public string message;
		public Color bgColor;
		public bool sound;
		public bool vibrate;
		public bool lights;
		public string bigIcon;
		public NotificationExecuteMode executeMode;
	}

	public static Dictionary<int, Notification> scheduled = new Dictionary<int, Notification>();

	/// <summary>
	/// Schedules a notification delay seconds from now; a new one with the same id replaces it.
	/// </summary>
	public static void SendNotification(int id, long delay, string title, string message, Color bgColor, bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode)
	{
		scheduled[id] = new Notification { delay = delay, title = title, message = message, bgColor = bgColor, sound = sound, vibrate = vibrate, lights = lights, bigIcon = bigIcon, executeMode = executeMode };
	}

	public static void CancelNotification(int id)
	{
		scheduled.Remove(id);
	}
}
