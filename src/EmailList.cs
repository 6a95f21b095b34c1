using System.Collections.Generic;

/// <summary>
/// One mail of the server's mail list: its key and the dictionary the server sent under it.
/// </summary>
public class EmailList
{
	public string key;
	public Dictionary<string, object> data;

	public EmailList(string key, Dictionary<string, object> data)
	{
		this.key = key;
		this.data = data;
	}
}
