using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The container of the card bar at the bottom ("CardsSlideBar", a SlideCards): fills the bar with a
/// list of cards.
/// </summary>
public class CardsSlideBarRefresh : MonoBehaviour
{
	public SlideCards CardsSlideBar;

	public void ReLoad(List<CardModel> cards, SlideCards.OnFinishedCreateOneCard cb = null)
	{
		CardsSlideBar.onFinishedCreateOneCard = cb;
		CardsSlideBar.allCards = cards == null ? null : new List<CardModel>(cards);
		SlideCards.JudgeAndRefreshCardsInfoList();
	}
}
