// Stand-in for the Android platform: Android.OS, the bundle and the power manager's wake locks.
namespace Android.OS
{
	public class Bundle
	{
	}

	public enum WakeLockFlags
	{
		Full
	}

	public class PowerManager
	{
		public WakeLock NewWakeLock (WakeLockFlags levelAndFlags, string tag)
		{
			return new WakeLock ();
		}

		/// <summary>
		/// Counted: the lock is held from the first Acquire until as many Release calls.
		/// </summary>
		public class WakeLock
		{
			int held;

			public void Acquire ()
			{
				if (held++ == 0)
					Device.Print ("wakelock: acquired");
			}

			public void Release ()
			{
				if (--held == 0)
					Device.Print ("wakelock: released");
			}
		}
	}
}
