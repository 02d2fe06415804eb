// Stand-in for the Android platform: Android.Widget, the widgets that the app's layouts hold, and toasts.
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace Android.Widget
{
	public class TextView : View
	{
		internal Color? TextColor;

		public string Text { get; set; } = "";

		public void SetTextColor (Color color)
		{
			TextColor = color;
		}
	}

	public class EditText : TextView
	{
	}

	public class Button : TextView
	{
	}

	public class CompoundButton : Button
	{
		bool isChecked;

		public event EventHandler<CheckedChangeEventArgs> CheckedChange;

		/// <summary>
		/// Setting a new value raises CheckedChange; setting the same one does nothing.
		/// </summary>
		public bool Checked {
			get { return isChecked; }
			set {
				if (value != isChecked) {
					isChecked = value;
					CheckedChange?.Invoke (this, new CheckedChangeEventArgs (value));
				}
			}
		}

		internal override void PerformClick ()
		{
			Checked = !Checked;
			base.PerformClick ();
		}

		public class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs (bool isChecked)
			{
				IsChecked = isChecked;
			}

			public bool IsChecked { get; }
		}
	}

	public class ToggleButton : CompoundButton
	{
	}

	public class LinearLayout : View
	{
	}

	public enum ToastLength
	{
		Short
	}

	public class Toast
	{
		string text;

		public static Toast MakeText (Context context, string text, ToastLength duration)
		{
			return new Toast { text = text };
		}

		public void Show ()
		{
			Device.Print ("toast: " + text);
		}
	}
}
