/*
 * Opens a card's army tab by handing the CardArmy prefab path to the generic Show.
 */
using UnityEngine;

public class CardArmyCtrl : CardInfoTab
{
	public static CardArmyCtrl ShowArmy(CardInfoBehaviour parentCtrl, Transform parentTr, CardModel cm, int addDepth)
	{
		return Show<CardArmyCtrl>("ScenePrefabs/CardInfo/CardArmy", parentCtrl, parentTr, cm, addDepth);
	}
}
