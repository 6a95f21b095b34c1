/*
 * Drives the card-picking screen. Cards move from a filterable bar of owned cards into a
 * chosen-cards bar, up to a limit the server may set. Start requests the cross-server cards,
 * rebuilds the chosen bar from the stored pool, then runs the filter with no criteria. That fills
 * the lower bar with the owned cards not yet chosen, as supplied by BeforeCardFilter. Drag
 * callbacks keep the count label and empty-tip in step. A toggle button fills the chosen bar
 * automatically by power and can also empty it. Confirming writes the chosen cards, keyed by pcId,
 * back to the shared pool before changing scene.
 */
using UnityEngine;


using System.Collections.Generic;



public class KuaFu_SelectCardsCtrl : MonoBehaviour

{
	#region // inspector attributes
	public UILabel paiDui;
	public GameObject resortParent;


	public GameObject SlideAreaPrefab;

	private GameObject _slideArea;
	/// <summary>
	/// This script is replaced each time LoadChoosedCardArea rebuilds the chosen bar, so a
	/// reference to it goes stale after any reload.
	/// </summary>
	private SlideCards _choosedCardsBarScript;

	public Transform choosedCardbarAnchor;

	public GameObject slideCardsContainer;

	public UILabel tipLabel;

	public UILabel seclecCardCount;

	public UILabel titleLabel;

	public UILabel btnPreviewLabel;

	public UILabel btnShortCutCCLabel;

	/// <summary>
	/// True after an automatic fill. The next press of the shortcut button then empties the chosen
	/// bar instead of filling it.
	/// </summary>
	private bool _isShortCutChoose;
	/// <summary>
	/// The number of cards to choose. It stays 20 unless the server reply to the card request
	/// carries maxCardCount.
	/// </summary>
	private int needChooseCardCount = 20;

	#endregion

	public KuaFu_SelectCardsCtrl()

	{
	}

	#region Unity框架函数
	void Awake()
	{
		initAwake();
	}

	/// <summary>
    /// 监听筛选卡牌的结果
    /// </summary>
    void OnEnable()
    {
        // These subscribe to static filter events; OnDisable removes the same handlers, so a
        // disabled or destroyed screen no longer gets filter results.
        MiniBoxCardFilter.onFilterResult += this.RefreshSlideCards;
        MiniBoxCardFilter.onBeforFilterResult += BeforeCardFilter;
    }

    void OnDisable ()
    {
        MiniBoxCardFilter.onFilterResult -= this.RefreshSlideCards;
        MiniBoxCardFilter.onBeforFilterResult -= BeforeCardFilter;
    }
	void Start()
	{
		GameObject goReturn = HeadFrameBehaviour.GetInstance().goReturn;
		if (goReturn != null)
		{
            goReturn.SetActive(false);
		}
		// The callback runs when the request answers. Until then, _choosedCardsBarScript is unset,
		// and handlers that read it would fail.
		KuaFuCardSystem.inst.RequestKuaFuCards(rst=>
		{
			if(rst != null && rst.ContainsKey("maxCardCount"))
			{
				
			// The limit must be read before the title text below is built, because the title
			// embeds this number.
			needChooseCardCount = int.Parse(rst["maxCardCount"].ToString());

			}
			Dictionary<int, CardModel> dicChoosedCards = KuaFuCardSystem.inst.dicChoosedCardsPool;
			List<CardModel> cmList = new List<CardModel>();
			foreach(var kv in dicChoosedCards)
			{
				cmList.Add(kv.Value);
			}
			LoadChoosedCardArea(cmList);


			// This runs the filter with no criteria. The filter calls BeforeCardFilter, which
			// needs the chosen bar loaded on the line above.
			MiniBoxCardFilter.GetInstance().FilterResult(null);
			titleLabel.text = Strings._(Strings.KF_ChooseCardTitle).Replace("#", needChooseCardCount.ToString());
		});
	}

	void Update()
	{
	}
	#endregion

