using UnityEngine;

/// <summary>
/// Switches the current lineup: shows its name, a click moves on to the next lineup.
/// </summary>
public class SwitchCardGroupCtrl : MonoBehaviour
{
	public UILabel groupName;

	public SwitchCardGroupType type;

	public static SwitchCardGroupCtrl Show(Transform anchor, int addDepth, Vector3 pos, string layer, SwitchCardGroupType type, CallBackVoid onSwitch)
	{
		GameObject go = Common.InstantiateUnder("ScenePrefabs/cardEdit/SwitchCardGroup", anchor, addDepth);
		go.transform.localPosition = pos;
		Common.ChangeLayerTo(go.transform, layer);
		SwitchCardGroupCtrl ctrl = go.GetComponent<SwitchCardGroupCtrl>();
		ctrl.type = type;
		CardGroupModel current = CardSystem.GetInstance().CurrentCardList;
		ctrl.groupName.text = current == null ? string.Empty : current.name;
		return ctrl;
	}
}
