/*
 * Creates the guard panel under a parent, records its guard type and fills its grid with the
 * current lineup.
 */
using UnityEngine;

/// <summary>
/// The lineup guarding a place while the player is away.
/// </summary>
public class GuardCardCtrl : MonoBehaviour
{
	public GameObject cardsGrid;

	public GuardCardground.GuardType type;

	public static GuardCardCtrl ShowGuardCard(GuardCardground.GuardType type, Transform parent, int addDepth)
	{
		GuardCardCtrl ctrl = Common.InstantiateUnder("ScenePrefabs/Arena/GuardCard", parent, addDepth).GetComponent<GuardCardCtrl>();
		ctrl.type = type;
		CardGroupModel current = CardSystem.GetInstance().CurrentCardList;
		// With no current list the grid stays empty; otherwise it gets a copy of the group's
		// cards.
		if (current != null)
		{
			LoadCardGrid.ShowSimpleCardGrid(current, new System.Collections.Generic.List<CardModel>(current.cm), ctrl.cardsGrid, 0.6f, addDepth, 5, 80, 0);
		}
		return ctrl;
	}
}
