using System;

/// <summary>
/// The game's clock and time conversions. Times are UTC: the server sends its times as Unix
/// seconds, and Now (the device's date) is compared against them.
/// </summary>
public static class DateClass
{
	/// <summary>The device's clock (UTC); a host that simulates the device's time sets it.</summary>
	public static Func<DateTime> Clock = () => DateTime.UtcNow;

	public static DateTime Now
	{
		get { return Clock(); }
	}

	/// <summary>A server time in Unix seconds as a UTC date.</summary>
	public static DateTime ToDateTime(double _unixSeconds)
	{
		return DateTime.UnixEpoch.AddSeconds(_unixSeconds);
	}

	// A span of seconds split into whole days and the hours, minutes and seconds left over:
	// 90061 s is 1 day, 1 hour, 1 minute and 1 second.
	public static int ToDay(float _seconds)
	{
		return (int)(_seconds / 86400f);
	}

	public static int ToHour(float _seconds)
	{
		return (int)(_seconds / 3600f) % 24;
	}

	public static int ToMinute(float _seconds)
	{
		return (int)(_seconds / 60f) % 60;
	}

	public static int ToSecond(float _seconds)
	{
		return (int)_seconds % 60;
	}
}