	#region 初始化
	private void initAwake()
	{

		paiDui.text = Strings._(Strings.bottomCardGroupTitle);
		btnPreviewLabel.text = Strings._(Strings.KF_CC_Preview);
		btnShortCutCCLabel.text = Strings._(Strings.KF_ShortCutCC);
		tipLabel.text = Strings._(Strings.KuaFuChooseCardTip);

		seclecCardCount.text = Strings._(Strings.KF_HasChooesdCardsCount).Replace("#", "0");

		// This adds the sort and filter box under resortParent; the vector is its local offset.
		ResortCardList.ShowCardFilter(resortParent.transform,new Vector3(-74,-15,0), 1, "Default", true);
		SetTipLabel(false);
	}

	public void OnWillRemoveChoosedCard(Transform choosedCard)
	{
		List<CardModel> allChoosedCards = new List<CardModel>();


		// Removal is decided by reference equality with this card model. The count is updated
		// before the bar actually drops the card, so the list passed on omits it.
		CardModel cm = choosedCard.GetComponent<LoadCard>().cm;
		
		foreach(var v in _choosedCardsBarScript.allCards)
		{
			if (v == cm)
			{
				
			}
			else
			{
				allChoosedCards.Add(v);
			}
		}
		OnChoosedCardsChanged(allChoosedCards);
	}
	public void OnInsertChoosedCard()
	{
		OnChoosedCardsChanged(_choosedCardsBarScript.allCards);
	}
	private void OnChoosedCardsChanged(List<CardModel> choosedCards)
	{
		// The empty-tip shows only when no card is chosen; any count above zero hides it.
		if (choosedCards.Count == 0)
		{
			SetTipLabel(true);
		}else
		{
			SetTipLabel(false);
		}
		seclecCardCount.text = Strings._(Strings.KF_HasChooesdCardsCount).Replace("#", choosedCards.Count.ToString());
		Debug.LogError("跨服相关：TOCHECK");
	}
	
	
	/// <summary>
	/// 检查卡牌是否需要替换选择（同卡牌不同卡片替换）
	/// </summary>
	/// <returns>已选中的同卡牌不同卡片的Transform，没有则为null</returns>
	/// <param name="cm">Cm.</param>
	public Transform IsCardCanBeChoosed(CardModel cm)
	{
		// The lookup skips the card with the same pcId, which is the dragged card itself. It
		// returns the Transform of the first chosen card with the same cardId but a different
		// pcId. For example, dragging pcId 7 with cardId 3 while pcId 9 with cardId 3 is chosen
		// returns pcId 9's Transform, and null means no swap is needed.
		Debug.LogError("跨服相关：TODO");
		List<CardModel> _cms = _choosedCardsBarScript.allCards;
		Dictionary<CardModel, Transform> cardTransChoosedDic = _choosedCardsBarScript.allCardsAndCardTransDic;
		for (int i = 0; i < _cms.Count; i++) 
		{
			if (_cms[i].pcId == cm.pcId)
			{
				continue;
			}
			else
			{
				if (_cms[i].cardId == cm.cardId)
				{
					return cardTransChoosedDic[_cms[i]];
				}
			}
		}
		return null;
	}


	/// <summary>
	/// 选中的卡牌区域是否已满
	/// </summary>
	public bool IsChoosedAreaFull()
	{
		List<CardModel> _cms = _choosedCardsBarScript.allCards;

		// A null list counts as not full. With a limit of 20, 19 cards return false, and 20 or
		// more return true.
		if (_cms == null || _cms != null && _cms.Count < needChooseCardCount)
		{
			return false;
		}else 
		{
			return true;
		}
	}
	
