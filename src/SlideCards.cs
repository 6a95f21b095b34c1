using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bar of cards at the bottom of the card screens.
/// </summary>
public class SlideCards : MonoBehaviour
{
	static SlideCards _inst = null;

	void Awake()
	{
		_inst = this;
	}

	void OnDestroy()
	{
		_inst = null;
	}

	/// <summary>
	/// Gives every card of the bar the whole bar for paging in the card info.
	/// </summary>
	public static void JudgeAndRefreshCardsInfoList()
	{
		if (_inst == null)
		{
			return;
		}
		List<LoadCardBase> cards = new List<LoadCardBase>(_inst.GetComponentsInChildren<LoadCardBase>());
		foreach (LoadCardBase card in cards)
		{
			card.GetComponent<ClickCardBehaviour>().willShowInfoWithScripts(cards);
		}
	}

	/// <summary>
	/// Redraws the cards of the bar; those named in the dictionary light up after the delay.
	/// </summary>
	public static void ReloadAll(Dictionary<int, string> dicDevelopCardDetail, float delay)
	{
		if (_inst == null)
		{
			return;
		}
		foreach (LoadCardBase card in _inst.GetComponentsInChildren<LoadCardBase>())
		{
			bool effect = card.cm != null && dicDevelopCardDetail != null && dicDevelopCardDetail.ContainsKey(card.cm.pcId);
			card.ReLoad(card.group, effect, delay);
		}
	}
}
