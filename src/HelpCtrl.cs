using UnityEngine;

/// <summary>
/// The help window: a page of help by its id, or a help prefab of its own.
/// </summary>
public class HelpCtrl : MonoBehaviour
{
	public UILabel title;
	public int helpId;

	/// <summary>
	/// Opens the help page helpId, or with isOwnPrefab the prefab at prefabPath, in a dialog frame at
	/// the given scale and offset; returns the page, null for a prefab of its own.
	/// </summary>
	public static HelpCtrl GetInstance(bool isOwnPrefab, string prefabPath, int id, float scale = 1f, bool canClose = true, string titleText = "", float x = 0f, float y = 0f)
	{
		CommonDialogFrameCtrl frame = CommonDialogFrameCtrl.ShowFrame(isOwnPrefab ? prefabPath : "ScenePrefabs/Common/Help", scale, 500, true, x, y, 0f);
		frame.canClose = canClose;
		HelpCtrl help = frame.GetComponentInChildren<HelpCtrl>();
		if (help != null)
		{
			help.helpId = id;
			help.title.text = titleText;
		}
		return help;
	}
}
