// Stand-in for Prime31's Etcetera plug-in for Android (local notifications, saving to the gallery):
// a scheduled notification is recorded in EtceteraAndroid.scheduledNotifications under the id it is
// given, and cancelling removes it; saving an image copies the file into a Gallery folder under
// Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Prime31
{
	public class AndroidNotificationConfiguration
	{
		public long secondsFromNow;

		public string title;

		public string subtitle;

		public string tickerText;

		public string extraData;

		public string largeIcon;

		public string smallIcon;

		public AndroidNotificationConfiguration(long secondsFromNow, string title, string subtitle, string tickerText)
		{
			this.secondsFromNow = secondsFromNow;
			this.title = title;
			this.subtitle = subtitle;
			this.tickerText = tickerText;
		}
	}

	public static class EtceteraAndroid
	{
		public static readonly Dictionary<int, AndroidNotificationConfiguration> scheduledNotifications = new Dictionary<int, AndroidNotificationConfiguration>();

		private static int lastId;

		public static int scheduleNotification(AndroidNotificationConfiguration config)
		{
			lastId++;
			scheduledNotifications[lastId] = config;
			return lastId;
		}

		public static void cancelNotification(int notificationId)
		{
			scheduledNotifications.Remove(notificationId);
		}

		public static void checkForNotifications()
		{
		}

		public static bool saveImageToGallery(string pathToPhoto, string title)
		{
			if (!File.Exists(pathToPhoto))
			{
				return false;
			}
			string gallery = Path.Combine(Application.persistentDataPath, "Gallery");
			Directory.CreateDirectory(gallery);
			File.Copy(pathToPhoto, Path.Combine(gallery, Path.GetFileName(pathToPhoto)), true);
			return true;
		}
	}
}
