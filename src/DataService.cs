using UnityEngine;

/// <summary>
/// Reads the config tables shipped in Resources.
/// </summary>
public class DataService
{
	/// <summary>
	/// The parsed JSON of a table file such as "logon_server.json"; null when there is no such file.
	/// </summary>
	public static object GetData(string fileName)
	{
		string path = fileName.EndsWith(".json") ? fileName.Substring(0, fileName.Length - 5) : fileName;
		TextAsset asset = Resources.Load<TextAsset>(path);
		if (asset == null)
		{
			Debug.LogError("no data file " + fileName);
			return null;
		}
		return EDJson.Json.Deserialize(asset.text);
	}
}
