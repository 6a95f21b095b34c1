using System.Collections.Generic;

/// <summary>
/// The client's settings table, config.json.
/// </summary>
public class ConfigSystem
{
	static ConfigSystem _instance = null;
	Dictionary<string, object> _params;

	public static ConfigSystem GetInstance()
	{
		if (_instance == null)
		{
			_instance = new ConfigSystem();
			_instance._params = DataService.GetData("config.json") as Dictionary<string, object>;
		}
		return _instance;
	}

	/// <summary>
	/// The value of the key, or null when the table has no such key.
	/// </summary>
	public string GetParamByKey(string key)
	{
		object value;
		return _params.TryGetValue(key, out value) ? value.ToString() : null;
	}
}
