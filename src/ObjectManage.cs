using UnityEngine;

/// <summary>
/// Finds the scene's base objects (the UI root "Panel" and the like) and the marked objects under them.
/// </summary>
public class ObjectManage
{
	public static GameObject GetBaseObject(string name)
	{
		return GameObject.Find(name);
	}

	/// <summary>
	/// The object of that name anywhere under the UI root, active or not; null when there is none.
	/// </summary>
	public static GameObject GetMarkObject(string name)
	{
		GameObject root = GetBaseObject("Panel");
		if (root == null)
		{
			return null;
		}
		Transform found = FindInChildren(root.transform, name);
		return found == null ? null : found.gameObject;
	}

	static Transform FindInChildren(Transform parent, string name)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			if (child.name == name)
			{
				return child;
			}
			Transform found = FindInChildren(child, name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}
}
