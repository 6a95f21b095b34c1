using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fills the card bar with a list of cards, one card each, side by side.
/// </summary>
public class CardsSlideBarRefresh : MonoBehaviour
{
	public GameObject slideCards;
	public float interX = 200f;

	public void ReLoad(List<CardModel> cards)
	{
		Common.ClearAllOldContents(slideCards.transform, true);
		for (int i = 0; i < cards.Count; i++)
		{
			LoadCard.ShowCard(null, cards[i], slideCards, new Vector3(interX * i, 0f, 0f), 1f, 0);
		}
		SlideCards.JudgeAndRefreshCardsInfoList();
	}
}
