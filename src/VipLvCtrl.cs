using UnityEngine;

/// <summary>
/// A VIP badge with the player's VIP level.
/// </summary>
public class VipLvCtrl : MonoBehaviour
{
	public UILabel vipLabel;

	public static VipLvCtrl ShowVip(Transform anchor, int addDepth, bool isBig, int vipLevel, string layer = "Default")
	{
		GameObject go = Common.InstantiateUnder("ScenePrefabs/Common/VipLv", anchor, addDepth);
		if (isBig)
		{
			go.transform.localScale = Vector3.one * 1.5f;
		}
		Common.ChangeLayerTo(go.transform, layer);
		VipLvCtrl vip = go.GetComponent<VipLvCtrl>();
		vip.vipLabel.text = "VIP" + vipLevel;
		return vip;
	}
}
