/*
 * Opens a card's develop tab by handing the DevelopCard prefab path to the generic Show.
 */
using UnityEngine;

public class DevelopCardCtrl : CardInfoTab
{
	public static DevelopCardCtrl ShowDevelopCard(CardInfoBehaviour parentCtrl, Transform parentTr, CardModel cm, int addDepth)
	{
		return Show<DevelopCardCtrl>("ScenePrefabs/CardInfo/DevelopCard", parentCtrl, parentTr, cm, addDepth);
	}
}
