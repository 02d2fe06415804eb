// Stand-in for the Android platform: Android.Views, views, touches, surfaces, the options menu and keys.
using System;
using System.Collections.Generic;
using Android.Graphics;

namespace Android.Views
{
	public class View
	{
		internal int Id;
		internal string Name;
		internal Color? Background;

		public event EventHandler Click;
		public event EventHandler<TouchEventArgs> Touch;

		public void SetBackgroundColor (Color color)
		{
			Background = color;
		}

		internal virtual void PerformClick ()
		{
			Click?.Invoke (this, EventArgs.Empty);
		}

		internal void PerformTouch (MotionEventActions action)
		{
			Touch?.Invoke (this, new TouchEventArgs (new MotionEvent (action)));
		}

		public class TouchEventArgs : EventArgs
		{
			public TouchEventArgs (MotionEvent e)
			{
				Event = e;
			}

			public MotionEvent Event { get; }
		}
	}

	public enum MotionEventActions
	{
		Down,
		Up
	}

	public class MotionEvent
	{
		public MotionEvent (MotionEventActions action)
		{
			Action = action;
		}

		public MotionEventActions Action { get; }
	}

	public class SurfaceView : View
	{
		internal readonly SurfaceHolder Surface = new SurfaceHolder ();

		public ISurfaceHolder Holder => Surface;
	}

	public enum SurfaceType
	{
		PushBuffers
	}

	public interface ISurfaceHolder
	{
		void AddCallback (ISurfaceHolderCallback callback);
		void SetType (SurfaceType type);
	}

	public interface ISurfaceHolderCallback
	{
		void SurfaceChanged (ISurfaceHolder holder, Format format, int width, int height);
		void SurfaceCreated (ISurfaceHolder holder);
		void SurfaceDestroyed (ISurfaceHolder holder);
	}

	internal class SurfaceHolder : ISurfaceHolder
	{
		internal readonly List<ISurfaceHolderCallback> Callbacks = new List<ISurfaceHolderCallback> ();

		public void AddCallback (ISurfaceHolderCallback callback)
		{
			Callbacks.Add (callback);
		}

		public void SetType (SurfaceType type)
		{
		}
	}

	public interface IMenu
	{
		IMenuItem Add (int groupId, int itemId, int order, string title);
	}

	public interface IMenuItem
	{
		int ItemId { get; }
	}

	internal class Menu : IMenu
	{
		internal readonly List<MenuItem> Items = new List<MenuItem> ();

		/// <summary>
		/// groupId and order are ignored here, so items stay in the order they were added; Android
		/// sorts items by order.
		/// </summary>
		public IMenuItem Add (int groupId, int itemId, int order, string title)
		{
			var item = new MenuItem { ItemId = itemId, Title = title };
			Items.Add (item);
			return item;
		}
	}

	internal class MenuItem : IMenuItem
	{
		public int ItemId { get; set; }
		internal string Title;
	}

	public enum Keycode
	{
		Back = 4
	}

	public enum KeyEventActions
	{
		Down
	}

	public class KeyEvent
	{
		/// <summary>
		/// The key code is dropped here, whereas Android's KeyEvent keeps it and returns it as
		/// KeyCode.
		/// </summary>
		public KeyEvent (KeyEventActions action, Keycode code)
		{
			Action = action;
		}

		public KeyEventActions Action { get; }
	}
}

namespace Android.Views.InputMethods
{
	// The app imports this namespace and uses nothing from it.
	internal class Unused
	{
	}
}
