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

	/// <summary>
	/// The badge of the dialogs: a level past the last shows nothing.
	/// </summary>
	public static VipLvCtrl ShowVip2(Transform anchor, int addDepth, bool isBig, int vipLevel, string layer = "Default")
	{
		VipLvCtrl vip = ShowVip(anchor, addDepth, isBig, vipLevel, layer);
		vip.gameObject.SetActive(vipLevel <= int.Parse(ConfigSystem.GetInstance().GetParamByKey("vipCount")));
		return vip;
	}
}
