// Stand-in for the Android platform: the device behind it. It keeps what the phone holds (the app's
// private files, the flash, the location listeners, the activities on screen) and prints what it does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Locations;
using Android.Views;
using Android.Widget;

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

		/// <summary>
		/// Carries out one of the phone's commands (see README.md) on the screen in front. A command
		/// that names no view, or has a wrong number, prints "phone: " and what is wrong.
		/// </summary>
		public static void Run (string line)
		{
			string[] words = line.Trim ().Split (' ', 2);
			string arg = words.Length > 1 ? words [1] : "";
			try {
				if (words [0] == "wait") {
					Thread.Sleep ((int) Number (arg));
					return;
				}
				lock (Ui)
					Do (words [0], arg);
			} catch (ArgumentException e) {
				Print ("phone: " + e.Message);
			}
		}

		static void Do (string command, string arg)
		{
			Activity top = Top ?? throw new ArgumentException ("the app is closed");
			switch (command) {
			case "tap":
				Find (top, arg).PerformClick ();
				break;
			case "press":
			case "release":
				Find (top, arg).PerformTouch (command == "press" ? MotionEventActions.Down : MotionEventActions.Up);
				break;
			case "type":
				string[] idText = arg.Split (' ', 2);
				((TextView) Find (top, idText [0])).Text = idText.Length > 1 ? idText [1] : "";
				break;
			case "menu":
				var menu = new Menu ();
				top.OnCreateOptionsMenu (menu);
				top.OnOptionsItemSelected (menu.Items.Find (i => i.Title == arg) ?? throw new ArgumentException ("no menu item " + arg));
				break;
			case "back":
				top.OnKeyDown (Keycode.Back, new KeyEvent (KeyEventActions.Down, Keycode.Back));
				break;
			case "fix":
				string[] n = (arg + "  ").Split (' ');
				var fix = new Location { Latitude = Number (n [0]), Longitude = Number (n [1]), Bearing = (float) Number (n [2]) };
				foreach (var listener in Listeners.FindAll (l => l.Key == LocationManager.GpsProvider))
					listener.Value.OnLocationChanged (fix);
				break;
			case "home":
				top.Hide ();
				break;
			case "open":
				top.Show ();
				break;
			case "show":
				foreach (View view in top.Views.Where (v => v.Name != null))
					Print (Describe (view));
				break;
			default:
				throw new ArgumentException ("no command " + command);
			}
		}

		static View Find (Activity screen, string name)
		{
			return screen.Views.Find (v => v.Name == name) ?? throw new ArgumentException ("no view " + name);
		}

		static double Number (string text)
		{
			if (double.TryParse (text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
				return number;
			throw new ArgumentException ("wrong number " + text);
		}

		static string Describe (View view)
		{
			string line = "view " + view.Name + " " + view.GetType ().Name;
			if (view is TextView text)
				line += " text=\"" + text.Text + "\"";
			if (view is CompoundButton toggle)
				line += " checked=" + (toggle.Checked ? "true" : "false");
			if (view.Background != null)
				line += " background=" + view.Background;
			if (view is TextView colored && colored.TextColor != null)
				line += " textColor=" + colored.TextColor;
			return line;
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
