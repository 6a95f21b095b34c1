/*
 * Makes a card object clickable: a tap opens the card info dialog through CardInfoBehaviour, and
 * holding the press raises a static long-press callback. Before a click, owners can set what the
 * dialog pages through with willShowInfoWithCardModels or willShowInfoWithScripts. If neither is
 * called, the card is shown alone. CardInfoBehaviour reads isNeedShowBtnOK to decide whether the
 * dialog shows its button bar.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClickCardBehaviour : Controller
{
	/// <summary>
	/// Returning false from onclkCard stops the default opening of the info dialog.
	/// </summary>
	public delegate bool OnClkCard (GameObject go);

	public delegate bool OnLongPressDelegate (GameObject go);

	private bool _hasDrag;

	public GameObject CardInfoPanelPrefab;

	private List<CardModel> _infoCmList;

	private List<LoadCardBase> _infoWithLoadList;

	private GameObject rootPanel;

	public int addDepthElse;

	public static OnClkCard onclkCard;

	public static OnLongPressDelegate onLongPress;

	public bool isNeedShowBtnOK = true;

	public bool isCardCanBeClick = true;

	/// <summary>
	/// Tick when the press began, or -1 when the object is not pressed.
	/// </summary>
	private int _pressTick = -1;

	private void Awake ()
	{
		UIEventListener.Get (base.gameObject).onPress = OnEventListenerPress;
	}

	private void OnEventListenerPress (GameObject go, bool isPress)
	{
		if (isPress) {
			_pressTick = Common.Tick;
		} else {
			_pressTick = -1;
		}
	}

	private bool OnLongPress ()
	{
		if (_hasDrag) {
			return false;
		}
		if (onLongPress != null) {
			return onLongPress (base.gameObject);
		}
		return false;
	}

	private void Start ()
	{
	}

	public bool HasDrag {
		get {
			return _hasDrag;
		}
		set {
			_hasDrag = value;
		}
	}

	private void OnEnable ()
	{
	}

	private void OnDisable ()
	{
	}

	private void Update ()
	{
		// After 200 ticks of holding, the long-press callback runs every frame while it returns
		// true. For example, with a press at tick 1000, it runs from tick 1200 until it returns
		// false, a drag happens or the press ends.
		if (_pressTick != -1 && Common.Tick - _pressTick >= 200 && !OnLongPress ()) {
			_pressTick = -1;
		}
	}

	public void willShowInfoWithCardModels (List<CardModel> infoCmList, List<LoadCardBase> infoWithLoadList)
	{
		_infoCmList = infoCmList;
		_infoWithLoadList = infoWithLoadList;
	}

	public void willShowInfoWithScripts (List<LoadCardBase> loadList)
	{
		_infoCmList = null;
		_infoWithLoadList = loadList;
	}

	/// <summary>
	/// The checks run in this order: drag, external veto, the isCardCanBeClick flag, an active drag
	/// guide step, then the material card.
	/// </summary>
	private void OnClick ()
	{
		if (_hasDrag) {
			return;
		}
		if (onclkCard != null && !onclkCard (base.gameObject)) {
			return;
		}
		if (!isCardCanBeClick) {
			return;
		}
		SlideCards.JudgeAndRefreshCardsInfoList ();
		StoryGuideDialogCtrl existInstance = StoryGuideDialogCtrl.GetExistInstance ();
		if (existInstance != null && existInstance.CurData.isDrag) {
			return;
		}
		int materialCardId = int.Parse (ConfigSystem.GetInstance ().GetParamByKey ("card_id_material"));
		rootPanel = ObjectManage.GetBaseObject ("Panel");
		LoadCardBase baseScript = base.transform.GetComponent<LoadCardBase> ();
		if (baseScript != null && baseScript.cm != null) {
			CardModel cm = baseScript.cm;
			if (cm.cardId == materialCardId) {
				Debug.Log ("此卡是凤凰令， 不能点击~~");
				return;
			}
			if (baseScript.group != null) {
				// For a card with a group, the dialog opens only inside the callback passed for
				// that group's role.
				OtherPlayerHelper.JudgeRequestOtherPlayerCardsByRole (baseScript.group.role, delegate {
					startShow (baseScript);
				});
			} else {
				startShow (baseScript);
			}
		} else {
			Debug.LogError ("err! baseScript == null!");
		}
	}

	private void startShow (LoadCardBase baseScript)
	{
		// Models and scripts page through the given models, and scripts alone page through their
		// models. With neither, the card is shown alone. Models without scripts match no branch,
		// so nothing opens.
		int addDepth = DataDef.CardInfoCommonAddDepth + addDepthElse;
		if (_infoCmList != null && _infoWithLoadList != null) {
			CardInfoBehaviour.ShowWithCardModels (baseScript.group, _infoCmList, _infoWithLoadList, baseScript.cm, addDepth);
		} else if (_infoCmList == null && _infoWithLoadList != null) {
			CardInfoBehaviour.ShowWithLoadScripts (baseScript.group, _infoWithLoadList, baseScript, addDepth);
		} else if (_infoCmList == null && _infoWithLoadList == null) {
			CardInfoBehaviour.ShowWithSingleCard (baseScript, addDepth);
		}
	}
}
