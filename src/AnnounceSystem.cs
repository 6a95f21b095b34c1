/*
 * Queues announcement strings in one linked list that callers read one at a time through a lazily
 * created singleton. One-time messages go to the front with a count of 1 and leave the queue once
 * shown. Circular messages, built from a JSON array, carry a count of -1 and are rotated to the
 * back each time they are shown. RefreshCircleMsgs rebuilds the circular set only when its JSON
 * text changes, and each public method locks on the instance so writers and the reader can run on
 * different threads.
 */
using System.Collections.Generic;
using UnityEngine;
using EDJson;

//公告系统
public class AnnounceSystem
{
		static AnnounceSystem _instance = null;
		static object _lockSingleton = new object();
		public static AnnounceSystem GetInstance()
		{
				//双check + lock_for_use_of_multithread
				if (_instance == null){
						lock (_lockSingleton){
								if (_instance == null){
										_instance = new AnnounceSystem();
								}
						}
				}
				return _instance;
		}

		class MsgNode
		{
		
				public string msg;
				/// <summary>
				/// Remaining number of shows; -1 marks a circular message that is never used up.
				/// </summary>
				public int times;
		
				public MsgNode(string _msg, int _times)
				{
						msg = _msg;
						times = _times;
				}
		}

		public void AddMsgToShowOneTime(string msg)
		{
				lock (this){
						// Passing true puts the message at the front, so the next GetNextMsg
						// returns it ahead of anything already queued.
						AddMsg(msg, 1, true);
				}
		}

		string _lastCircleJson = null;

		public void RefreshCircleMsgs(string jsonMsgs)
		{
				lock (this){
						// An identical string returns early, so repeated refreshes with the same
						// data keep the current rotation instead of rebuilding it.
						if (_lastCircleJson == jsonMsgs){
								return;
						}
						_lastCircleJson = jsonMsgs;
						ClearCircleMsgs();
						AddCircleMsgs(jsonMsgs);
				}
		}

		//清空循环显示公告
		public void ClearCircleMsgs()
		{
				lock (this){
						// Matches are collected first because removing from a LinkedList while a
						// foreach runs over it throws InvalidOperationException.
						LinkedList<MsgNode> removeTemp = new LinkedList<MsgNode>();
						foreach (MsgNode item in _msgLink){
								if (item.times == -1){
										removeTemp.AddLast(item);
								}
						}


						foreach (MsgNode item in removeTemp){
								_msgLink.Remove(item);
						}
				}
		}


		void AddMsg(string msg, int times, bool isFirstOrLast)
		{
				MsgNode node = new MsgNode(msg, times);
				if (isFirstOrLast){
						_msgLink.AddFirst(node);
				}
				else{
						_msgLink.AddLast(node);
				}
		}

		void AddCircleMsgs(string jsonMsgs)
		{
				// jsonMsgs must be a JSON array; its elements are joined with runs of spaces and
				// the line is then tripled, so ["a","b"] becomes "a…b…a…b…a…b" in one node.
				List<object> olist = Json.Deserialize(jsonMsgs) as List<object>;
				string retMsg = string.Empty;
				for (int i = 0; i < olist.Count; i++){
						retMsg += olist[i].ToString();
						if (i != olist.Count - 1){
								retMsg += "             ";
						}
				}
				retMsg = retMsg + "             " + retMsg + "             " + retMsg;
				AddMsg(retMsg, -1, false);
		}


		LinkedList<MsgNode> _msgLink = new LinkedList<MsgNode>();

		//有无符合要求的公告
		public bool HasMoreMsgs()
		{
				lock (this){
						if (_msgLink.Count == 0){
								return false;
						}
						return true;
				}
		}

		public string GetNextMsg()
		{
				lock (this){
						string retMsg = null;
						if (_msgLink.Count != 0){
								// Example: a node with times 2 is returned, drops to 1 and moves
								// to the back; the next time it reaches the front it is returned
								// again and removed. An empty queue returns null.
								MsgNode firstNode = _msgLink.First.Value;
								int times = firstNode.times;
								if (times == -1){ //无限循环
										retMsg = firstNode.msg;
										_msgLink.AddLast(firstNode);
										_msgLink.RemoveFirst();
								}
								else{ //有限次数循环
										retMsg = firstNode.msg;
										firstNode.times--;
										if (firstNode.times == 0){
												_msgLink.RemoveFirst();
										}
										else{
												_msgLink.AddLast(firstNode);
												_msgLink.RemoveFirst();
										}
								}
						}
						else{
						}
						return retMsg;
				}
		}
}
