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
	/// Destroys every child of the object.
	/// </summary>
	public static void ClearAllOldContents(Transform trans)
	{
		for (int i = 0; i < trans.childCount; i++)
		{
			Object.Destroy(trans.GetChild(i).gameObject);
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
