// Stand-in for the Android platform: Android.Hardware, the camera and its one flash.
using Android.Views;

namespace Android.Hardware
{
	public class Camera
	{
		public static Camera Open ()
		{
			Device.Print ("camera: opened");
			return new Camera ();
		}

		public void StartPreview ()
		{
			Device.Print ("camera: preview started");
		}

		public void StopPreview ()
		{
			Device.Print ("camera: preview stopped");
		}

		public void Release ()
		{
			Device.Print ("camera: released");
		}

		/// <summary>
		/// Empty here, whereas Android's camera draws its preview onto the given holder's surface.
		/// </summary>
		public void SetPreviewDisplay (ISurfaceHolder holder)
		{
		}

		public Parameters GetParameters ()
		{
			return new Parameters { FlashMode = Device.FlashMode };
		}

		public void SetParameters (Parameters parameters)
		{
			if (parameters.FlashMode != Device.FlashMode) {
				Device.FlashMode = parameters.FlashMode;
				Device.Print ("flash: " + parameters.FlashMode + " (" + Device.Now + " ms)");
			}
		}

		public class Parameters
		{
			public string FlashMode { get; set; }
		}
	}
}
