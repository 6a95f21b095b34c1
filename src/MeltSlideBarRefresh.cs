/*
 * Drives the melt screen, where cards are moved from the owned-cards bar into a melt bar and then
 * sent to the server to be melted. Start sets the labels and creates the three reward widgets,
 * then runs init. Init creates an empty melt bar and asks the server which cards are placed in the
 * endless maze. The reply fills the exclusion list that BeforeCardFilter uses to rebuild the
 * owned-cards bar. OnMeltCardsChanged recomputes the reward totals whenever the melt list changes.
 * ConfirmMelt later reuses those totals in its success message.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MeltSlideBarRefresh : MonoBehaviour {
	public GameObject SlideAreaPrefab;
	public UICheckbox BtnSelectAll;

	GameObject _slideArea;
	SlideCards _meltBarScript;
	GameObject _btnMelt;
	public UILabel tipLabel;
	public UILabel chooseAllbtn;
	public UILabel[] labels;
	//选中的卡牌数量
	public UILabel seclecCardCount;
	//下方三种奖励的ui背景
	public  UnityEngine.GameObject soulAwardAnchor;
	public  UnityEngine.GameObject violeSoueAwardAnchor;
	public  UnityEngine.GameObject tongQianAwardAnchor;

	//三种奖励的item
	AwardItemUICtrl soulAward;
	AwardItemUICtrl violeSoulAward;
	AwardItemUICtrl tongQianAward;

	//三种奖励类型的数值统计
	bool hasInit;
	int sumSoul;
	int sumVioleSoul;
	int sumTongQian;
	
	//选中本次搜索的所有卡
	public bool IsNowSelectAll;
	//程序会点击UI界面的全选按钮
	public bool isUnSeclectAllInUI = false;
	/// <summary>
	/// Filled from the endless maze reply. Cards whose ids do not match an owned card are left out.
	/// </summary>
	private List<CardModel> _cardListInEndLess = new List<CardModel>();

	void Awake()
	{
	}
	void Start () {
		for(int i = 0;i < labels.Length;i++){
			labels[i].text=Strings._(Strings.FenJieTip[i]);				
		}
		SetTipLabel (true);
		chooseAllbtn.text=Strings._(Strings.ChooseAll);
		soulAward = AwardItemUICtrl.Show(new AwardData(AwardType.Soul,0,0),soulAwardAnchor,Vector3.zero ,15,0.7f).GetComponent<AwardItemUICtrl>();
		violeSoulAward = AwardItemUICtrl.Show(new AwardData(AwardType.Violesoul,0,0),violeSoueAwardAnchor,Vector3.zero ,15,0.7f).GetComponent<AwardItemUICtrl>();
		tongQianAward = AwardItemUICtrl.Show (new AwardData(AwardType.Tongqian,0,0),tongQianAwardAnchor,Vector3.zero ,15,0.7f).GetComponent<AwardItemUICtrl>();
		if(!hasInit){
			init();
		}
		CardEnhanceOptionBehavior.optionTag = OptionTag.None;
		MiniBoxCardFilter.GetInstance().CardAsc(gameObject);
	}

	void OnEnable()
	{
		// Hooks BeforeCardFilter into the filter's before-result event while this object is
		// enabled; OnDisable removes it.
		MiniBoxCardFilter.onBeforFilterResult +=BeforeCardFilter;
	}

	void OnDisable()
	{
		MiniBoxCardFilter.onBeforFilterResult -=BeforeCardFilter;
	}
	#region "melt module func"
	/// <summary>
	/// The empty melt bar is created before the server request, and the request's callback reads
	/// the melt bar through BeforeCardFilter.
	/// </summary>
	void init(){
		hasInit = true;
		_btnMelt = ObjectManage.GetMarkObject("BtnMelt");
		LoadMeltArea(null);
		getRemoveCardInEndLessCanZhanList();
	}
	void ShowMeltBtn(bool isShow){
		_btnMelt.SetActive (isShow);
	}
	void ReLoad(List<CardModel> cards){
		LoadMeltArea(cards);
	}
	void SetTipLabel(bool acTive){
		tipLabel.text = Strings._(Strings.MeltTip);
		tipLabel.gameObject.SetActive(acTive);
	}
	/// <summary>
	/// Totals are computed as if the card had already left the bar. A copy is built without it,
	/// compared by reference, so three cards with one removed give totals over two.
	/// </summary>
	public void OnWillRemoveMeltCard(Transform meltCard)
    {
		List<CardModel> tmp = new List<CardModel>();
		CardModel md = meltCard.GetComponent<LoadCard>().cm;
		foreach(CardModel cm in  _meltBarScript.allCards){
			if(cm != md){
				tmp.Add(cm);
			}
		}
		OnMeltCardsChanged(tmp);
	}
	public void OnInsertMeltCard(){
		OnMeltCardsChanged (_meltBarScript.allCards);
		StoryGuideDialogCtrl.JudgeAndShowNext(7,2,_btnMelt);
	}
	/// <summary>
	/// Shows the tip only when the list is empty and sums each card's three reward values. For
	/// example, two cards with melt soul 10 and 20 show 30.
	/// </summary>
	void OnMeltCardsChanged(List<CardModel> meltCards)
    {
		if(meltCards.Count == 0){
			if(tipLabel.gameObject.activeSelf == false){
				tipLabel.gameObject.SetActive(true);
			}
		}
		else{
			tipLabel.gameObject.SetActive(false);
		}
		sumSoul = sumVioleSoul = sumTongQian =0;
		foreach(CardModel card in meltCards){
			sumSoul += card.meltSoul;
			sumVioleSoul += card.violeSoul;
			sumTongQian += card.meltTonqQian;
		}

		// The copper ratio is read from config on every change, written with a dot whatever the
		// device's settings, and float.Parse throws if the value is missing or not a number.
		// Example: a sum of 1000 with ratio 0.5 shows 500.
		float tongQianRatio = float.Parse(ConfigSystem.GetInstance().GetParamByKey("recycle_tongqian_ratio"), System.Globalization.CultureInfo.InvariantCulture);
		sumTongQian = (int)(sumTongQian * tongQianRatio);

		soulAward.labelNum.text = sumSoul.ToString();
		violeSoulAward.labelNum.text = sumVioleSoul.ToString();
		tongQianAward.labelNum.text = sumTongQian.ToString();

		seclecCardCount.text = meltCards.Count.ToString ();
	}
	/// <summary>
	/// Each call destroys the previous bar and instantiates a new one, so _meltBarScript always
	/// points at the newest bar. The callback is passed on to the bar for each card it creates.
	/// </summary>
	void LoadMeltArea(List<CardModel> cards,SlideCards.OnFinishedCreateOneCard cb = null)
    {
		if(_slideArea != null){
			Destroy(_slideArea);		
		}

		_slideArea = Instantiate(SlideAreaPrefab);
		_meltBarScript = _slideArea.GetComponent<SlideCards>();
		_meltBarScript.onFinishedCreateOneCard = cb;
		_slideArea.transform.parent = ObjectManage.GetMarkObject("MeltSlideContaner").transform;
		_slideArea.name = "MeltSlideBar";
		_slideArea.GetComponent<SlideCards>().allCards = cards;
        _slideArea.GetComponent<SlideCards>().scaleY = 1f;
        _slideArea.GetComponent<SlideCards>().rotationX = 0f;
		_slideArea.GetComponent<UICenterOnChild>().Recenter();
	}
	/// <summary>
	/// Toggles select-all between the owned-cards bar and the melt bar. Selecting appends every
	/// owned-bar card to the melt list and reloads the owned bar empty. Deselecting moves the melt
	/// cards back, clears the melt list, reloads both bars and reruns the filter.
	/// </summary>
	public void OnClickSelectAll(){
		IsNowSelectAll =!IsNowSelectAll;
		GameObject ObjSlideContainer = ObjectManage.GetMarkObject("SlideCardsContainer");

		CardsSlideBarRefresh cardsSlideBarRefresh = 
			ObjSlideContainer.GetComponent<CardsSlideBarRefresh>();
		Transform tran= ObjSlideContainer.transform.FindChild("CardsSlideBar");		
		
		List<CardModel> scCards = tran.GetComponent<SlideCards>().allCards;
		// Guards against a click that arrives before Start has created the melt bar.
		if(_meltBarScript == null )
		{
			init();
		}
		 
        List<CardModel> cmcards = _meltBarScript.allCards;

		if(IsNowSelectAll)
        {
            // A negative rarity filter value blocks select-all. The flag is reset so the next
            // click tries to select again.
            if (MiniBoxCardFilter.GetInstance().GetRarityFilterValue < 0)
            {
				AlertManager.ShowMini(Strings._(Strings.MeltTipFliter));
				IsNowSelectAll = false;
				return;
            }


            foreach (CardModel card in scCards)
            {
                cmcards.Add(card);
            }

                ReLoad(cmcards);
                OnMeltCardsChanged(cmcards);
            cardsSlideBarRefresh.ReLoad(null, null);
            chooseAllbtn.text=Strings._(Strings.UnChooseAll);
        }else{
			chooseAllbtn.text=Strings._(Strings.ChooseAll);
			if(isUnSeclectAllInUI){
				isUnSeclectAllInUI = false;
				return;
			}
            foreach (CardModel card in cmcards)
            {
                scCards.Add(card);
            }
            cmcards.Clear();

                ReLoad(null);
                cardsSlideBarRefresh.ReLoad(scCards, null);
                MiniBoxCardFilter.GetInstance().FilterResult(null);
                OnMeltCardsChanged(cmcards);
        }
	}
	void OnBtnClickJump(){
		if(!LevelOpenSystem.needOpenByLv (37))
			return;
		App.Forward(Scenes.Mystery);
	}
	//melt btn
	void OnBtnClickMelt(){
		if (_meltBarScript.allCards.Count == 0) {
			AlertManager.ShowMini (Strings._(Strings.DragCardToMelt));
			return;
		}
		bool containsHighColorLevel = false;
		for (int i =0;i < _meltBarScript.allCards.Count;i++) {
			if (_meltBarScript.allCards [i].rarity >= 3) {
				containsHighColorLevel = true;
				break;
			}
		}

		AlertManager.ShowModal(containsHighColorLevel ?Strings._(Strings.HasHighRarityCard) + " " +Strings._(Strings.ConfirmMelt) : Strings._(Strings.ConfirmMelt), delegate
		{
			ConfirmMelt();
			return;
		}, "Default");
	}
	/// <summary>
	/// Sends the pcId of every melt card under "melt_cards". The reply message replaces $, # and @
	/// with the totals from the last OnMeltCardsChanged. After the card system updates, the melt
	/// bar is reloaded empty, and if select-all was on it is toggled off.
	/// </summary>
	void ConfirmMelt()
	{
		Dictionary<string,object> param = new Dictionary<string ,object>();
		List<object> list =  new List<object> ();
		foreach(CardModel cm in _meltBarScript.allCards){
			list.Add(cm.pcId);
		}
		param.Add ("melt_cards",list);
		DataHelper.GetInstance().SendDataAsync(3,314,param,false,
		delegate(ushort merCode,ushort secCode, Dictionary<string,object> rst)
        {
			RoleData.Own().LoadPlayInfo(rst);
			string ss = Strings._(Strings.getviolesoul) .Replace("$",sumSoul.ToString());
			ss = ss.Replace("#",sumVioleSoul.ToString()).Replace("@",sumTongQian.ToString());
			AlertManager.ShowMini(ss);
			CardSystem.GetInstance().UpdateCardSystem(()=>{
				ReLoad(null);
				if(IsNowSelectAll){
					OnClickSelectAll();
				}
				OnMeltCardsChanged (_meltBarScript.allCards);
                MiniBoxCardFilter.GetInstance().FilterResult(null);
			});
		}, null);
	}
	#endregion

	#region "get Own Cards exept melt cards and zhankei cards"
	/// <summary>
	/// 获取当前能分解的卡牌.去除掉无限迷宫已经布阵的卡牌
	/// </summary>
	private void getRemoveCardInEndLessCanZhanList()
	{
		string param = "1";
		DataHelper.GetInstance().RequestCommon(CommonReqType.EndLessSetCardBegin, false, param,
		                                       delegate(ushort merCode, ushort secCode, Dictionary<string, object> rst)
		                                       {
			GameObject ObjSlideContainer = ObjectManage.GetMarkObject("SlideCardsContainer");
			
			CardsSlideBarRefresh cardsSlideBarRefresh = 
				ObjSlideContainer.GetComponent<CardsSlideBarRefresh>();
			List<object> tmpList = new List<object>();
            const string jggroupKey = "jggroup";
			// With no response, the owned bar is still rebuilt, only without any endless maze
			// exclusions.
			if (rst == null) 
			{
				cardsSlideBarRefresh.ReLoad(BeforeCardFilter(), null);
				MiniBoxCardFilter.onBeforFilterResult += BeforeCardFilter;
				return;
			}


			// A missing key leaves the list empty. Each id is parsed from its string form, and
			// int.Parse throws if that is not a number.
			if (rst.ContainsKey (jggroupKey)) 
			{
				tmpList = rst [jggroupKey] as List<object>;
			}
			foreach (object data_1 in tmpList) 
			{
				CardModel cm = CardSystem.GetInstance ().GetOwnCardByPCId (int.Parse(data_1.ToString()));
				if (cm == null) 
				{
					continue;
				} 
				_cardListInEndLess.Add(cm);
			}
			cardsSlideBarRefresh.ReLoad(BeforeCardFilter(), null);
			MiniBoxCardFilter.onBeforFilterResult += BeforeCardFilter;
		},null,true); //end DataHelper.GetInstance().RequestCommon
	}// end getRemoveCardInEndLessCanZhanList
	#endregion
	void Update()
    {
	}
	/// <summary>
	/// Builds the list of cards that must not be offered for melting. It includes the melt bar's
	/// cards, cards and fuJiang cards in every group, endless maze cards, MeltExceptEndLessList,
	/// ShiLi group cards and active reinforcement cards. It then returns the owned cards outside
	/// that list. A card may be added more than once.
	/// </summary>
	private List<CardModel> BeforeCardFilter()
	{
		CardSystem cardSys = CardSystem.GetInstance();
		List<CardModel> allExceptCards = new List<CardModel>();
		//筛选已添加的卡牌
		GameObject marpObjMelt = ObjectManage.GetMarkObject("MeltSlideBar");
		allExceptCards.AddRange(marpObjMelt.GetComponent<SlideCards>().allCards);
		//筛选卡牌组中的卡牌
		allExceptCards.AddRange(cardSys.GetCardsInAllGroup());
		//筛选卡牌组中的副将卡牌
		allExceptCards.AddRange(cardSys.GetAllFuJiangsInAllGroup());
		//筛选已经在无敌迷宫出战的卡牌
		if (_cardListInEndLess != null)
		{
			allExceptCards.AddRange(_cardListInEndLess);
		}
		if (CardEnhanceOptionBehavior.MeltExceptEndLessList != null) {
			allExceptCards.AddRange (CardEnhanceOptionBehavior.MeltExceptEndLessList);
		}
		allExceptCards.AddRange (ShiLiCardSystem.inst.GetAllOwnGroupCards ());
        Dictionary<int,YuanJunData> duiZhanDic = ShiLiCardSystem.inst.GetYuanJunOtherDic;
		foreach (KeyValuePair<int,YuanJunData> yjData in duiZhanDic) {
			if(cardSys.DicOwnCards.ContainsKey(yjData.Key)){
				YuanJunData itemData = yjData.Value;
				// A reinforcement card is excluded only while its remaining time is above zero; at
				// zero it becomes meltable again.
				int timeLeft = TimeSystem.GetInstance().RemainTime(itemData.endTime);
				if (timeLeft > 0) {
					CardModel yc = cardSys.DicOwnCards [yjData.Key];
					allExceptCards.Add (yc);
				}
			}
		}
		return CardSystem.GetInstance().GetOwnCardsExceptList(allExceptCards);
	}
	void OnClickHelp(){
		HelpCtrl.GetInstance(false,string.Empty, 17,1, true);
	}
}
