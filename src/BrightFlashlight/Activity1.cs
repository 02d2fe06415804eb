/*
 * Turns the camera flash into a steady torch, a hold-to-flash Morse light or a repeating SOS
 * pattern, and can also turn the screen white under a full wake lock as a second light. OnStart
 * opens the camera and OnStop releases it, and every flash change goes through TurnOn and TurnOff,
 * which do nothing while no camera is held. Switching SOS on also starts GPS and network location
 * updates. The first fix opens an email intent built from the static Settings with the coordinates
 * appended, and switching SOS off stops the updates and allows a new email.
 */
using System;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Hardware;
using System.Collections.Generic;
using Android.Views.InputMethods;
using Android.Locations;
using System.Threading;
using System.Timers;
using Android.Graphics;
using System.IO;
using FlashLite;

namespace BrightFlashlight
{
	[Activity (Label = "FlashLite", MainLauncher = true, Icon = "@drawable/Icon")]
	public class Activity1 : Activity, Android.Views.ISurfaceHolderCallback, ILocationListener
	{
		private const string tag        = "TorchClass";
		private const string wakeLockTag = "TorchWakeLock";
		private const uint ColorWhite = 0xFFFFFFFF;
		
		/// <summary>
		/// Limits each SOS session to one email intent; switching SOS off resets it.
		/// </summary>
		private bool askedForEmail = false;
		/// <summary>
		/// The four labels whose text colour the backlight toggle swaps between black and white.
		/// </summary>
		List<TextView> textViews = new List<TextView> ();	
		private LocationManager locationManager;
        private Android.Hardware.Camera camera;
		private SurfaceView surfaceView;
		private ISurfaceHolder surfaceHolder;
		private PowerManager.WakeLock wakeLock;
		private ToggleButton torchButton;
		private ToggleButton sosButton;
		private ToggleButton backLight;
		private Button morseButton;
		private LinearLayout layout;
		/// <summary>
		/// Set while a Morse press has already lit the flash, so repeated non-Up events call TurnOn
		/// only once per press.
		/// </summary>
		private bool beingTouched = false;
		/// <summary>
		/// Generation number of the current SOS loop; a worker or posted call whose captured number
		/// differs does nothing.
		/// </summary>
		private int sosRun = 0;
		
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate (bundle);
			
			// settings.txt holds in this order: recipient, subject, a line each, and the message in the
			// lines left. SettingsActivity.save_Click writes them in the same order.
			foreach (string file in FileList ()) {
				if (file == "settings.txt") {
					StreamReader reader = new StreamReader (OpenFileInput(file));
					Settings.SendTo = reader.ReadLine ();
					Settings.Title = reader.ReadLine ();
					// save_Click writes the message with WriteLine, so trimming the trailing line
					// break lets the text round-trip unchanged.
					Settings.Message = reader.ReadToEnd ().TrimEnd ('\r', '\n');
					reader.Close();
					break;
				}
			}			
			
			// Set our view from the "main" layout resource
            SetContentView (Resource.Layout.Main);	
    		textViews.Add(FindViewById<TextView>(Resource.Id.textView3));
			textViews.Add(FindViewById<TextView>(Resource.Id.textView4));
			textViews.Add(FindViewById<TextView>(Resource.Id.textView5));
			textViews.Add(FindViewById<TextView>(Resource.Id.textView6));
			torchButton = FindViewById<ToggleButton>(Resource.Id.torchButton);
			torchButton.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(torchButton_CheckedChange);
			sosButton = FindViewById<ToggleButton>(Resource.Id.sosButton);
			sosButton.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(sosButton_CheckedChange);
			backLight = FindViewById<ToggleButton>(Resource.Id.backlightButton);
			backLight.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(backLight_CheckedChange);
			morseButton = FindViewById<Button>(Resource.Id.morseButton);
			morseButton.Touch += new EventHandler<View.TouchEventArgs>(morseButton_Touch);
			morseButton.Click += new EventHandler(morseButton_Click);
			
			surfaceView = FindViewById<SurfaceView>(Resource.Id.surfaceView1);		
    		surfaceHolder = surfaceView.Holder;
    		surfaceHolder.AddCallback(this);
    		surfaceHolder.SetType (SurfaceType.PushBuffers);			
			layout = FindViewById<LinearLayout>(Resource.Id.myLayout);
        }

