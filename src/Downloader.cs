using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Talks to the center server over http. Its address comes from center_server.json; the environment
/// variable CENTER_SERVER_PORT moves the port.
/// </summary>
public class Downloader : MonoBehaviour
{
	public delegate void OnCenterSuccess(Dictionary<string, object> dicRst);
	public delegate void OnCenterFailed(string err);

	static Downloader _inst = null;

	public static Downloader inst
	{
		get
		{
			if (_inst == null)
			{
				GameObject go = new GameObject("Downloader");
				DontDestroyOnLoad(go);
				_inst = go.AddComponent<Downloader>();
			}
			return _inst;
		}
	}

	public static string CenterUrl
	{
		get
		{
			Dictionary<string, object> cfg = DataService.GetData("center_server.json") as Dictionary<string, object>;
			string port = Environment.GetEnvironmentVariable("CENTER_SERVER_PORT");
			if (string.IsNullOrEmpty(port))
			{
				port = cfg["port"].ToString();
			}
			return "http://" + cfg["ip"] + ":" + port + cfg["path"];
		}
	}

	/// <summary>
	/// Posts the dictionary as JSON to the center; its JSON reply reaches success, an http error or a
	/// reply that is not a JSON object reaches failed.
	/// </summary>
	public void wwwPostCenter(Dictionary<string, object> dic, OnCenterSuccess success, OnCenterFailed failed)
	{
		byte[] body = System.Text.Encoding.UTF8.GetBytes(EDJson.Json.Serialize(dic));
		var headers = new Dictionary<string, string>();
		headers["Content-Type"] = "application/json";
		StartCoroutine(Post(new WWW(CenterUrl, body, headers), success, failed));
	}

	IEnumerator Post(WWW www, OnCenterSuccess success, OnCenterFailed failed)
	{
		yield return www;
		Dictionary<string, object> rst = null;
		if (string.IsNullOrEmpty(www.error))
		{
			rst = EDJson.Json.Deserialize(www.text) as Dictionary<string, object>;
		}
		if (rst == null)
		{
			string err = string.IsNullOrEmpty(www.error) ? "bad reply" : www.error;
			Debug.LogError("center: " + err);
			if (failed != null)
			{
				failed(err);
			}
			yield break;
		}
		if (success != null)
		{
			success(rst);
		}
	}
}
