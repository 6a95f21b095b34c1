using UnityEngine;

/// <summary>
/// A place the player can go to get more of an award; a click goes to that scene.
/// </summary>
public class AwardJumpItemCtrl : MonoBehaviour
{
	public UILabel descLabel;

	AwardDescCtrl _parent;
	public string forward;

	public static AwardJumpItemCtrl ShowItem(AwardDescCtrl parent, Transform anchor, string forward, string desc, int addDepth)
	{
		AwardJumpItemCtrl ctrl = Common.InstantiateUnder("ScenePrefabs/LoginAward/AwardJumpItem", anchor, addDepth).GetComponent<AwardJumpItemCtrl>();
		ctrl._parent = parent;
		ctrl.forward = forward;
		ctrl.descLabel.text = desc;
		return ctrl;
	}

	void OnClick()
	{
		_parent.OnCloseFrame();
		App.Forward((Scenes)System.Enum.Parse(typeof(Scenes), forward));
	}
}
