using UnityEngine;

/// <summary>
/// A card slot of a lineup, locked until the player reaches its level.
/// </summary>
public class CardGroupAndShiLiZJSlotCtrl : MonoBehaviour
{
	public int openLv;
	public int slotIndex;

	public bool isSlotLocked(bool showTip)
	{
		bool locked = RoleData.Own().Lv < openLv;
		if (locked && showTip)
		{
			AlertManager.ShowMini(Strings.SlotLocked.Replace("#", openLv.ToString()));
		}
		return locked;
	}

	/// <summary>
	/// A card let go over an open slot takes the slot in the lineup edited, and the scene's lineup view
	/// is refreshed.
	/// </summary>
	void OnDrop(GameObject dropped)
	{
		if (isSlotLocked(true))
		{
			return;
		}
		Scenes scene = SceneManager.GetInstance().CurSceneCmd;
		GroupModelType type = scene == Scenes.ShiLiCardGroupEdit ? GroupModelType.ShiLi : scene == Scenes.KuaFuCardGroupEdit ? GroupModelType.KuaFu : GroupModelType.Nomal;
		CardModel cm = dropped.GetComponent<LoadCardBase>().cm;
		CardHelper.GetEditGroup(type).cm[slotIndex] = cm;
		CardDragDelegate.GetInstance().OnTempCardGroupChanged(cm, true);
	}
}
