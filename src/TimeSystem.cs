using System;

/// <summary>
/// The server's clock, in seconds since 1970.
/// </summary>
public class TimeSystem
{
	static TimeSystem _instance = null;
	long _offset = 0;

	public static TimeSystem GetInstance()
	{
		if (_instance == null)
		{
			_instance = new TimeSystem();
		}
		return _instance;
	}

	/// <summary>
	/// Now on the server; setting it keeps the difference to this machine's clock.
	/// </summary>
	public int ServerTime
	{
		get { return (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() + _offset); }
		set { _offset = value - DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
	}

	/// <summary>
	/// Seconds from now until endTime, 0 once it has passed.
	/// </summary>
	public int RemainTime(int endTime)
	{
		return Math.Max(endTime - ServerTime, 0);
	}

	/// <summary>
	/// Seconds from the second time to the first.
	/// </summary>
	public static int TimeSpacing(int time, int from)
	{
		return time - from;
	}

	/// <summary>
	/// Seconds as "hh:mm:ss"; below zero shows "00:00:00".
	/// </summary>
	public static string ConvertToTime(int seconds)
	{
		seconds = Math.Max(seconds, 0);
		return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
	}
}
