using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A treasure box holding awards; opening it shows them and closes the dialog it sits in.
/// </summary>
public class FinallyBoxAwardCtrl : MonoBehaviour
{
	public GameObject awardAnchor;

	public List<AwardData> awards;
	AwardElseDialogCtrl _dialog;

	public static GameObject Show(List<AwardData> awards, Transform anchor, Vector3 pos, int addDepth, AwardElseDialogCtrl dialog)
	{
		GameObject go = Common.InstantiateUnder("ScenePrefabs/LoginAward/FinallyBoxAward", anchor, addDepth);
		go.transform.localPosition = pos;
		FinallyBoxAwardCtrl ctrl = go.GetComponent<FinallyBoxAwardCtrl>();
		ctrl.awards = awards;
		ctrl._dialog = dialog;
		return go;
	}

	/// <summary>
	/// A click on the box lays its awards out; a second click closes the dialog.
	/// </summary>
	void OnClick()
	{
		if (awardAnchor.transform.childCount == 0)
		{
			AwardItemUICtrl.ShowGrid(awards, awardAnchor, 4, 120, 120, Common.GetMaxDepthOfChilds(gameObject), 0.8f);
		}
		else if (_dialog != null)
		{
			_dialog.DestroyThis();
		}
	}
}
