using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 图集控制
/// </summary>
public class AtlasCtrl 
{
	/// <summary>
	/// 图集缓存
	/// </summary>
	static List<Object> atlasCache = new List<Object>();
	
	/// <summary>
	/// 初始化
	/// </summary>
	public static void Init()
	{
	}
}