	/// <summary>
	/// 从卡组替换卡牌到CardsSlideBar滑动组。（同卡牌不同卡片时发生）
	/// </summary>
	/// <param name="trans">Trans.</param>
	/// <param name="beingDragCard">Being drag card.</param>
	public void SetAnChoosedCardToSlideArea(Transform trans, CardModel beingDragCard)
	{
		Transform cardsSlideBar = slideCardsContainer.transform.FindChild("CardsSlideBar");
		// The numeric format "#0000" renders 0 as "0000", giving the name "card0000".
		trans.name = "card" + 0.ToString("#0000");


		
		SlideCards ss = cardsSlideBar.GetComponent<SlideCards>();
		ss.ChangeCard(null, trans);

		CardsSlideBarRefresh add = slideCardsContainer.GetComponent<CardsSlideBarRefresh>();


		// Only the first entry matching the dragged model by reference is removed, and the loop
		// stops at once. The bar is then rebuilt from the shortened list.
		for (int i = 0; i < ss.allCards.Count; i++)
		{
			if (ss.allCards[i] == beingDragCard)
			{
				ss.allCards.Remove(beingDragCard);
				break;
			}
		}

		add.ReLoad(ss.allCards);
		Debug.LogError("跨服相关：TOCHECK");
	}


	void OnClickCreateCardGroup()
	{

		
		List<CardModel> cms = _choosedCardsBarScript.allCards;
		Dictionary<int, CardModel> tempDicCards = new Dictionary<int, CardModel>();
		Dictionary<int, CardModel> tempDicCardsId = new Dictionary<int, CardModel>();
		// Duplicate pcIds or cardIds overwrite earlier entries. The pcId map becomes the stored
		// pool, and the cardId map tests which cards are already represented.
		for (int i = 0; i < cms.Count; i++)
		{
			tempDicCards[cms[i].pcId] = cms[i];
			tempDicCardsId[cms[i].cardId] = cms[i];
		}

		// A short selection is allowed only when every card left in the lower bar shares a cardId
		// with a chosen card. A single new cardId there shows the tip with the limit and cancels
		// the confirmation.
		if (cms.Count < needChooseCardCount)
		{
			Transform cardsSlideBar = slideCardsContainer.transform.FindChild("CardsSlideBar");
			List<CardModel> allCards = cardsSlideBar.GetComponent<SlideCards>().allCards;
			CardOrder.GetCardListByDifferentValue(allCards, SORTWAY.Power);
			for (int i = 0; i < allCards.Count; i++)
			{
				if (!tempDicCardsId.ContainsKey(allCards[i].cardId))
				{
					AlertManager.ShowMini(Strings._(Strings.KuaFu_TipChooseCard).Replace("#", needChooseCardCount.ToString()));
					return ;
				}
			}
		}


		KuaFuCardSystem.inst.dicChoosedCardsPool = tempDicCards;
		App.Forward(Scenes.KuaFuCardGroupEdit);
	}

	void OnClickPreview()
	{
		KF_choosedCardsPreviewCtrl.Show(_choosedCardsBarScript.allCards);
	}

