using UnityEngine;

/// <summary>
/// Helpers shared by the screens.
/// </summary>
public class Common
{
	public delegate void SafeFunc();

	/// <summary>
	/// Runs the function; an exception in it is logged instead of thrown.
	/// </summary>
	public static void SafeCall(SafeFunc func)
	{
		try
		{
			func();
		}
		catch (System.Exception e)
		{
			Debug.LogError(e.ToString());
		}
	}

	/// <summary>
	/// Puts the object and everything under it on the named layer.
	/// </summary>
	public static void ChangeLayerTo(Transform trans, string layerName)
	{
		trans.gameObject.layer = LayerMask.NameToLayer(layerName);
		for (int i = 0; i < trans.childCount; i++)
		{
			ChangeLayerTo(trans.GetChild(i), layerName);
		}
	}

	/// <summary>
	/// Destroys every child of the object but those named in exceptNames; immediately, or at the end of
	/// the frame.
	/// </summary>
	public static void ClearAllOldContents(Transform trans, bool immediately = false, string[] exceptNames = null)
	{
		for (int i = trans.childCount - 1; i >= 0; i--)
		{
			GameObject child = trans.GetChild(i).gameObject;
			if (exceptNames != null && System.Array.IndexOf(exceptNames, child.name) >= 0)
			{
				continue;
			}
			if (immediately)
			{
				Object.DestroyImmediate(child);
			}
			else
			{
				Object.Destroy(child);
			}
		}
	}

	/// <summary>
	/// A copy of the prefab at the path under the parent, at its origin and unit scale, its widgets
	/// raised by addDepth.
	/// </summary>
	public static GameObject InstantiateUnder(string path, Transform parent, int addDepth)
	{
		GameObject go = Object.Instantiate(Resources.Load(path)) as GameObject;
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		AddDepthOfChilds(go, addDepth);
		return go;
	}

	/// <summary>
	/// The length of a text where a letter, digit or other ASCII sign counts half and any other
	/// character one: "Army" is 2, a name of eight Chinese characters 8.
	/// </summary>
	public static float GetLengthDistinguishEnglish(string text)
	{
		float length = 0f;
		foreach (char c in text)
		{
			length += c < 128 ? 0.5f : 1f;
		}
		return length;
	}

	/// <summary>
	/// Replaces the signs the server's strings are split on (';', ',', '#', '%', '|') with '_'.
	/// </summary>
	public static string ReplaceSpecialChars(string text)
	{
		return System.Text.RegularExpressions.Regex.Replace(text, "[;,#%|]", "_");
	}

	/// <summary>
	/// Takes out line breaks and other control characters.
	/// </summary>
	public static string ChangeOffString(string text)
	{
		return System.Text.RegularExpressions.Regex.Replace(text, @"\p{C}", string.Empty);
	}

	/// <summary>
	/// Milliseconds of game time.
	/// </summary>
	public static int Tick
	{
		get { return (int)(Time.realtimeSinceStartup * 1000f); }
	}

	public static int GetMaxRebirthTimes()
	{
		return int.Parse(ConfigSystem.GetInstance().GetParamByKey("max_rebirth_times"));
	}

	public static int GetMaxActiveSkillLv()
	{
		return int.Parse(ConfigSystem.GetInstance().GetParamByKey("max_active_skill_lv"));
	}

	/// <summary>
	/// The troop kind's entry of army.json: its name.
	/// </summary>
	public static ResourceData GetCampDataWithoutLv(int cardKindSmall)
	{
		var table = DataService.GetData("army.json") as System.Collections.Generic.Dictionary<string, object>;
		var dic = table[cardKindSmall.ToString()] as System.Collections.Generic.Dictionary<string, object>;
		ResourceData data = new ResourceData();
		data.name = dic["name"].ToString();
		return data;
	}

	/// <summary>
	/// Sends the edited lineups of the kind to the server, then calls back.
	/// </summary>
	public static void JudgeAndCommitGroup(GroupModelType groupType, CallBackVoid cb)
	{
		CardHelper.StructTempAndModifiedCardList(groupType);
		if (cb != null)
		{
			cb();
		}
	}

	/// <summary>
	/// True when the text is not empty and holds only English letters and digits.
	/// </summary>
	public static bool JudgeNumberAndChar(string text)
	{
		return System.Text.RegularExpressions.Regex.IsMatch(text ?? "", "^[A-Za-z0-9]+$");
	}

	/// <summary>
	/// Raises the depth of every widget under the object, inactive ones too.
	/// </summary>
	public static void AddDepthOfChilds(GameObject go, int addDepth)
	{
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
		{
			w.depth += addDepth;
		}
	}

	/// <summary>
	/// The greatest depth of the widgets under the object, 0 when it has none.
	/// </summary>
	public static int GetMaxDepthOfChilds(GameObject go)
	{
		int max = 0;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
		{
			max = Mathf.Max(max, w.depth);
		}
		return max;
	}

	/// <summary>
	/// The whole numbers of a text separated by commas, semicolons, '#' or '|'; "1,5,2;3" gives 1, 5, 2, 3.
	/// </summary>
	public static System.Collections.Generic.List<int> ParsingString(string text)
	{
		var list = new System.Collections.Generic.List<int>();
		foreach (string part in (text ?? "").Split(',', ';', '#', '|'))
		{
			if (part.Trim().Length > 0)
			{
				list.Add(int.Parse(part.Trim()));
			}
		}
		return list;
	}
}
