using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The card filter box: keeps the chosen filter and order, and hands the filtered card list to the
/// screen showing the cards. The screen may give the list to filter through onBeforFilterResult;
/// otherwise all the player's cards are filtered.
/// </summary>
public class MiniBoxCardFilter
{
	public enum NowFilter
	{
		None,
		Rarity,
		Country,
		Job,
		Kind
	}

	public delegate void OnFilterResult(List<CardModel> resultList, string labelName, NowFilter currFilter);
	public delegate List<CardModel> OnBeforFilterResult();

	public static OnFilterResult onFilterResult;
	public static OnBeforFilterResult onBeforFilterResult;

	static MiniBoxCardFilter _instance = null;

	public NowFilter nowFilter = NowFilter.None;
	public int filterValue = -1;
	public SORTWAY sortWay = SORTWAY.Power;

	GameObject _ascOwner = null;

	/// <summary>
	/// While the screen of the owner is open, the order runs from the lowest value up.
	/// </summary>
	public void CardAsc(GameObject owner)
	{
		_ascOwner = owner;
	}

	/// <summary>
	/// The rarity filtered on, or -1 when the filter isn't on rarity.
	/// </summary>
	public int GetRarityFilterValue
	{
		get { return nowFilter == NowFilter.Rarity ? filterValue : -1; }
	}

	public static MiniBoxCardFilter GetInstance()
	{
		if (_instance == null)
		{
			_instance = new MiniBoxCardFilter();
		}
		return _instance;
	}

	/// <summary>
	/// Filters the list and sorts it in the chosen order, then hands it on; the button pressed, if
	/// any, is not needed.
	/// </summary>
	public void FilterResult(GameObject btn = null)
	{
		List<CardModel> cards = onBeforFilterResult != null ? onBeforFilterResult() : CardSystem.GetInstance().GetOwnListCards();
		switch (nowFilter)
		{
			case NowFilter.Rarity:
				cards = CardOrder.GetCardListByRarity(cards, filterValue);
				break;
			case NowFilter.Country:
				cards = CardOrder.GetCardListByCountry(cards, filterValue);
				break;
			case NowFilter.Job:
				cards = CardOrder.GetCardListByJob(cards, filterValue);
				break;
			case NowFilter.Kind:
				cards = CardOrder.GetCardListByKind(cards, filterValue);
				break;
		}
		CardOrder.GetCardListByDifferentValue(cards, sortWay);
		if (_ascOwner != null)
		{
			cards.Reverse();
		}
		if (onFilterResult != null)
		{
			onFilterResult(cards, nowFilter.ToString(), nowFilter);
		}
	}
}
