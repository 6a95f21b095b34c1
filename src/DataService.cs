using UnityEngine;

/// <summary>
/// Reads the config tables shipped in Resources.
/// </summary>
public class DataService
{
	static System.Collections.Generic.Dictionary<string, object> _tables = new System.Collections.Generic.Dictionary<string, object>();

	/// <summary>
	/// The parsed JSON of a table file such as "logon_server.json", parsed once and kept; null when
	/// there is no such file.
	/// </summary>
	public static object GetData(string fileName)
	{
		object table;
		if (_tables.TryGetValue(fileName, out table))
		{
			return table;
		}
		string path = fileName.EndsWith(".json") ? fileName.Substring(0, fileName.Length - 5) : fileName;
		TextAsset asset = Resources.Load<TextAsset>(path);
		if (asset == null)
		{
			Debug.LogError("no data file " + fileName);
			return null;
		}
		table = EDJson.Json.Deserialize(asset.text);
		_tables[fileName] = table;
		return table;
	}

	/// <summary>
	/// The resources.json entry of a resource kind and id; a kind whose table has one entry for
	/// every id (the currencies) uses entry "0". Null when the table has neither.
	/// </summary>
	public static ResourceData GetResourcesData(AwardType type, int id)
	{
		var table = GetData("resources.json") as System.Collections.Generic.Dictionary<string, object>;
		object kinds;
		if (!table.TryGetValue(((int)type).ToString(), out kinds))
		{
			return null;
		}
		var entries = kinds as System.Collections.Generic.Dictionary<string, object>;
		object entry;
		if (!entries.TryGetValue(id.ToString(), out entry) && !entries.TryGetValue("0", out entry))
		{
			return null;
		}
		var dic = entry as System.Collections.Generic.Dictionary<string, object>;
		ResourceData data = new ResourceData();
		data.name = Field(dic, "name");
		data.desc = Field(dic, "desc");
		data.img = Field(dic, "img");
		data.forward = Field(dic, "forward");
		data.forwardDesc = Field(dic, "forward_desc");
		data.param = Field(dic, "param");
		return data;
	}

	static string Field(System.Collections.Generic.Dictionary<string, object> dic, string key)
	{
		return dic.ContainsKey(key) ? dic[key].ToString() : string.Empty;
	}
}
