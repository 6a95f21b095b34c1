/*
 * Shows a detail dialog for one card and lets the user page through a list of cards. The static
 * entry points store the card list and current index in static fields. CreateInfoPanel then
 * destroys any open dialog, opens a new frame from a prefab and calls InitWithCardmodel on the
 * CardInfoBehaviour inside it. That call must happen before Unity's Start, which restores the last
 * tab, marks buttons, runs guide steps and shows red points. Tab handlers clear the dynamic area
 * and hand it to one controller per tab. Paging rebuilds the whole panel, and Reload refreshes
 * every view after the card changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardInfoBehaviour : MonoBehaviour
{
	/// <summary>
	/// Signature of the static callback that Reload invokes with the refreshed card model.
	/// </summary>
	public delegate void OnNeedReload (CardModel cm);

	private const float _kendPosX = 140.7f;

	private const float _kflySpeed = 600f;

	public GameObject cardAnchor;

	public CommonDialogFrameCtrl frameCtrl;

	public GameObject InfoFrame;

	public GameObject BtnUp;

	public GameObject BtnRebirth;

	public GameObject BtnUpSkill;

	public GameObject BtnUpAtive;

	public GameObject BtnFujiang;

	public GameObject BtnArmy;

	private Transform _clickedCard;

	/// <summary>
	/// Enlarged copy of the card created in InitWithCardmodel, with its collider disabled; Start
	/// reads its LoadCardBase.
	/// </summary>
	private GameObject _infoCard;

	public GameObject basicProperty;

	public GameObject btnS;

	public GameObject previousBtn;

	public GameObject nextBtn;

	public GameObject maskOfSwitchBtns;

	public GameObject btnReturn;

	public UICheckbox[] cardInfoBtns;

	public UILabel[] Titlelabels;

	public UILabel clickLabel;

	/// <summary>
	/// Source list entry whose model matches the shown card, or null if none does. ShowBarBtns
	/// picks its layout from this object's GameObject name.
	/// </summary>
	private LoadCardBase _orignalCardScript;

	private LoadCardBase _infoCardScript;

	private bool _isFlying;

	public UILabel gongJiFanWei;

	public UILabel baoJi;

	public UILabel huJia;

	public UILabel attackSpeed;

	public UILabel renXing;

	public UILabel mingZhong;

	public UILabel shanBi;

	public UILabel yiDong;

	public GameObject dynamicGo;

	private CardModel _currCard;

	public UILabel TypeAndJob;

	public UILabel card_kind;

	/// <summary>
	/// Static so that paging can rebuild the dialog after the old instance is destroyed.
	/// </summary>
	public static List<CardModel> cmList;

	public static List<LoadCardBase> withLoadList;

	/// <summary>
	/// Index into cmList of the shown card. A value of -1 hides both paging buttons.
	/// </summary>
	public static int curIndex;

	/// <summary>
	/// Frame of the single open dialog. It is destroyed before a new one is created.
	/// </summary>
	public static GameObject nowCardInfoGo;

	public GameObject rpDevelop;

	public GameObject rpUpSkill;

	public GameObject rpFujiang;

	public GameObject rpArmy;

	private RedPointDialogCtrl _rpDevelop;

	private RedPointDialogCtrl _rpUpSkill;

	private RedPointDialogCtrl _rpFujiang;

	private RedPointDialogCtrl _rpArmy;

	/// <summary>
	/// Depth taken from BtnUp's children and passed to every red point so that the points draw
	/// above the buttons.
	/// </summary>
	private int rpAddDepth;

	public List<GameObject> goBtns;

	public GameObject btnDetail;

	public GameObject btnFujiang;

	/// <summary>
	/// Tab number last set by a check handler; OnClickTab advances from it.
	/// </summary>
	private int _curCardInfoBtnsIndex;

	private CardGroupModel _group;

	private GroupModelType _groupType = GroupModelType.Nomal;

	public static OnNeedReload onNeedReload;

	/// <summary>
	/// Depth passed to the latest CreateInfoPanel call. It is reused by the tab controllers and by
	/// paging.
	/// </summary>
	private static int _addDepth;

	/// <summary>
	/// Remembers whether InitWithCardmodel asked for the bar, so Start does not re-show a bar that
	/// was hidden.
	/// </summary>
	private bool _isActiveBtns = true;

	private Vector3 _infoFramePosition = default(Vector3);

	/// <summary>
	/// Static so that a panel rebuilt by paging reopens the same tab. OnFrameClose resets it to
	/// None.
	/// </summary>
	public static ClickType curClickType = ClickType.None;

	/// <summary>
	/// The bar is forced off in the CardEnhanced scene, and in the ShiLi Yuanjun view unless the
	/// source object is "shiliGroup_card". Group-card sources get the Fujiang button. Any other
	/// source hides Fujiang and moves the bar to x -282.
	/// </summary>
	private void ShowBarBtns (bool isShowBtnsBar)
	{
		if (SceneManager.GetInstance ().CurSceneCmd == Scenes.CardEnhanced) {
			isShowBtnsBar = false;
		}
		if (ShiLiCardGroupEditCtrl.inst != null && ShiLiCardGroupEditCtrl.inst.isYuanjunView && _orignalCardScript != null && _orignalCardScript.gameObject.name != "shiliGroup_card") {
			isShowBtnsBar = false;
		}
		btnS.SetActive (isShowBtnsBar);
		if (isShowBtnsBar) {
			if (_orignalCardScript != null && (_orignalCardScript.gameObject.name == "group_card" || _orignalCardScript.gameObject.name == "shiliGroup_card" || _orignalCardScript.gameObject.name == "kuafuGroup_card")) {
				BtnFujiang.SetActive (true);
				// In the ShiLi Yuanjun view only the detail and Fujiang buttons stay visible, and
				// Fujiang moves to x 118.
				if (_orignalCardScript.gameObject.name == "shiliGroup_card" && ShiLiCardGroupEditCtrl.inst.isYuanjunView) {
					for (int i = 0; i < goBtns.Count; i++) {
						if (goBtns [i] != btnDetail && goBtns [i] != btnFujiang) {
							goBtns [i].SetActive (false);
						}
					}
					Vector3 vector = btnFujiang.transform.localPosition;
					btnFujiang.transform.localPosition = new Vector3 (118f, vector.y, vector.z);
				}
			} else {
				BtnFujiang.SetActive (false);
				Transform transform = btnS.transform;
				Vector3 localPosition = transform.localPosition;
				transform.localPosition = new Vector3 (-282f, localPosition.y, localPosition.z);
			}
		} else {
			// With the bar hidden no checkbox is available, so the detail content is loaded
			// directly.
			OnCheckDetail (true);
		}
	}

	private void Start ()
	{
		int i = 0;
		while (i < Titlelabels.Length) {
			Titlelabels [i].text = Strings._ (Strings.CardInfolabel [i]);
			i++;
		}
		clickLabel.text = Strings._ (Strings.CardInfo_Detial);
		rpAddDepth = Common.GetMaxDepthOfChilds (BtnUp);
		// The ClickType value is used directly as the checkbox index, so the enum order must match
		// the order of cardInfoBtns.
		if (curClickType == ClickType.None)
			cardInfoBtns [0].isChecked = true;
		else
			cardInfoBtns [(int)curClickType].isChecked = true;
		// _infoCard is set by InitWithCardmodel, which CreateInfoPanel calls right after creating
		// the frame and before Start runs.
		_infoCardScript = _infoCard.GetComponent<LoadCardBase> ();
		CardModel cm = _infoCardScript.cm;
		// int.Parse throws if the config value is not numeric. The material card shows only the
		// detail view.
		int materialCardId = int.Parse (ConfigSystem.GetInstance ().GetParamByKey ("card_id_material"));
		if (cm.cardId == materialCardId) {
			ShowBarBtns (false);
		} else if (_isActiveBtns) {
			ShowBarBtns (true);
		}
		GameObject developMark = ObjectManage.GetMarkObject ("develop_card");
		// If this card is the one marked for develop, the background of the button for the last
		// chosen option is set to black.
		if (developMark != null && developMark.GetComponent<LoadCardBase> ().cm == cm) {
			if (BtnUp && CardEnhanceOptionBehavior.optionTag_copyForMark == OptionTag.Develop) {
				BtnUp.transform.FindChild ("Background").GetComponent<UISprite> ().color = new Color (0f, 0f, 0f, 255f);
			} else if (BtnUpSkill && CardEnhanceOptionBehavior.optionTag_copyForMark == OptionTag.UpSkill) {
				BtnUpSkill.transform.FindChild ("Background").GetComponent<UISprite> ().color = new Color (0f, 0f, 0f, 255f);
			} else if (BtnUpAtive && CardEnhanceOptionBehavior.optionTag_copyForMark == OptionTag.UpAtive) {
				BtnUpAtive.transform.FindChild ("Background").GetComponent<UISprite> ().color = new Color (0f, 0f, 0f, 255f);
			}
		}
		GameObject rebirthMark = ObjectManage.GetMarkObject ("rebirth_card1");
		if (rebirthMark != null && rebirthMark.GetComponent<LoadCardBase> ().cm == cm && BtnRebirth) {
			BtnRebirth.transform.FindChild ("Background").GetComponent<UISprite> ().color = new Color (0f, 0f, 0f, 255f);
		}
		// The role level must equal an open level exactly, and only the first matching branch
		// runs. If the target button is missing, the guide is interrupted instead.
		int lv = RoleData.Own ().Lv;
		if (lv == LevelOpenSystem.openLv (BattleUILogicType.JingDuAdd)) {
			if (BtnUp != null) {
				StoryGuideDialogCtrl.JudgeAndShowNext (3, 1, BtnUp, null, false);
			} else {
				StoryGuideDialogCtrl.JudgeAndInterruptGuide ();
			}
		} else if (lv == LevelOpenSystem.openLv (11)) {
			if (BtnRebirth != null) {
				StoryGuideDialogCtrl.JudgeAndShowNext (4, 1, BtnRebirth, null, false);
			} else {
				StoryGuideDialogCtrl.JudgeAndInterruptGuide ();
			}
		} else if (lv == LevelOpenSystem.openLv (BattleUILogicType.SkillAdd)) {
			if (BtnUpAtive != null) {
				StoryGuideDialogCtrl.JudgeAndShowNext (5, 1, BtnUpAtive, null, false);
			} else {
				StoryGuideDialogCtrl.JudgeAndInterruptGuide ();
			}
		} else if (lv == LevelOpenSystem.openLv (13)) {
			if (BtnFujiang != null) {
				StoryGuideDialogCtrl.JudgeAndShowNext (10, 1, BtnFujiang, null, false);
			} else {
				StoryGuideDialogCtrl.JudgeAndInterruptGuide ();
			}
		} else if (lv == LevelOpenSystem.openLv (24)) {
			if (BtnUpSkill != null) {
				StoryGuideDialogCtrl.JudgeAndShowNext (16, 1, BtnUpSkill, null, false);
			} else {
				StoryGuideDialogCtrl.JudgeAndInterruptGuide ();
			}
		}
		RefreshRedPoints ();
	}

	/// <summary>
	/// Works only in the three group-edit scenes; in any other scene it logs and returns. Each
	/// member of the edit group whose pcId matches the shown card shows or removes a red point for
	/// each action. If no member matches, nothing changes.
	/// </summary>
	public void RefreshRedPoints ()
	{
		if (SceneManager.GetInstance ().CurSceneCmd != Scenes.CardGroupEdit && SceneManager.GetInstance ().CurSceneCmd != Scenes.ShiLiCardGroupEdit && SceneManager.GetInstance ().CurSceneCmd != Scenes.KuaFuCardGroupEdit) {
			Debug.LogError ("跨服相关：TOCHECK");
			return;
		}
		CardGroupModel editGroup = CardHelper.GetEditGroup (_groupType);
		bool isYuanjunView = false;
		if (_groupType == GroupModelType.ShiLi) {
			isYuanjunView = ShiLiCardGroupEditCtrl.inst.isYuanjunView;
		}
		foreach (CardModel card in editGroup.cm) {
			if (card == null || card.pcId != _currCard.pcId) {
				continue;
			}
			int lv = RoleData.Own ().Lv;
			// In the ShiLi Yuanjun view only the Fujiang point is evaluated.
			if (!isYuanjunView) {
				bool canDevelop = CardSystem.IsCardCanBeDevelop (_currCard, lv, LevelOpenSystem.openLv (BattleUILogicType.JingDuAdd));
				if (canDevelop) {
					// The returned controller is kept so that the point can be destroyed once the
					// condition no longer holds.
					_rpDevelop = RedPointDialogCtrl.Show (rpDevelop, 0, rpAddDepth);
				} else if (_rpDevelop != null) {
					_rpDevelop.DestoryGo ();
					_rpDevelop = null;
				}
				bool canUpSkill = CardSystem.IsCardCanBeUpSKill (_currCard, lv, LevelOpenSystem.openLv (BattleUILogicType.SkillAdd));
				if (canUpSkill) {
					_rpUpSkill = RedPointDialogCtrl.Show (rpUpSkill, 0, rpAddDepth);
				} else if (_rpUpSkill != null) {
					_rpUpSkill.DestoryGo ();
					_rpUpSkill = null;
				}
				// A red point appears while the grade of the card's small kind is below the
				// maximum grade for its big kind.
				bool canRaiseArmy = CardSystem.GetArmyGradeByKindSmall (_currCard.card_kind_small) < CardSystem.GetMaxArmyGrade (_currCard.GetKindBig ());
				if (canRaiseArmy) {
					_rpArmy = RedPointDialogCtrl.Show (rpArmy, 0, rpAddDepth);
				} else if (_rpArmy != null) {
					_rpArmy.DestoryGo ();
					_rpArmy = null;
				}
			}
			// The three assistant unlock levels come from config and must parse as integers.
			int fujiangOneLv = int.Parse (ConfigSystem.GetInstance ().GetParamByKey ("assistant1"));
			int fujiangTwoLv = int.Parse (ConfigSystem.GetInstance ().GetParamByKey ("assistant2"));
			int fujiangThreeLv = int.Parse (ConfigSystem.GetInstance ().GetParamByKey ("assistant3"));
			bool canAddFujiang = CardHelper.IsCardCanAddFujiang (editGroup, _currCard, fujiangOneLv, fujiangTwoLv, fujiangThreeLv, lv);
			if (canAddFujiang) {
				_rpFujiang = RedPointDialogCtrl.Show (rpFujiang, 0, rpAddDepth);
			} else if (_rpFujiang != null) {
				_rpFujiang.DestoryGo ();
				_rpFujiang = null;
			}
		}
	}

	private void Update ()
	{
	}

	/// <summary>
	/// Steps to the next checkbox, wrapping around. For example, with 7 checkboxes and index 5, the
	/// new index is 6: 6 % 7 selects checkbox 6 when Fujiang is shown, and 6 % 6 wraps to checkbox
	/// 0 when it is hidden, so the last checkbox is skipped.
	/// </summary>
	public void OnClickTab ()
	{
		if (BtnFujiang.activeSelf) {
			cardInfoBtns [++_curCardInfoBtnsIndex % cardInfoBtns.Length].isChecked = true;
		} else {
			cardInfoBtns [++_curCardInfoBtnsIndex % (cardInfoBtns.Length - 1)].isChecked = true;
		}
	}

	public void SetClickedCard (Transform clickedCard)
	{
		_clickedCard = clickedCard;
	}

	/// <summary>
	/// Each check handler acts only when its box is checked. It records the tab in curClickType so
	/// a rebuilt panel reopens it, clears dynamicGo, and passes the card and _addDepth to that
	/// tab's controller.
	/// </summary>
	private void OnCheckDetail (bool isCheked)
	{
		if (isCheked) {
			curClickType = ClickType.Detail;
			if (_currCard != null) {
				ClearOldDynamicContent ();
				LoadCardDetailInfo.ShowCardDetail (_group, dynamicGo.transform, _currCard, _addDepth);
			}
			_curCardInfoBtnsIndex = 0;
		}
	}

	private void OnCheckDevelop (bool isCheked)
	{
		if (isCheked) {
			curClickType = ClickType.Develop;
			if (_currCard != null) {
				ClearOldDynamicContent ();
				DevelopCardCtrl.ShowDevelopCard (GetComponent<CardInfoBehaviour> (), dynamicGo.transform, _currCard, _addDepth);
			}
			_curCardInfoBtnsIndex = 1;
		}
	}

	private void OnCheckRebirth (bool isCheked)
	{
		if (isCheked) {
			curClickType = ClickType.Rebirth;
			ClearOldDynamicContent ();
			RebirthCardCtrl.ShowRebirthCard (GetComponent<CardInfoBehaviour> (), dynamicGo.transform, _currCard, _addDepth);
			_curCardInfoBtnsIndex = 2;
		}
	}

	private void OnCheckUpAtive (bool isCheked)
	{
		if (isCheked) {
			curClickType = ClickType.UpAtive;
			ClearOldDynamicContent ();
			UpAtiveCardCtrl.ShowUpAtiveCard (GetComponent<CardInfoBehaviour> (), dynamicGo.transform, _currCard, _addDepth);
			_curCardInfoBtnsIndex = 3;
		}
	}

	private void OnCheckUpSkill (bool isCheked)
	{
		if (isCheked) {
			curClickType = ClickType.UpSkill;
			ClearOldDynamicContent ();
			RefreshSkillCardCtrl.ShowRefreshSkillCard (GetComponent<CardInfoBehaviour> (), dynamicGo.transform, _currCard, _addDepth);
			_curCardInfoBtnsIndex = 4;
		}
	}

	private void OnCheckFuJiang (bool isChecked)
	{
		if (isChecked) {
			curClickType = ClickType.FuJiang;
			ClearOldDynamicContent ();
			if (_group == null) {
				Debug.LogError ("err! 没有找到卡组模型!");
			} else {
				FujiangCtrl.ShowFujiang (_groupType, _group, GetComponent<CardInfoBehaviour> (), dynamicGo.transform, _currCard, _addDepth);
				// Without a group this handler only logs, leaving the area empty and the tab index
				// unchanged.
				_curCardInfoBtnsIndex = 6;
			}
		}
	}

	private void OnCheckArmy (bool isChecked)
	{
		if (isChecked) {
			curClickType = ClickType.Army;
			ClearOldDynamicContent ();
			CardArmyCtrl.ShowArmy (GetComponent<CardInfoBehaviour> (), dynamicGo.transform, _currCard, _addDepth);
			_curCardInfoBtnsIndex = 5;
		}
	}

	private void ClearOldDynamicContent ()
	{
		Common.ClearAllOldContents (dynamicGo.transform, false, new string[0]);
	}

	public CardGroupModel GetGroupForThisCard ()
	{
		return _group;
	}

	/// <summary>
	/// The group type follows the current scene. _orignalCardScript is set before ShowBarBtns
	/// because ShowBarBtns reads that object's name.
	/// </summary>
	private void InitWithCardmodel (CardGroupModel group, CardModel cm, LoadCardBase withLoadScript, bool isShowBtnsBar, float scale, Vector3 localPos)
	{
		_group = group;
		_groupType = GroupModelType.Nomal;
		if (SceneManager.GetInstance ().CurSceneCmd == Scenes.ShiLiCardGroupEdit) {
			_groupType = GroupModelType.ShiLi;
		} else if (SceneManager.GetInstance ().CurSceneCmd == Scenes.KuaFuCardGroupEdit) {
			_groupType = GroupModelType.KuaFu;
			Debug.LogError ("跨服相关:TOCHECK");
		}
		frameCtrl.onClose = OnFrameClose;
		_currCard = cm;
		_orignalCardScript = withLoadScript;
		// The card is placed under cardAnchor above the depth of its existing children. Its
		// collider is disabled so that clicks do not go to its own click handling.
		GameObject gameObject = LoadCard.ShowCard (group, _currCard, cardAnchor, localPos, scale, Common.GetMaxDepthOfChilds (cardAnchor));
		gameObject.collider.enabled = false;
		_infoCard = gameObject;
		ShowBarBtns (isShowBtnsBar);
		_isActiveBtns = isShowBtnsBar;
		InitBasicInfo (group, _currCard);
		JudgeShowSwitchBtn ();
	}

	/// <summary>
	/// Each localized template has its "#" replaced by the value, and rates also get a "%" suffix.
	/// For example, a critical_rate of 15 turns "#" into "15%". The card's type and job values
	/// index the description arrays.
	/// </summary>
	public void InitBasicInfo (CardGroupModel group, CardModel cm)
	{
		ArmyAttriModel armyData = cm.GetArmyData (group);
		gongJiFanWei.text = Strings._ (Strings.GongJiFanWei).Replace ("#", armyData.atk_distance.ToString ());
		baoJi.text = Strings._ (Strings.BaoJi).Replace ("#", armyData.critical_rate.ToString () + "%");
		attackSpeed.text = Strings._ (Strings.GongSu).Replace ("#", armyData.atk_speed.ToString ());
		renXing.text = Strings._ (Strings.RenXing).Replace ("#", armyData.tenacity.ToString () + "%");
		mingZhong.text = Strings._ (Strings.MingZhong).Replace ("#", armyData.hit_rate.ToString () + "%");
		shanBi.text = Strings._ (Strings.ShanBi).Replace ("#", armyData.hide_rate.ToString () + "%");
		yiDong.text = Strings._ (Strings.YiDong).Replace ("#", armyData.move_speed.ToString ());
		huJia.text = Strings._ (Strings.HuJia).Replace ("#", armyData.armor.ToString ());
		card_kind.text = Common.GetCampDataWithoutLv (cm.card_kind_small).name;
		TypeAndJob.text = Strings._ (Strings.cardTypeDescreption [cm.type]) + "\n" + Strings._ (Strings.cardJobDescreption [cm.job]);
	}

	private void ClickLocateInfo ()
	{
		HelpCtrl.GetInstance (false, string.Empty, 16);
	}

	private void ClickKindInfo ()
	{
		HelpCtrl.GetInstance (true, "ScenePrefabs/CardInfo/CardKindInfo", -1);
		if (CardKindHelp.inst != null) {
			CardKindHelp.inst.InitCard (_group, _currCard);
		} else {
			Debug.LogError ("err");
		}
	}

	/// <summary>
	/// If withNetRst is not null it must contain "card_detail", because the Dictionary indexer
	/// throws for a missing key. An empty detail skips the model update, but every view still
	/// reloads. The model is updated first, then the source card, the enlarged card, the labels,
	/// the group scene and finally the external listener.
	/// </summary>
	public void Reload (Dictionary<string, object> withNetRst, bool requestSaveFight = true)
	{
		if (withNetRst != null) {
			string text = withNetRst ["card_detail"].ToString ();
			if (!string.IsNullOrEmpty (text)) {
				_currCard.InitPlayerCardWithNetString (text, _currCard.faction, _currCard.is_npc);
				if (requestSaveFight) {
					CardHelper.RequestSaveGroupFightByChangedPcid (_currCard.pcId);
				}
			}
		}
		if (_orignalCardScript) {
			_orignalCardScript.ReLoad (_group);
		}
		_infoCardScript.ReLoad (_group);
		InitBasicInfo (_group, _currCard);
		CardGroupModel group = CardHelper.GetEditGroup (_groupType);
		CardHelper.ReloadCardsInGroupScene (group, null);
		if (onNeedReload != null) {
			onNeedReload (_currCard);
		}
	}

	private void OnClickPrevious ()
	{
		SwitchCard (true, _addDepth);
	}

	private void OnClickNext ()
	{
		SwitchCard (false, _addDepth);
	}

	/// <summary>
	/// For example, with 3 cards and curIndex 2, next is hidden and previous is shown. The mask is
	/// shown only while at least one button is.
	/// </summary>
	private void JudgeShowSwitchBtn ()
	{
		if (curIndex == -1) {
			Debug.Log ("curIndex == -1");
			nextBtn.SetActive (false);
			previousBtn.SetActive (false);
		} else {
			nextBtn.SetActive (curIndex != cmList.Count - 1);
			previousBtn.SetActive (curIndex != 0);
			maskOfSwitchBtns.SetActive (nextBtn.activeSelf || previousBtn.activeSelf);
		}
	}

	/// <summary>
	/// Moves curIndex by one and rebuilds the panel without animation. The index stays in range
	/// only because JudgeShowSwitchBtn hides the button at each end.
	/// </summary>
	private void SwitchCard (bool isLeftOrElseRight, int addDepth)
	{
		if (curIndex == -1) {
			Debug.LogError ("err! curIndex == -1");
			return;
		}
		int count = cmList.Count;
		if (isLeftOrElseRight) {
			curIndex--;
		} else {
			curIndex++;
		}
		CreateInfoPanel (_group, false, addDepth);
	}

	/// <summary>
	/// A one-element list, so both paging buttons stay hidden.
	/// </summary>
	public static void ShowWithSingleCard (LoadCardBase baseScript, int addDepth)
	{
		List<LoadCardBase> list = new List<LoadCardBase> ();
		list.Add (baseScript);
		ShowWithLoadScripts (baseScript.group, list, baseScript, addDepth);
	}

	/// <summary>
	/// Models are collected in the same order as the scripts, so an index is valid in both lists.
	/// </summary>
	public static void ShowWithLoadScripts (CardGroupModel group, List<LoadCardBase> cardList, LoadCardBase baseScript, int addDepth)
	{
		List<CardModel> list = new List<CardModel> ();
		for (int i = 0; i < cardList.Count; i++) {
			list.Add (cardList [i].cm);
		}
		ShowWithCardModels (group, list, cardList, baseScript.cm, addDepth);
	}

	public static void ShowWithCardModels (CardGroupModel group, List<CardModel> cms, List<LoadCardBase> withListCardsBase, CardModel curCm, int addDepth)
	{
		cmList = cms;
		withLoadList = withListCardsBase;
		// A card that is not in the list is shown alone, which disables paging.
		curIndex = cardPosInList (cms, curCm);
		if (curIndex == -1) {
			cmList = new List<CardModel> { curCm };
			curIndex = 0;
		}
		CreateInfoPanel (group, true, addDepth);
	}

	/// <summary>
	/// Matches by reference and returns the first script holding the model, or null when none does.
	/// </summary>
	private static LoadCardBase CheckWithLoadBase (CardModel cm)
	{
		if (withLoadList == null) {
			Debug.LogError ("withLoadList不能为空！");
			return null;
		}
		for (int i = 0; i < withLoadList.Count; i++) {
			if (withLoadList [i].cm == cm) {
				return withLoadList [i];
			}
		}
		return null;
	}

	/// <summary>
	/// The first script in withLoadList decides whether the button bar is shown for every card in
	/// the list. That script must carry a ClickCardBehaviour, and the list must not be empty.
	/// </summary>
	private static void CreateInfoPanel (CardGroupModel group, bool showAnim, int addDepth)
	{
		_addDepth = addDepth;
		CardModel cm = cmList [curIndex];
		LoadCardBase loadCardBase = CheckWithLoadBase (cm);
		bool isNeedShowBtnOK = withLoadList [0].GetComponent<ClickCardBehaviour> ().isNeedShowBtnOK;
		// Removes the previous dialog, including the one running a paging click, so only one
		// dialog is open.
		DestroyOldCardDetail ();
		CommonDialogFrameCtrl commonDialogFrameCtrl = CommonDialogFrameCtrl.ShowFrameWithoutCommonBg ("ScenePrefabs/CardInfo/CardInfoNew", 1f, addDepth);
		if (showAnim) {
			commonDialogFrameCtrl.playShowGradual (ShowGradual.enumDir.Horizon_LeftBegin, 0.3f);
		}
		commonDialogFrameCtrl.closeWhenClickFrame = false;
		nowCardInfoGo = commonDialogFrameCtrl.gameObject;
		CardInfoBehaviour componentInChildren = commonDialogFrameCtrl.GetComponentInChildren<CardInfoBehaviour> ();
		componentInChildren.frameCtrl = commonDialogFrameCtrl;
		// The enlarged card is drawn at scale 1.45 at a fixed position inside the anchor.
		componentInChildren.InitWithCardmodel (group, cm, loadCardBase, isNeedShowBtnOK, 1.45f, new Vector3 (-52f, 32f, 0f));
	}

	/// <summary>
	/// Resets the remembered tab so the next fresh open starts on detail, and refreshes the group
	/// cost label.
	/// </summary>
	public bool OnFrameClose ()
	{
		curClickType = ClickType.None;
		CardHelper.RefreshCardGroupCostLabel (_groupType);
		return true;
	}

	private void OnClickReturn ()
	{
		frameCtrl.OnClickClose ();
		// At the JingDuAdd open level, the guide then points to the head frame's return button.
		if (RoleData.Own ().Lv == LevelOpenSystem.openLv (BattleUILogicType.JingDuAdd) && HeadFrameBehaviour.GetInstance ().goReturn != null) {
			StoryGuideDialogCtrl.JudgeAndShowNextWithSide (3, 6, HeadFrameBehaviour.GetInstance ().goReturn, UIAnchor.Side.BottomRight, null, false);
		}
	}

	/// <summary>
	/// Compares by reference and returns the first match, or -1 if there is none.
	/// </summary>
	private static int cardPosInList (List<CardModel> cms, CardModel curCm)
	{
		for (int i = 0; i < cms.Count; i++) {
			if (cms [i] == curCm) {
				return i;
			}
		}
		return -1;
	}

	private static void DestroyOldCardDetail ()
	{
		if (nowCardInfoGo != null) {
			UnityEngine.Object.Destroy (nowCardInfoGo);
			nowCardInfoGo = null;
		}
	}
}
