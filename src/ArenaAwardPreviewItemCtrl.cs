using UnityEngine;

/// <summary>
/// One row of the arena award preview: the rank, its level range and its season awards.
/// </summary>
public class ArenaAwardPreviewItemCtrl : MonoBehaviour
{
	public UILabel rankName;
	public UILabel rankRange;
	public GameObject awardAnchor;

	public ArenaAwardPreviewData data;

	public static ArenaAwardPreviewItemCtrl ShowItem(Transform anchor, ArenaAwardPreviewData data, int addDepth)
	{
		GameObject go = Common.InstantiateUnder("ScenePrefabs/Arena/ArenaAwardPreviewItem", anchor, addDepth);
		// Named by the rank key, zero-padded, so the grid keeps the rank order.
		go.name = "ArenaAwardPreviewItem" + data.rankNum.ToString("0000");
		ArenaAwardPreviewItemCtrl ctrl = go.GetComponent<ArenaAwardPreviewItemCtrl>();
		ctrl.data = data;
		ctrl.rankName.text = "[" + data.bgColor + "]" + data.rankName + "[-]";
		ctrl.rankRange.text = data.lv_min + "-" + data.lv_max;
		AwardItemUICtrl.ShowGrid(AwardSystem.PreviewAwardsByNetString(data.awards), ctrl.awardAnchor, 4, 100, 100, addDepth, 0.6f);
		return ctrl;
	}
}
