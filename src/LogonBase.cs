using System.Collections.Generic;
using DataResource;
using UnityEngine;

/// <summary>
/// The logon side of the client: which platform and channel it runs under.
/// </summary>
public class LogonBase
{
	public delegate void OnGetGameSvrSuccess(List<ServerInfoModel> servers);

	public static LogonBase inst = new LogonBase();

	public string platform = Application.platform.ToString();
	public string channelId = "default";
}
