using UnityEngine;

/// <summary>
/// The arena's exchange of prestige for goods.
/// </summary>
public class DuiHuanCtrl : MonoBehaviour
{
	public UILabel shengwangLabel;

	public static DuiHuanCtrl ShowDuiHuanFrame(Transform parent)
	{
		DuiHuanCtrl ctrl = Common.InstantiateUnder("ScenePrefabs/Arena/DuiHuan", parent, 0).GetComponent<DuiHuanCtrl>();
		ctrl.shengwangLabel.text = RoleData.Own().GetOldReourcesByType(AwardType.Shengwang, 0).ToString();
		return ctrl;
	}
}
