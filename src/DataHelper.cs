using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DataResource;
using UnityEngine;

/// <summary>
/// The connection to the game server. Each request is one line of JSON, {"id", "cmd", "data"}, where cmd
/// is "main/sub", "common/" and the request kind, or an rpc name; the server answers one line,
/// {"id", "ok", "data"} or {"id", "ok": false, "error"}. Replies are read on a background thread and handed
/// to the callbacks in Update, on the main thread. The address is the logon server of
/// logon_server.json; the environment variable LOGON_SERVER_PORT moves the port.
/// </summary>
public class DataHelper : MonoBehaviour
{
	public delegate void OnSuccess(ushort main, ushort sub, Dictionary<string, object> rst);
	public delegate void OnFailed();
	public delegate void OnRpcBack(string name, Dictionary<string, object> rst);

	public const float timeoutSeconds = 10f;

	class Pending
	{
		public string cmd;
		public ushort main;
		public ushort sub;
		public bool showLoading;
		public bool quiet;
		public OnSuccess success;
		public OnFailed failed;
		public DateTime sentAt;
	}

	static DataHelper _instance = null;

	TcpClient _client;
	StreamWriter _writer;
	int _nextId = 0;
	readonly Dictionary<int, Pending> _pending = new Dictionary<int, Pending>();
	readonly Queue<Dictionary<string, object>> _replies = new Queue<Dictionary<string, object>>();

	public static DataHelper GetInstance()
	{
		if (_instance == null)
		{
			GameObject go = new GameObject("DataHelper");
			DontDestroyOnLoad(go);
			_instance = go.AddComponent<DataHelper>();
		}
		return _instance;
	}

	bool IsConnected
	{
		get { return _client != null && _client.Connected; }
	}

	/// <summary>
	/// Connects to the logon server unless connected, then calls back; a failed connection logs the
	/// error and doesn't call back.
	/// </summary>
	public void JudgeConnectLogonSvr(CallBackVoid cb)
	{
		if (Connect() && cb != null)
		{
			cb();
		}
	}

	bool Connect()
	{
		if (IsConnected)
		{
			return true;
		}
		ServerInfoModel svr = ServerInfoModel.UserServer;
		string envPort = Environment.GetEnvironmentVariable("LOGON_SERVER_PORT");
		int port = string.IsNullOrEmpty(envPort) ? svr.port : int.Parse(envPort);
		try
		{
			_client = new TcpClient();
			_client.Connect(svr.ip, port);
		}
		catch (SocketException e)
		{
			Debug.LogError("can not connect to " + svr.ip + ":" + port + ": " + e.Message);
			_client = null;
			return false;
		}
		NetworkStream stream = _client.GetStream();
		_writer = new StreamWriter(stream, new UTF8Encoding(false));
		_writer.AutoFlush = true;
		var reader = new StreamReader(stream, Encoding.UTF8);
		var thread = new Thread(() => ReadReplies(reader));
		thread.IsBackground = true;
		thread.Start();
		return true;
	}

	void ReadReplies(StreamReader reader)
	{
		try
		{
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				var reply = EDJson.Json.Deserialize(line) as Dictionary<string, object>;
				if (reply != null)
				{
					lock (_replies)
					{
						_replies.Enqueue(reply);
					}
				}
			}
		}
		catch (IOException)
		{
		}
		catch (ObjectDisposedException)
		{
		}
	}

	/// <summary>
	/// Sends a request; the reply reaches success with its ids, an error reply, a lost connection or no
	/// reply in time reaches failed.
	/// </summary>
	public void SendDataAsync(ushort main, ushort sub, Dictionary<string, object> data, bool showLoading, OnSuccess success, OnFailed failed = null)
	{
		Send(main + "/" + sub, main, sub, data, showLoading, success, failed, false);
	}

	public void RequestCommon(CommonReqType type, bool showLoading, string param, OnSuccess success, OnFailed failed = null, bool quiet = false)
	{
		var data = new Dictionary<string, object>();
		data["param"] = param;
		Send("common/" + type, 0, 0, data, showLoading, success, failed, quiet);
	}

	/// <summary>
	/// Sends a common request whose reply nobody waits for.
	/// </summary>
	public void RequestCommonWithoutBack(CommonReqType type, string param)
	{
		RequestCommon(type, false, param, null, null, true);
	}

	public static void Rpc(string name, Dictionary<string, object> data, OnRpcBack back)
	{
		GetInstance().Send(name, 0, 0, data, false, (m, s, rst) =>
		{
			if (back != null)
			{
				back(name, rst);
			}
		}, null, false);
	}

	void Send(string cmd, ushort main, ushort sub, Dictionary<string, object> data, bool showLoading, OnSuccess success, OnFailed failed, bool quiet)
	{
		var p = new Pending { cmd = cmd, main = main, sub = sub, showLoading = showLoading, quiet = quiet, success = success, failed = failed, sentAt = DateTime.UtcNow };
		int id = ++_nextId;
		if (!Connect())
		{
			Fail(p, "not connected");
			return;
		}
		_pending[id] = p;
		if (showLoading)
		{
			AlertManager.ShowLoading(true);
		}
		var msg = new Dictionary<string, object>();
		msg["id"] = id;
		msg["cmd"] = cmd;
		msg["data"] = data ?? new Dictionary<string, object>();
		try
		{
			_writer.WriteLine(EDJson.Json.Serialize(msg));
		}
		catch (IOException e)
		{
			_pending.Remove(id);
			Close();
			Fail(p, e.Message);
		}
	}

	void Update()
	{
		while (true)
		{
			Dictionary<string, object> reply;
			lock (_replies)
			{
				if (_replies.Count == 0)
				{
					break;
				}
				reply = _replies.Dequeue();
			}
			int id = Convert.ToInt32(reply["id"]);
			Pending p;
			if (!_pending.TryGetValue(id, out p))
			{
				continue;
			}
			_pending.Remove(id);
			Done(p);
			if (true.Equals(reply["ok"]))
			{
				if (p.success != null)
				{
					p.success(p.main, p.sub, reply["data"] as Dictionary<string, object>);
				}
			}
			else
			{
				Fail(p, reply.ContainsKey("error") ? reply["error"].ToString() : "error");
			}
		}
		foreach (int id in new List<int>(_pending.Keys))
		{
			Pending p = _pending[id];
			if (!IsConnected || (DateTime.UtcNow - p.sentAt).TotalSeconds > timeoutSeconds)
			{
				_pending.Remove(id);
				Done(p);
				Fail(p, IsConnected ? "timeout" : "connection lost");
			}
		}
	}

	void Done(Pending p)
	{
		if (p.showLoading)
		{
			AlertManager.ShowLoading(false);
		}
	}

	void Fail(Pending p, string err)
	{
		if (!p.quiet)
		{
			Debug.LogError("request " + p.cmd + " failed: " + err);
		}
		if (p.failed != null)
		{
			p.failed();
		}
	}

	void Close()
	{
		if (_client != null)
		{
			_client.Close();
			_client = null;
		}
	}

	void OnDestroy()
	{
		Close();
	}
}
