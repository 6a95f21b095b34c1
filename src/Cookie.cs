using UnityEngine;

/// <summary>
/// Small settings kept on the device across runs, in the engine's player preferences.
/// </summary>
public class Cookie
{
	public static bool Exist(string key)
	{
		return PlayerPrefs.HasKey(key);
	}

	public static string Get(string key)
	{
		return PlayerPrefs.GetString(key);
	}

	public static void Set(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.Save();
	}
}
