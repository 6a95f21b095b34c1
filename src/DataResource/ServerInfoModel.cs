/*
 * Holds server descriptions: the login server, read from the logon_server.json data, and the game
 * servers, fetched asynchronously and kept in a static list sorted by orderNum with the highest
 * first. GetGameServerById searches only that list, so it finds nothing until InitGameSvrInfo's
 * response has arrived. ResultModel is a separate result wrapper.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using DataResource;

namespace DataResource
{
	public class ResultModel : Model
	{
		public int count;
		public bool ret;
		public object[] data;
		
		public ResultModel(bool ret, object[] data, int count)
		{
			this.ret = ret;
			this.data = data;
			this.count = count;
		}
		
		public string ToJson()
		{
			// Returns "True" or "False"; data and count are left out.
			return ret.ToString();
		}
	}
	
	public class ServerInfoModel
	{
		public int id;
		public string name;
		public string ip;
		public int port;
		public string number;
		public int orderNum;
		public int serverSymbol;
		public int serverStatus;
		
		private static ServerInfoModel userServer;
		
		public string svrName
		{
			get
			{
				// For example, number "3" and name "East" give "3:East".
				return number + ":" + name;
			}
		}
		
		public ServerInfoModel()
		{
		}
		
		public ServerInfoModel(int id, string number, string name, string ip, int port, int orderNum, int serverSymbol, int serverStatus)
		{
			this.id = id;
			this.name = name;
			this.ip = ip;
			this.port = port;
			this.number = number;
			this.serverSymbol = serverSymbol;
			this.serverStatus = serverStatus;
			this.orderNum = orderNum;
			Debug.Log("id:" + id + " name:" + name + " ip:" + ip + " port:" + port);
		}


		private static List<ServerInfoModel> _allSvrs = new List<ServerInfoModel>();
		
		public static ServerInfoModel UserServer
		{
			get
			{
				if (userServer == null)
				{
					// Loaded on first access and cached until Reset clears it.
					userServer = initUserServerInfo();
				}
				return userServer;
			}
		}
		
		public static void Reset()
		{
			userServer = null;
		}

		private static ServerInfoModel initUserServerInfo()
		{
			Dictionary<string, object> svrDic = DataService.GetData("logon_server.json") as Dictionary<string, object>;
			
			int id = 0;
			string ip = string.Empty;
			int port = 0;
			foreach(KeyValuePair<string, object> item in svrDic)
			{
				Dictionary<string, object> dicSegment = item.Value as Dictionary<string, object>;
				
				id = int.Parse(item.Key);
				ip = dicSegment["ip"].ToString();
				port = int.Parse(dicSegment["port"].ToString());
				
				// Only the first dictionary entry is used, and its key becomes the id.
				break;
			}
			
			Debug.Log("getLoginServerInfo: id:" + id + " ip:" + ip + " port:" + port);
			
			//登陆服的serverInfoModel
			ServerInfoModel svr = new ServerInfoModel(id, "Login1", "Login1", ip, port, 0, 0, 1);
			return svr;
		}

		/// <summary>
		/// 初始化所有的游戏服务器
		/// </summary>
		public static void InitGameSvrInfo(LogonBase.OnGetGameSvrSuccess fSuccess, CallBackString fFailed)
		{
			// Cleared before the request is sent, so the list stays empty until the response
			// arrives.
			_allSvrs.Clear();
			Dictionary<string, object> dicPack = new Dictionary<string, object>();
			DataHelper.GetInstance().SendDataAsync(1, 30, dicPack, false, delegate(ushort m, ushort s, Dictionary<string, object> dicRst) {
				if(dicRst != null)
				{
				foreach (string segmentId in dicRst.Keys)
				{
					var svrInfo = dicRst[segmentId] as Dictionary<string, object>;

					int id = int.Parse(segmentId);
					string number = (string)svrInfo["number"];
					string ip = (string)svrInfo["ip"];
					string name = (string)svrInfo["name"];
					// The port arrives boxed as a long, so it is unboxed as long before narrowing
					// to int.
					int port = (int)(long)svrInfo["port"];
					int segment_label = int.Parse(svrInfo["server_label"].ToString());
					int serverStatus = int.Parse(svrInfo["server_status"].ToString());
					int orderNum = 0;
					// order_num is optional and defaults to 0.
					if (svrInfo.ContainsKey("order_num"))
						orderNum = int.Parse(svrInfo["order_num"].ToString());
					_allSvrs.Add(new ServerInfoModel(id, number, name, ip, port, orderNum, segment_label, serverStatus));
				}
				_allSvrs.Sort(SortByOrderNumDesc);
				}
				// fSuccess also runs when the response is null, and then it receives the empty
				// list.
				if (fSuccess != null)
				{
					fSuccess(_allSvrs);
				}},
			 () => {
				if (fFailed != null)
				{
					fFailed(Strings._(Strings.GetSvrListError));
				}
			});
		}

		public static int SortByOrderNumDesc(ServerInfoModel a, ServerInfoModel b)
		{
			// Sorts in descending order; for example, orderNum 5, 2, 9 becomes 9, 5, 2. List.Sort
			// is not stable, so servers with equal orderNum can come out in any order.
			if (a.orderNum > b.orderNum)
				return -1;
			if (a.orderNum < b.orderNum)
				return 1;
			return 0;
		}

		public static ServerInfoModel GetGameServerById(int id, bool getDefaultIfNull)
		{
			if (_allSvrs.Count == 0)
			{
				Debug.Log("服务器未加载！");
				return null;
			}
			ServerInfoModel svrInfo = null;
			foreach (ServerInfoModel item in _allSvrs)
			{
				if (id == item.id)
				{
					svrInfo = item;
					break;
				}
			}
			
			if (svrInfo == null)
			{
				Debug.Log("Can Not Get Game Server By id = [" + id + "]");
				// The fallback is the first list entry, which after sorting is the server with the
				// highest orderNum.
				if (getDefaultIfNull && _allSvrs.Count > 0)
				{
					Debug.Log("select a default svr!");
					svrInfo = _allSvrs[0];
				}
			}
			return svrInfo;
		}
	}
}
