/*
 * Opens a card's refresh-skill tab by handing the RefreshSkillCard prefab path to the generic
 * Show.
 */
using UnityEngine;

public class RefreshSkillCardCtrl : CardInfoTab
{
	public static RefreshSkillCardCtrl ShowRefreshSkillCard(CardInfoBehaviour parentCtrl, Transform parentTr, CardModel cm, int addDepth)
	{
		return Show<RefreshSkillCardCtrl>("ScenePrefabs/CardInfo/RefreshSkillCard", parentCtrl, parentTr, cm, addDepth);
	}
}
