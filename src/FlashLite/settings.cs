/*
 * Mutable static email settings shared by both activities, with defaults.
 */
namespace FlashLite
{
	static class Settings
	{
		public static string SendTo = string.Empty;
		public static string Title = "S.O.S.";
		public static string Message = "In serious need of assitance, my location is:";
	}
}
