/*
 * Opens a card's rebirth tab by handing the RebirthCard prefab path to the generic Show.
 */
using UnityEngine;

public class RebirthCardCtrl : CardInfoTab
{
	public static RebirthCardCtrl ShowRebirthCard(CardInfoBehaviour parentCtrl, Transform parentTr, CardModel cm, int addDepth)
	{
		return Show<RebirthCardCtrl>("ScenePrefabs/CardInfo/RebirthCard", parentCtrl, parentTr, cm, addDepth);
	}
}
