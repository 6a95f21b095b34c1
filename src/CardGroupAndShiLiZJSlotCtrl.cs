using UnityEngine;

/// <summary>
/// A card slot of a lineup, locked until the player reaches its level.
/// </summary>
public class CardGroupAndShiLiZJSlotCtrl : MonoBehaviour
{
	public int openLv;

	public bool isSlotLocked(bool showTip)
	{
		bool locked = RoleData.Own().Lv < openLv;
		if (locked && showTip)
		{
			AlertManager.ShowMini(Strings.SlotLocked.Replace("#", openLv.ToString()));
		}
		return locked;
	}
}
