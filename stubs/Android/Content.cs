// Stand-in for the Android platform: Android.Content, the context, intents and the package manager.
using System;
using System.Collections.Generic;

namespace Android.Content
{
	public abstract class Context
	{
		public const string LocationService = "location";
		public const string PowerService = "power";
	}

	public class Intent
	{
		public const string ActionSend = "android.intent.action.SEND";
		public const string ExtraEmail = "android.intent.extra.EMAIL";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";
		public const string ExtraText = "android.intent.extra.TEXT";

		internal readonly Type Component;
		readonly string action;
		string type;
		readonly List<string> extras = new List<string> ();

		public Intent (Context packageContext, Type type)
		{
			Component = type;
		}

		public Intent (string action)
		{
			this.action = action;
		}

		public Intent SetType (string type)
		{
			this.type = type;
			return this;
		}

		public Intent PutExtra (string name, string value)
		{
			extras.Add (" " + name + "=" + value);
			return this;
		}

		/// <summary>
		/// Android keeps the array as a string-array extra; this stub flattens it into one
		/// comma-joined string extra.
		/// </summary>
		public Intent PutExtra (string name, string[] value)
		{
			return PutExtra (name, string.Join (",", value));
		}

		public override string ToString ()
		{
			return "intent: " + action + " type=" + type + string.Concat (extras);
		}
	}

	public enum FileCreationMode
	{
		Private
	}

	public class PackageManager
	{
		// No other app is installed on this device.
		public Intent GetLaunchIntentForPackage (string packageName)
		{
			return null;
		}
	}
}