		void morseButton_Touch(object sender, View.TouchEventArgs e)
		{
			// Unchecking the torch first lets its handler's TurnOff run before this press lights
			// the flash, not after.
			torchButton.Checked = false;
			// Every action other than Up, Move included, counts as still pressed.
			if (e.Event.Action == MotionEventActions.Up) {
				if (this.beingTouched) {
					//Stop if touch stopped
					this.TurnOff ();
					this.beingTouched = false;
				}
			} else {
				if (!this.beingTouched) {
					this.TurnOn (true);
					this.beingTouched = true;
				}
			}
		}
		
		void morseButton_Click(object sender, EventArgs e)
		{
			// A press that ends as a click turns the flash off once more.
			this.TurnOff ();
		}
		
		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			// Item ids 0 and 1 are matched in OnOptionsItemSelected, where any id other than 0
			// finishes the activity.
			menu.Add (0, 0, 0, "Settings");
			menu.Add (0, 1, 0, "Exit");
			return true;
		}
		
		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			if (item.ItemId == 0) {
				Intent intent = new Intent (this, typeof(SettingsActivity));
				StartActivity (intent);
			} else {
				Finish ();
			}
			return base.OnOptionsItemSelected (item);
		}
		
		void backLight_CheckedChange (object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			if (e.IsChecked) {
				// Acquire and release alternate with the toggle, so each acquired lock is later
				// released.
				this.WakeLockOn ();
				this.layout.SetBackgroundColor(Color.White);
				this.surfaceView.SetBackgroundColor(Color.White);
				foreach (var t in this.textViews) {
					t.SetTextColor(Color.Black);				
				}
			} else {				 
				this.layout.SetBackgroundColor(Color.Black);
				this.surfaceView.SetBackgroundColor(Color.Black);
				this.WakeLockOff ();
				foreach (var t in this.textViews) {
					t.SetTextColor(Color.White);				
				}
			}
		}

		void sosButton_CheckedChange (object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			// Stops whatever mode was lighting the flash before the new state applies.
			this.TurnOff ();
			if (e.IsChecked) {
				// Unchecking the torch fires its handler, which turns the flash off again.
				this.torchButton.Checked = false;
				// Each round gives three flashes with 50 ms gaps, and the on-time alternates
				// between 250 ms and 1000 ms from round to round. A short round plus a long round
				// takes (50 + 3 × 300) + (50 + 3 × 1050) = 4150 ms. The loop checks sosButton at
				// the start of each round, and the camera calls that it posts with RunOnUiThread
				// act only while sosButton is checked, so the flashing stops when SOS is switched off.
				// Switching SOS on again starts a new loop, and the old loop and its calls stop.
				int run = ++sosRun;
				ThreadPool.QueueUserWorkItem (state =>
				{
					// The first round uses the 250 ms flashes.
					bool shortRound=true;
					while (sosButton.Checked == true && run == sosRun) {
						Thread.Sleep(50);
						for(int i=0; i<3; i++) {
							RunOnUiThread(() => { if (sosButton.Checked && run == sosRun) TurnOn (true); });
							if(shortRound) {
								Thread.Sleep(250);
							} else {
								Thread.Sleep(1000);							
							}
							
							RunOnUiThread(() => { if (sosButton.Checked && run == sosRun) TurnOff (); });
							Thread.Sleep(50);
						}
						shortRound=!shortRound;	
					}
				});	
				
				this.locationManager =
                    (LocationManager) GetSystemService (Context.LocationService);

                // Removing this listener first prevents a second registration when SOS is switched
                // on again.
                locationManager.RemoveUpdates (this);
                // Zero minimum time and distance ask each provider for every fix; whichever
                // provider reports first triggers the email.
                locationManager.RequestLocationUpdates (
                    LocationManager.GpsProvider, 0, 0, this);
                locationManager.RequestLocationUpdates (
                    LocationManager.NetworkProvider, 0, 0, this);
			} else {
				if (locationManager != null) {
					locationManager.RemoveUpdates (this);
					locationManager.Dispose();
				}
				locationManager = null;
				// Lets the next SOS session send a new email.
				askedForEmail = false;
			}
		}

		void torchButton_CheckedChange (object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			this.TurnOff ();
			if (e.IsChecked) {
				// Unchecking SOS fires its handler, which stops the loop's camera calls and the
				// location updates.
				this.sosButton.Checked = false;
				// Every TurnOn call in this class passes true, so the flash is always set to torch
				// mode.
				this.TurnOn (true);
			}
		}

		protected override void OnStart()
        {
            base.OnStart();
        	// Open the camera
            if (this.camera == null) {
                // OnStop releases and nulls the camera, so each return to the foreground opens it
                // again.
                this.camera = Android.Hardware.Camera.Open ();
            }
            this.camera.StartPreview ();
        }

        protected override void OnStop()
        {
            base.OnStop();
            if (this.camera != null) { 
				// These toggles fire their handlers while the camera is still held, so the flash,
				// SOS loop, wake lock and colours are reset before release.
				sosButton.Checked = false;
				torchButton.Checked = false;
				backLight.Checked = false;
				this.TurnOff ();
                this.camera.StopPreview ();
                this.camera.Release ();
				// A null camera makes TurnOn and TurnOff no-ops and makes OnStart open a new one.
				this.camera = null;
            }	
			
			if (locationManager != null) {
                locationManager.RemoveUpdates (this);
				locationManager.RemoveUpdates (this);
				locationManager.Dispose();
				locationManager = null;
			}        
		}
        protected override void OnResume()
        {
            base.OnResume();
        }

		protected override void OnDestroy() 
		{
			base.OnDestroy ();
			if (this.camera != null) {
				// Runs only when OnStop has not already released and nulled the camera.
				TurnOff ();
				this.camera.StopPreview ();
				this.camera.Release ();
			}
		}
		
       
		private void TurnOn(bool torch)
		{
			if(this.camera == null) {
				return;
			}
			// Reads the current parameters and writes them back, changing only the flash mode.
			Android.Hardware.Camera.Parameters p = camera.GetParameters();
			if (torch)
			{
				p.FlashMode = "torch";
			}
			else
			{
				p.FlashMode = "on";
			}
	        camera.SetParameters(p);
 		}
		
		private void TurnOff()
		{
			if(this.camera == null) {
				return;
			}
			Android.Hardware.Camera.Parameters p = camera.GetParameters();
			if (p == null) return;
			p.FlashMode = "off";
			camera.SetParameters(p);
		}

        private void WakeLockOn()
        {
            // The lock is created once and reused; Full keeps the screen on at full brightness.
            if (wakeLock == null)
            {
                PowerManager pm = (PowerManager)GetSystemService(Context.PowerService);
                wakeLock = pm.NewWakeLock(WakeLockFlags.Full, wakeLockTag);
            }
            wakeLock.Acquire();
        }

        private void WakeLockOff()
        {
            if (wakeLock != null)
            {
                wakeLock.Release();
            }
        }
        #region implemented abstract members of Android.Views.ISurfaceHolderCallback

        public void SurfaceChanged (ISurfaceHolder holder, Android.Graphics.Format format, int width, int height)
        {
			
        }

        public void SurfaceCreated (ISurfaceHolder holder)
        {
			try {
				// Any exception here, including one from a null camera, is ignored and the
				// activity goes on without a preview display.
				this.camera.SetPreviewDisplay(holder);
				
			} catch {
			}
        }

        public void SurfaceDestroyed (ISurfaceHolder holder)
        {
        }

        #endregion
		
		#region implemented abstract members of Android.Locations.ILocationListener
		public void OnLocationChanged (Location currentLocation)
		{
			// Only the first fix of a session builds an email; later fixes are ignored until SOS
			// is switched off.
			if (!askedForEmail) {
				askedForEmail = true;
				Intent intent = null;
				try {
					intent = PackageManager.GetLaunchIntentForPackage ("com.android.email/.activity.EmailActivity");
				} catch {
					intent = null;
				}
				// Either a null result or an exception falls back to a generic send intent.
				if (intent == null) {
					intent = new Intent (Intent.ActionSend);
				}
				intent.SetType ("message/rfc822");
				
				string message = Settings.Message;	
				
				// ExtraEmail takes an array of recipients, here just the saved one.
				intent.PutExtra (Intent.ExtraEmail, new string[]{Settings.SendTo});
				intent.PutExtra (Intent.ExtraSubject, Settings.Title);
				// The coordinates follow the saved message text after one space.
				message += String.Format (
                    " Latitude {0}, Longitude {1}, Bearing {2}",
                    currentLocation.Latitude,
                    currentLocation.Longitude,
                    currentLocation.Bearing);
				// With the default message, a fix at latitude 51.5, longitude -0.1 and bearing 0
				// ends the text "my location is: Latitude 51.5, Longitude -0.1, Bearing 0".
				intent.PutExtra(Intent.ExtraText, 
                                message);
				StartActivity (intent);
	            // Stops updates once the email is opened; askedForEmail stays true until SOS is
	            // switched off.
	            locationManager.RemoveUpdates (this);
			}
		}
		
		public void OnProviderDisabled (string provider)
		{
		}
		
		public void OnProviderEnabled (string provider)
		{
		}
		
		public void OnStatusChanged (string provider, Availability status, Android.OS.Bundle extras)
		{
		}
		#endregion
    }
}
