using UnityEngine;

/// <summary>
/// One team bonus a lineup has: its icon and name.
/// </summary>
public class TeamBonusItemCtrl : MonoBehaviour
{
	public UISprite icon;
	public UILabel teamName;

	public TeamBonusItemData data;

	public static TeamBonusItemCtrl showTeamAddItem(TeamBonusItemData data, Transform parent, int addDepth)
	{
		TeamBonusItemCtrl ctrl = Common.InstantiateUnder("BattlePrefabs/TeamBonusPre/TeamBonusItem", parent, addDepth).GetComponent<TeamBonusItemCtrl>();
		ctrl.data = data;
		ctrl.icon.spriteName = data.iconName;
		ctrl.teamName.text = data.teamName;
		return ctrl;
	}
}
