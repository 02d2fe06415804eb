// Stand-in for the Android platform: Android.App, the activities and their life cycle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	[AttributeUsage (AttributeTargets.Class)]
	public class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public string Icon { get; set; }
	}

	public class Activity : Context
	{
		internal List<View> Views = new List<View> ();
		internal bool Visible;

		public PackageManager PackageManager { get; } = new PackageManager ();

		protected internal virtual void OnCreate (Bundle savedInstanceState)
		{
		}

		protected internal virtual void OnStart ()
		{
		}

		protected internal virtual void OnResume ()
		{
		}

		protected internal virtual void OnStop ()
		{
		}

		protected internal virtual void OnDestroy ()
		{
		}

		/// <summary>
		/// Inflates the app's embedded layout whose Resource.Layout field has that number: one view
		/// per element, of the widget class that it names, its id the Resource.Id field named in
		/// android:id, its text from android:text.
		/// </summary>
		public void SetContentView (int layoutResID)
		{
			Assembly app = GetType ().Assembly;
			Type resource = app.GetTypes ().Single (t => t.Name == "Resource");
			string layout = resource.GetNestedType ("Layout").GetFields ().Single (f => (int) f.GetValue (null) == layoutResID).Name;
			XNamespace android = "http://schemas.android.com/apk/res/android";
			using (Stream xml = app.GetManifestResourceStream (layout + ".axml")) {
				Views = XDocument.Load (xml).Descendants ().Select (e => {
					var view = (View) Activator.CreateInstance (Type.GetType ("Android.Widget." + e.Name.LocalName) ?? Type.GetType ("Android.Views." + e.Name.LocalName));
					view.Name = ((string) e.Attribute (android + "id"))?.Replace ("@+id/", "");
					if (view.Name != null)
						view.Id = (int) resource.GetNestedType ("Id").GetField (view.Name).GetValue (null);
					if (view is TextView text)
						text.Text = (string) e.Attribute (android + "text") ?? "";
					return view;
				}).ToList ();
			}
		}

		public T FindViewById<T> (int id) where T : View
		{
			return (T) Views.Find (v => v.Id == id);
		}

		public string[] FileList ()
		{
			return Directory.GetFiles (Device.DataDir).Select (Path.GetFileName).ToArray ();
		}

		public Stream OpenFileInput (string name)
		{
			return File.OpenRead (Path.Combine (Device.DataDir, name));
		}

		public Stream OpenFileOutput (string name, FileCreationMode mode)
		{
			return File.Create (Path.Combine (Device.DataDir, name));
		}

		public object GetSystemService (string name)
		{
			if (name == PowerService)
				return new PowerManager ();
			return name == LocationService ? new Android.Locations.LocationManager () : null;
		}

		/// <summary>
		/// An intent for one of the app's activities starts it; no other app is installed, so the
		/// device prints any other intent.
		/// </summary>
		public void StartActivity (Intent intent)
		{
			if (intent.Component != null)
				Device.Open (intent.Component);
			else
				Device.Print (intent.ToString ());
		}

		public void RunOnUiThread (Action action)
		{
			lock (Device.Ui)
				action ();
		}

		public void Finish ()
		{
			Device.Finish (this);
		}

		public virtual bool OnCreateOptionsMenu (IMenu menu)
		{
			return false;
		}

		public virtual bool OnOptionsItemSelected (IMenuItem item)
		{
			return false;
		}

		public virtual bool OnKeyDown (Keycode keyCode, KeyEvent e)
		{
			if (keyCode != Keycode.Back)
				return false;
			Finish ();
			return true;
		}

		/// <summary>
		/// Brings the activity to the front: OnStart, OnResume, then its surfaces are created.
		/// </summary>
		internal void Show ()
		{
			if (Visible)
				return;
			Visible = true;
			Device.Print ("screen: " + GetType ().Name);
			OnStart ();
			OnResume ();
			foreach (SurfaceView view in Views.OfType<SurfaceView> ())
				view.Surface.Callbacks.ForEach (c => c.SurfaceCreated (view.Surface));
		}

		internal void Hide ()
		{
			if (!Visible)
				return;
			Visible = false;
			foreach (SurfaceView view in Views.OfType<SurfaceView> ())
				view.Surface.Callbacks.ForEach (c => c.SurfaceDestroyed (view.Surface));
			OnStop ();
		}
	}
}

namespace Android.Runtime
{
	// The app imports this namespace and uses nothing from it.
	internal class Unused
	{
	}
}
