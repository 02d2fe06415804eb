// Stand-in for the Android platform: the device behind it. It keeps what the phone holds (the app's
// private files, the flash, the location listeners, the activities on screen) and prints what it does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Locations;

namespace Android
{
	public static class Device
	{
		// Commands and the actions that RunOnUiThread posts run one at a time, under this lock.
		internal static readonly object Ui = new object ();
		internal static string DataDir;
		internal static string FlashMode;
		internal static List<KeyValuePair<string, ILocationListener>> Listeners;
		static List<Activity> screens;
		static Action<string> output;
		static System.Diagnostics.Stopwatch clock;

		internal static long Now => clock.ElapsedMilliseconds;

		static Activity Top => screens.LastOrDefault ();

		internal static void Print (string line)
		{
			output (line);
		}

		/// <summary>
		/// Turns the phone on with dataDir as the app's private folder, and starts the app at its
		/// launcher activity. Each line that the device prints goes to print.
		/// </summary>
		public static void Start (Assembly app, string dataDir, Action<string> print)
		{
			lock (Ui) {
				Directory.CreateDirectory (dataDir);
				DataDir = dataDir;
				output = print;
				clock = System.Diagnostics.Stopwatch.StartNew ();
				FlashMode = "off";
				Listeners = new List<KeyValuePair<string, ILocationListener>> ();
				screens = new List<Activity> ();
				Open (app.GetTypes ().Single (t => t.GetCustomAttribute<ActivityAttribute> ()?.MainLauncher == true));
			}
		}

		/// <summary>
		/// Stops and destroys every activity that is open, the one in front first.
		/// </summary>
		public static void Close ()
		{
			lock (Ui) {
				while (Top != null)
					End (Top);
			}
		}

		internal static void Open (Type type)
		{
			Activity below = Top;
			var activity = (Activity) Activator.CreateInstance (type);
			screens.Add (activity);
			activity.OnCreate (null);
			activity.Show ();
			below?.Hide ();
		}

		internal static void Finish (Activity activity)
		{
			if (screens.Contains (activity)) {
				End (activity);
				Top?.Show ();
			}
		}

		static void End (Activity activity)
		{
			screens.Remove (activity);
			activity.Hide ();
			activity.OnDestroy ();
			Print ("closed: " + activity.GetType ().Name);
		}
	}
}
