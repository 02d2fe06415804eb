// Stand-in for the Android platform: Android.Locations, location updates by provider.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Locations
{
	public class LocationManager : IDisposable
	{
		public const string GpsProvider = "gps";
		public const string NetworkProvider = "network";

		/// <summary>
		/// minTime and minDistance are ignored here, whereas Android uses them to space out
		/// updates.
		/// </summary>
		public void RequestLocationUpdates (string provider, long minTime, float minDistance, ILocationListener listener)
		{
			Device.Listeners.Add (new KeyValuePair<string, ILocationListener> (provider, listener));
			Device.Print ("location: requested " + provider);
		}

		public void RemoveUpdates (ILocationListener listener)
		{
			if (Device.Listeners.RemoveAll (l => l.Value == listener) > 0)
				Device.Print ("location: removed");
		}

		public void Dispose ()
		{
		}
	}

	public interface ILocationListener
	{
		void OnLocationChanged (Location location);
		void OnProviderDisabled (string provider);
		void OnProviderEnabled (string provider);
		void OnStatusChanged (string provider, Availability status, Bundle extras);
	}

	public enum Availability
	{
		Available
	}

	public class Location
	{
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public float Bearing { get; set; }
	}
}