	void OnClickShortCutChoose()
	{
		CardsSlideBarRefresh add = slideCardsContainer.GetComponent<CardsSlideBarRefresh>();




		Transform cardsSlideBar = slideCardsContainer.transform.FindChild("CardsSlideBar");
		List<CardModel> cmsInbar = cardsSlideBar.GetComponent<SlideCards>().allCards;
		
		// The chosen bar is built empty if it does not exist yet, so allCards can be read below.
		if (_choosedCardsBarScript == null)
		{
			LoadChoosedCardArea(null);
		}
		List<CardModel> _cms = _choosedCardsBarScript.allCards;
		

		
		// Every chosen card, including any picked by hand, goes back to the lower bar. The chosen
		// bar is then rebuilt empty and the filter runs again.
		if(_isShortCutChoose)//如果点击前已经是自动选择的卡牌
		{
			foreach(var v in _cms)
			{
				cmsInbar.Add(v);
			}
			_cms.Clear();
			LoadChoosedCardArea(null);
			add.ReLoad(cmsInbar);

			MiniBoxCardFilter.GetInstance().FilterResult(null);

            OnChoosedCardsChanged(_cms);
			btnShortCutCCLabel.text = Strings._(Strings.KF_ShortCutCC);
		}else
		{
			List<CardModel> needInsertCms = new List<CardModel>();
			// The lower bar is sorted by power first, so the fill takes cards in that order. A
			// card is skipped when its cardId is already chosen. For example, with a limit of 20,
			// 5 chosen cards and enough distinct cards below, the first 15 new cardIds are added.
			CardOrder.GetCardListByDifferentValue(cmsInbar, SORTWAY.Power);
			Dictionary<int, CardModel> choosedDicCMs = new Dictionary<int, CardModel>();
			for (int i = 0; i < _cms.Count; i++)
			{
				choosedDicCMs[_cms[i].cardId] = _cms[i];
			}
			foreach(var cm in cmsInbar)
			{
				if (_cms.Count < needChooseCardCount)
				{
					if (!choosedDicCMs.ContainsKey(cm.cardId))
					{
						_cms.Add(cm);
						choosedDicCMs[cm.cardId] = cm;
						needInsertCms.Add(cm);
					}
				}else
				{
					break;
				}
			}
			// Picked cards are removed only after the loop, because removing them from cmsInbar
			// inside the foreach would break its enumeration.
			for (int i = 0; i < needInsertCms.Count; i++)
			{
				cmsInbar.Remove(needInsertCms[i]); 
			}

			LoadChoosedCardArea(_cms);
            OnChoosedCardsChanged(_cms);

			add.ReLoad(cmsInbar);
			btnShortCutCCLabel.text = Strings._(Strings.KF_UnShortCutCC);
		}
		// The flag flips only after either branch has run, so each press alternates between
		// filling and emptying.
		this._isShortCutChoose = !_isShortCutChoose;
	}


	#endregion

	#region PrivateMethods
	/// <summary>
	/// 所有的未选择卡牌被筛选掉时显示
	/// </summary>
	/// <param name="acTive">If set to <c>true</c> ac tive.</param>
	void SetTipLabel(bool acTive)
	{
		tipLabel.gameObject.SetActive(acTive);	
	}
	void LoadChoosedCardArea(List<CardModel> cards, SlideCards.OnFinishedCreateOneCard cb = null)
	{
		if (_slideArea != null)
		{
			// Unity's Destroy takes effect at the end of the frame. The old bar object can still
			// exist while its replacement is built.
			UnityEngine.Object.Destroy(_slideArea);
		}
		_slideArea = Instantiate(SlideAreaPrefab);
		_choosedCardsBarScript = _slideArea.GetComponent<SlideCards>();
		_choosedCardsBarScript.onFinishedCreateOneCard = cb;
		_slideArea.transform.parent = choosedCardbarAnchor;
		_slideArea.name = "KfChoosedSlidebar";
		_slideArea.GetComponent<SlideCards>().allCards = cards;
		_slideArea.GetComponent<SlideCards>().scaleY = 1;
		_slideArea.GetComponent<SlideCards>().rotationX = 0;
		_slideArea.GetComponent<UICenterOnChild>().Recenter();
		// A null list, as used when emptying the bar, shows a count of 0.
		seclecCardCount.text = Strings._(Strings.KF_HasChooesdCardsCount).Replace("#", cards == null ? "0":cards.Count.ToString());
	}
	private List<CardModel> BeforeCardFilter()
	{


		CardSystem _cardSystem = CardSystem.GetInstance();
		List<CardModel> choosedCms = new List<CardModel>();
		// The chosen cards are copied into a new list and excluded from the owned cards. The
		// filter therefore offers only cards that are not chosen.
		choosedCms.AddRange(this._choosedCardsBarScript.allCards);
		return CardSystem.GetInstance().GetOwnCardsExceptList(choosedCms);
	}
	private void RefreshSlideCards(List<CardModel> resultList, string labelName, MiniBoxCardFilter.NowFilter currFilter)
	{
		if(currFilter != MiniBoxCardFilter.NowFilter.None && string.IsNullOrEmpty(labelName))
		{
			Debug.LogError("ENTER Error");
		}
		// The lower bar is always rebuilt from the filter's result. A label is expected whenever a
		// filter other than None is active.
		slideCardsContainer.GetComponent<CardsSlideBarRefresh>().ReLoad(resultList);
	}
	#endregion



}
