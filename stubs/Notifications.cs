// Stand-in for the Android notifications plug-in: keeps the notifications in a list, not posting them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
	public enum NotificationIcon { Bell }

	public class NotificationParams
	{
		public int Id;
		public TimeSpan Delay;
		public string Title, Message, Ticker, LargeIcon;
		public bool Sound, Vibrate, Light;
		public NotificationIcon SmallIcon;
		public Color SmallIconColor;
	}

	public static class NotificationManager
	{
		public static readonly List<NotificationParams> Scheduled = new List<NotificationParams> ();

		public static void Cancel (int id) => Scheduled.RemoveAll (n => n.Id == id);

		public static void SendCustom (NotificationParams notificationParams) => Scheduled.Add (notificationParams);
	}
}
