using UnityEngine;

/// <summary>
/// Base of the screen parts that fill labels found by their path under a root.
/// </summary>
public class Controller : MonoBehaviour
{
	/// <summary>
	/// The object at the path under the root, or null.
	/// </summary>
	protected GameObject GetChild(GameObject root, string path)
	{
		Transform t = root.transform.Find(path);
		return t == null ? null : t.gameObject;
	}

	/// <summary>
	/// Sets the text of the label at the path under the root.
	/// </summary>
	protected void SetText(GameObject root, string path, string text)
	{
		GetChild(root, path).GetComponent<UILabel>().text = text;
	}
}
