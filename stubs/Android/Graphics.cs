// Stand-in for the Android platform: Android.Graphics, colours and pixel formats.
namespace Android.Graphics
{
	public struct Color
	{
		readonly uint argb;

		Color (uint argb)
		{
			this.argb = argb;
		}

		public static Color White => new Color (0xFFFFFFFF);
		public static Color Black => new Color (0xFF000000);

		public override string ToString ()
		{
			return "#" + argb.ToString ("X8");
		}
	}

	public enum Format
	{
		Unknown
	}
}
