/*
 * Builds a fragment tile under an anchor. The tile is placed, scaled and moved to a layer, then
 * filled from the award and its resource entry.
 */
using UnityEngine;

/// <summary>
/// A fragment tile: the award's picture and name with its count.
/// </summary>
public class DebrisShopBgCtrl : MonoBehaviour
{
	public UISprite icon;
	public UILabel labelName;
	public UILabel labelNum;

	public static GameObject Show(AwardData award, Transform anchor, float scale, int addDepth, Vector3 pos, string layer)
	{
		GameObject go = Common.InstantiateUnder("ScenePrefabs/Shop/DebrisShopBg", anchor, addDepth);
		go.transform.localPosition = pos;
		go.transform.localScale = Vector3.one * scale;
		Common.ChangeLayerTo(go.transform, layer);
		DebrisShopBgCtrl ctrl = go.GetComponent<DebrisShopBgCtrl>();
		ResourceData rd = DataService.GetResourcesData(award.type, award.id);
		// When no resource entry exists for the award's type and id, the icon gets an empty sprite
		// name instead of throwing.
		ctrl.icon.spriteName = rd == null ? string.Empty : rd.img;
		ctrl.labelName.text = award.name;
		ctrl.labelNum.text = "x" + award.num;
		return go;
	}
}
