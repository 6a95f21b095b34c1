using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bar of cards, one for each model of allCards, side by side. A card dropped on it moves into it
/// (the melt bar, the chosen cross-server cards, the card bar at the bottom), and the screen of the bar
/// it left and of this one hear about it.
/// </summary>
public class SlideCards : MonoBehaviour
{
	public delegate void OnFinishedCreateOneCard(GameObject card);

	public OnFinishedCreateOneCard onFinishedCreateOneCard;
	public float scaleY = 1f;
	public float rotationX = 0f;
	public float interX = 200f;
	public Dictionary<CardModel, Transform> allCardsAndCardTransDic = new Dictionary<CardModel, Transform>();

	List<CardModel> _allCards = new List<CardModel>();
	static List<SlideCards> _bars = new List<SlideCards>();

	void Awake()
	{
		_bars.Add(this);
	}

	void OnDestroy()
	{
		_bars.Remove(this);
	}

	/// <summary>
	/// The models of the bar; setting them (null is none) makes the cards anew.
	/// </summary>
	public List<CardModel> allCards
	{
		get { return _allCards; }
		set
		{
			_allCards = value ?? new List<CardModel>();
			Common.ClearAllOldContents(transform, true);
			allCardsAndCardTransDic.Clear();
			for (int i = 0; i < _allCards.Count; i++)
			{
				GameObject go = LoadCard.ShowCard(null, _allCards[i], gameObject, Vector3.zero, 1f, 0);
				go.name = "card" + i.ToString("#0000");
				go.AddComponent<CardDragBehaviour>();
				allCardsAndCardTransDic[_allCards[i]] = go.transform;
				if (onFinishedCreateOneCard != null)
				{
					onFinishedCreateOneCard(go);
				}
			}
			Layout();
		}
	}

	void Layout()
	{
		int i = 0;
		foreach (CardModel cm in _allCards)
		{
			if (allCardsAndCardTransDic.ContainsKey(cm))
			{
				allCardsAndCardTransDic[cm].localPosition = new Vector3(interX * i++, 0f, 0f);
			}
		}
	}

	/// <summary>
	/// Takes the removed card out of the bar and moves the inserted card in, out of the bar it was in.
	/// </summary>
	public void ChangeCard(Transform removed, Transform inserted)
	{
		if (removed != null)
		{
			CardModel old = removed.GetComponent<LoadCardBase>().cm;
			_allCards.Remove(old);
			allCardsAndCardTransDic.Remove(old);
			Destroy(removed.gameObject);
		}
		if (inserted != null)
		{
			CardModel cm = inserted.GetComponent<LoadCardBase>().cm;
			SlideCards from = inserted.parent == null ? null : inserted.parent.GetComponent<SlideCards>();
			if (from != null && from != this)
			{
				from._allCards.Remove(cm);
				from.allCardsAndCardTransDic.Remove(cm);
			}
			inserted.parent = transform;
			if (!_allCards.Contains(cm))
			{
				_allCards.Add(cm);
			}
			allCardsAndCardTransDic[cm] = inserted;
		}
		Layout();
	}

	/// <summary>
	/// A card let go over the bar.
	/// </summary>
	void OnDrop(GameObject dropped)
	{
		SlideCards from = dropped.transform.parent.GetComponent<SlideCards>();
		if (from == this)
		{
			return;
		}
		CardDragDelegate drag = CardDragDelegate.GetInstance();
		CardModel cm = dropped.GetComponent<LoadCardBase>().cm;
		if (name == "KfChoosedSlidebar")
		{
			KuaFu_SelectCardsCtrl select = ObjectManage.GetMarkObject("KuaFu_SelectCards(Clone)").GetComponent<KuaFu_SelectCardsCtrl>();
			Transform sameCard = select.IsCardCanBeChoosed(cm);
			if (sameCard != null)
			{
				ChangeCard(null, dropped.transform);
				select.SetAnChoosedCardToSlideArea(sameCard, cm);
				drag.OnSetAsKuaFuChoosedcard(dropped.transform);
				return;
			}
			if (select.IsChoosedAreaFull())
			{
				AlertManager.ShowMini(Strings._(Strings.KF_ChoosedAreaFull));
				return;
			}
		}
		if (from != null && from.name == "MeltSlideBar")
		{
			drag.OnWillRemoveMeltCard(dropped.transform);
		}
		else if (from != null && from.name == "KfChoosedSlidebar")
		{
			drag.OnWillMoveKuaFuChoosedcard(dropped.transform);
		}
		ChangeCard(null, dropped.transform);
		if (name == "MeltSlideBar")
		{
			drag.OnSetAsMeltCard(dropped.transform);
		}
		else if (name == "KfChoosedSlidebar")
		{
			drag.OnSetAsKuaFuChoosedcard(dropped.transform);
		}
	}

	/// <summary>
	/// Gives every card of the bars the cards of its bar for paging in the card info.
	/// </summary>
	public static void JudgeAndRefreshCardsInfoList()
	{
		foreach (SlideCards bar in _bars)
		{
			List<LoadCardBase> cards = new List<LoadCardBase>(bar.GetComponentsInChildren<LoadCardBase>());
			foreach (LoadCardBase card in cards)
			{
				card.GetComponent<ClickCardBehaviour>().willShowInfoWithScripts(cards);
			}
		}
	}

	/// <summary>
	/// Redraws the cards of the bars; those named in the dictionary light up after the delay.
	/// </summary>
	public static void ReloadAll(Dictionary<int, string> dicDevelopCardDetail, float delay)
	{
		foreach (SlideCards bar in _bars.ToArray())
		{
			foreach (LoadCardBase card in bar.GetComponentsInChildren<LoadCardBase>())
			{
				bool effect = card.cm != null && dicDevelopCardDetail != null && dicDevelopCardDetail.ContainsKey(card.cm.pcId);
				card.ReLoad(card.group, effect, delay);
			}
		}
	}
}
