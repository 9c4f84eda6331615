// Stand-in for the local notification plugin: it keeps the scheduled notifications and prints
// them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Area730.Notifications {

	public class Notification {
		public int id;
		public string title;
		public string body;
		public TimeSpan delay;
		public string smallIcon;
		public string largeIcon;
		public int number;
	}

	public class NotificationBuilder {
		Notification notification = new Notification ();

		public NotificationBuilder (int id, string title, string body) {
			notification.id = id;
			notification.title = title;
			notification.body = body;
		}

		public NotificationBuilder setDelay (TimeSpan delay) {
			notification.delay = delay;
			return this;
		}

		public NotificationBuilder setSmallIcon (string icon) {
			notification.smallIcon = icon;
			return this;
		}

		public NotificationBuilder setLargeIcon (string icon) {
			notification.largeIcon = icon;
			return this;
		}

		public NotificationBuilder setNumber (int number) {
			notification.number = number;
			return this;
		}

		public Notification build () {
			return notification;
		}
	}

	public static class AndroidNotifications {
		public static List<Notification> Scheduled = new List<Notification> ();

		public static void clearAll () {
			Scheduled.Clear ();
			Engine.Print ("notifications: cleared");
		}

		public static void scheduleNotification (Notification notification) {
			Scheduled.Add (notification);
			Engine.Print ("notifications: in " + notification.delay + " \"" + notification.title + "\" " + notification.body);
		}
	}
}
