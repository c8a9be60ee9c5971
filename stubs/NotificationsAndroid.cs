// Stand-in for the Android local notifications plug-in: shows nothing; keeps the scheduled
// notifications by id so a test can read them.
using System;
using System.Collections.Generic;

public static class NotificationsAndroid
{
	public class Scheduled
	{
		public DateTime fireDate;
		public long intervalMs;
		public string title;
		public string message;
	}

	public static readonly Dictionary<int, Scheduled> scheduled = new Dictionary<int, Scheduled>();
	public static void Init(){
	}

	public static void ClearAll(bool cancelScheduled){
		scheduled.Clear();
	}

	public static void SetRepeatingNotification(int id, DateTime fireDate, long intervalMs, string ticker, string title, string message){
		Scheduled notification = new Scheduled();
		notification.fireDate = fireDate;
		notification.intervalMs = intervalMs;
		notification.title = title;
		notification.message = message;
		scheduled[id] = notification;
	}
}
