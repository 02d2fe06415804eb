/*
 * Drives the app through Device the way Program does, one command string at a time, and checks
 * what the device prints. Each test starts the app on its own temporary data folder, optionally
 * seeded with settings.txt, then sends commands through Run and reads either its result or the
 * shared lines queue. Dispose closes every open activity and deletes the folder.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using Android;
using Xunit;

// The device's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace FlashLite.Tests
{
	/// <summary>
	/// Each test drives the app as the phone does.
	/// </summary>
	public class FlashLiteTests : IDisposable
	{
		/// <summary>
		/// A settings.txt in the form the app saves it: the address, then the subject, then the
		/// message, whose two lines come back in the settings screen joined by a newline.
		/// </summary>
		const string Saved = "help@example.org\nHelp\nCome\nquickly\n";
		/// <summary>
		/// xUnit builds a new instance for each test, so every test gets a fresh, empty folder.
		/// </summary>
		readonly string data = Directory.CreateTempSubdirectory ().FullName;
		/// <summary>
		/// Flash lines arrive while the test thread sleeps in wait or spins, so the device writes
		/// here from other threads.
		/// </summary>
		readonly ConcurrentQueue<string> lines = new ConcurrentQueue<string> ();

		void Start (string settings = null)
		{
			if (settings != null)
				File.WriteAllText (Path.Combine (data, "settings.txt"), settings);
			Device.Start (typeof (Resource).Assembly, data, lines.Enqueue);
		}

		// Runs the commands and returns what the device printed meanwhile, a line each.
		string Run (params string[] commands)
		{
			// Clearing first makes the result cover only these commands; flash lines printed
			// afterwards still land in lines, which some tests read directly.
			lines.Clear ();
			foreach (string command in commands)
				Device.Run (command);
			return string.Join ("\n", lines);
		}

		public void Dispose ()
		{
			Device.Close ();
			Directory.Delete (data, true);
		}

		[Fact]
		public void StartOpensTheCameraAndLoadsTheSettings ()
		{
			Start (Saved);
			Assert.Equal (new[] { "screen: Activity1", "camera: opened", "camera: preview started" }, lines);
			string shown = Run ("menu Settings", "show");
			Assert.Contains ("view messageAddressBar EditText text=\"help@example.org\"", shown);
			Assert.Contains ("view messageTitle EditText text=\"Help\"", shown);
			Assert.Contains ("view messageText EditText text=\"Come\nquickly\"", shown);
		}

		[Fact]
		public void TorchLightsTheFlashAndTakesOverFromSos ()
		{
			Start ();
			// Each flash change is printed as "flash: <mode> (<ms since start> ms)".
			Assert.Matches (@"^flash: torch \(\d+ ms\)$", Run ("tap torchButton"));
			Assert.StartsWith ("flash: off", Run ("tap torchButton"));

			string shown = Run ("tap sosButton", "wait 600", "tap torchButton", "wait 1500", "show");
			// After the 1500 ms wait, the last flash change must still be torch, so no SOS flash
			// has turned it off since torch took over.
			Assert.StartsWith ("flash: torch", lines.Last (l => l.StartsWith ("flash:")));
			Assert.Contains ("view torchButton ToggleButton text=\"\" checked=true", shown);
			Assert.Contains ("view sosButton ToggleButton text=\"\" checked=false", shown);
		}

		[Fact]
		public void SosFlashesShortThenLongUntilSwitchedOff ()
		{
			Start ();
			Run ("tap sosButton", "wait 100", "tap sosButton");
			Assert.Contains ("location: requested gps\nlocation: requested network", Run ("tap sosButton"));
			Assert.True (SpinWait.SpinUntil (() => lines.Count (l => l.StartsWith ("flash:")) >= 8, 5000));
			// A line reads "flash: torch (812 ms)", so word 2 is "(812", trimmed to 812. Changes
			// alternate on and off, so times 0, 200, 400, 600, 800, 1000, 1200, 1800 give on spans
			// of 200, 200, 200 and 600.
			long[] times = lines.Where (l => l.StartsWith ("flash:")).Select (l => long.Parse (l.Split (' ') [2].TrimStart ('('))).ToArray ();
			long[] onTimes = Enumerable.Range (0, 4).Select (i => times [2 * i + 1] - times [2 * i]).ToArray ();
			// Each of the first three flashes must last under half the fourth: 200 * 2 = 400 <
			// 600.
			Assert.All (onTimes.Take (3), shortFlash => Assert.True (shortFlash * 2 < onTimes [3]));

			Assert.DoesNotContain ("flash: torch", Run ("tap sosButton", "wait 1200"));
		}

		[Fact]
		public void SosSendsOneEmailWithTheLocationUntilSwitchedOffAndOn ()
		{
			Start (Saved);
			// The SEND intent names no activity of the app, so the device prints it. Its TEXT
			// extra is the saved message followed by the location from the fix.
			Assert.Contains ("intent: android.intent.action.SEND type=message/rfc822 android.intent.extra.EMAIL=help@example.org"
				+ " android.intent.extra.SUBJECT=Help android.intent.extra.TEXT=Come\nquickly Latitude 51.5, Longitude -0.12, Bearing 90",
				Run ("tap sosButton", "fix 51.5 -0.12 90"));
			Assert.DoesNotContain ("intent:", Run ("fix 51.5 -0.12 90"));
			Assert.Contains ("intent:", Run ("tap sosButton", "tap sosButton", "fix 1 2 3"));
		}

		[Fact]
		public void ScreenLightHoldsTheWakeLockOnAWhiteScreen ()
		{
			Start ();
			string on = Run ("tap backlightButton", "show");
			Assert.Contains ("wakelock: acquired", on);
			Assert.Contains ("view myLayout LinearLayout background=#FFFFFFFF", on);
			Assert.Contains ("view textView6 TextView text=\"Morse\" textColor=#FF000000", on);
			string off = Run ("tap backlightButton", "show");
			Assert.Contains ("wakelock: released", off);
			Assert.Contains ("view myLayout LinearLayout background=#FF000000", off);
			Assert.Contains ("view textView6 TextView text=\"Morse\" textColor=#FFFFFFFF", off);
		}

		[Fact]
		public void MorseLightsTheFlashWhileHeld ()
		{
			Start ();
			Run ("tap torchButton");
			string held = Run ("press morseButton", "show");
			Assert.Contains ("flash: torch", held);
			Assert.Contains ("view torchButton ToggleButton text=\"\" checked=false", held);
			Assert.StartsWith ("flash: off", Run ("release morseButton"));
		}

		[Fact]
		public void MenuOpensTheSettingsAndExits ()
		{
			Start ();
			Assert.StartsWith ("screen: SettingsActivity", Run ("menu Settings"));
			Run ("back");
			Assert.EndsWith ("closed: Activity1", Run ("menu Exit"));
		}

		[Fact]
		public void SettingsSaveOrGoBack ()
		{
			Start ();
			string saved = Run ("menu Settings", "type messageAddressBar me@example.org", "type messageTitle SOS", "type messageText Help", "tap saveButton");
			Assert.Contains ("toast: Saved", saved);
			Assert.Contains ("closed: SettingsActivity", saved);
			string file = Path.Combine (data, "settings.txt");
			Assert.Equal ("me@example.org\nSOS\nHelp\n", File.ReadAllText (file));
			Assert.Contains ("EMAIL=me@example.org android.intent.extra.SUBJECT=SOS android.intent.extra.TEXT=Help Latitude", Run ("tap sosButton", "fix 1 2 3"));

			// back leaves the settings screen without saving what was typed, as the unchanged file
			// below shows.
			Assert.Contains ("closed: SettingsActivity", Run ("menu Settings", "type messageText Changed", "back"));
			Assert.Equal ("me@example.org\nSOS\nHelp\n", File.ReadAllText (file));
		}

		[Fact]
		public void LeavingSwitchesEverythingOffAndComingBackOpensTheCamera ()
		{
			Start ();
			// home hides the screen in front, and its stopping must remove the location updates,
			// release the wake lock and end by releasing the camera.
			string left = Run ("tap sosButton", "tap backlightButton", "home");
			Assert.Contains ("location: removed", left);
			Assert.Contains ("wakelock: released", left);
			Assert.EndsWith ("camera: released", left);
			string back = Run ("open", "show");
			Assert.Contains ("camera: opened", back);
			Assert.DoesNotContain ("checked=true", back);
		}
	}
}
