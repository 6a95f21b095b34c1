using UnityEngine;

/// <summary>
/// The help window: one page of help text, by its id.
/// </summary>
public class HelpCtrl : MonoBehaviour
{
	public UILabel title;
	public int helpId;

	public static HelpCtrl GetInstance(bool isInBattle, string titleText, int id, float scale, bool canClose)
	{
		CommonDialogFrameCtrl frame = CommonDialogFrameCtrl.ShowFrame("ScenePrefabs/Common/Help", scale, 500);
		frame.canClose = canClose;
		HelpCtrl help = frame.GetComponentInChildren<HelpCtrl>();
		help.helpId = id;
		help.title.text = titleText;
		return help;
	}
}
