using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds an asset by its file name in any folder of the resources.
/// </summary>
public class ResourceLoader
{
	static List<Object> _all = null;

	/// <summary>
	/// The first asset of that name and type, or null; logIfMissing logs a miss.
	/// </summary>
	public static Object LoadFromAll(string name, System.Type type, bool logIfMissing)
	{
		if (_all == null)
		{
			_all = new List<Object>(Resources.LoadAll("", typeof(Object)));
		}
		foreach (Object o in _all)
		{
			if (o.name == name && type.IsInstanceOfType(o))
			{
				return o;
			}
		}
		if (logIfMissing)
		{
			Debug.LogError("no resource " + name);
		}
		return null;
	}
}
