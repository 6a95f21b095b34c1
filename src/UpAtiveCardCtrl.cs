/*
 * Panel for raising a card's active skill. It has two modes switched by a button: normal leveling,
 * paid in soul, and awakening, paid in items listed in card_juexing.json. ShowUpAtiveCard
 * instantiates the prefab and calls Init, which loads the awakening table, builds this card's
 * awakening stages, and draws the current mode. Each mode's refresh looks up the current and next
 * skill, builds their descriptions from the card's group-adjusted hp, force and intellect, and
 * hands everything to InitInfo. A successful request reloads the parent CardInfoBehaviour,
 * refreshes the labels, plays an effect, and updates red points for whichever card-group scene is
 * open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UpAtiveCardCtrl : MonoBehaviour {
	public GameObject skillTexGo;

	/// <summary>
	/// Null until Init runs; JudgeSubmit checks for that before any request is sent.
	/// </summary>
	private CardModel _mCurModel = null;

	public UILabel curLevelDescribe;
	public UILabel nextLevelDescribe;

	public UILabel skillLevel;
	public UILabel totalBaoshi;
    
	public UILabel skillName;
    public UILabel skillCdTime;

	public GameObject goExpend;
	public UILabel costBaoshi;

    public UILabel currentSoul;
    /// <summary>
    /// Filled in Awake by index from Strings.UpActiveCard, so that string list needs at least as
    /// many entries as this array.
    /// </summary>
    public UILabel[] UpActiveCard;
    public GameObject expendIconAnchor;
    public GameObject curIconAnchor;
    public GameObject curIconAnchorZiHun;
	/// <summary>
	/// The cost of the next normal level, written by InitInfo. The awakening refresh passes 0, and
	/// JudgeSubmit compares this value with the player's Soul.
	/// </summary>
	private int _needBaoshiToUp;
    private CardInfoBehaviour _parentCtrl;

    public GameObject LevelUpEffect;

    public GameObject btnUpToMax;
    public GameObject btnUps;
    public GameObject btnJueXing;
    public UILabel btnJueXingLabel;

    public GameObject btnSwitchType;

    /// <summary>
    /// The whole awakening table keyed by card id string. A card's value is a list of four-element
    /// rows, and refreshUI uses the presence of the key to decide whether the mode button is shown.
    /// </summary>
    private Dictionary<string, object> _dicJueXingInfo = null;

    public GameObject juexingCostAnchor;
    public GameObject juexingUpEffect;

    public GameObject btnAdd;

    public GameObject btnUpOnce;

    public UILabel btnUpToMaxLabel;
    public UILabel skillPartTitle;

    public UILabel btnSwitchTypeLabel;

    /// <summary>
    /// Starts in normal mode; only OnClickSwitchType changes it.
    /// </summary>
    private CurrUpAtiveType _currUpAtiveType = CurrUpAtiveType.Nomal;

    /// <summary>
    /// 当前卡牌的 觉醒信息（id,觉醒前 技能id,觉醒后 技能id，觉醒需要物品字符串）
    /// </summary>
    private Dictionary<int, JueXingInfoData> _currCardJueXingInfos = null;
    public UILabel currLevelName;
    public UILabel nextLevelName;

    /// <summary>
    /// 当前卡牌觉醒最大次数
    /// </summary>
    private int _maxJueXingTime = 0;

    /// <summary>
    /// 当前升级类型
    /// </summary>
    private enum CurrUpAtiveType
    {
        Nomal = 1,//普通升级
        JueXing = 2,//觉醒
    }

    private void Awake()
    {
        initAwake();
    }

    private void initAwake()
    {
        for (int i = 0; i < UpActiveCard.Length; i++)
        {
            UpActiveCard[i].text = Strings._(Strings.UpActiveCard[i], true);
        }

        btnJueXingLabel.text = Strings._(Strings.UpAtiveSkillJueXing, true);
    }

	// Use this for initialization
	void Start () 
    {
        RoleOwnSelfInfo myInfo = RoleData.Own();
        int currLv = myInfo.Lv;
        // The guide step runs only when the player's level exactly equals the level that opens
        // skill upgrading. If the up-to-max button reference is missing, the guide is interrupted
        // instead.
        if (currLv == LevelOpenSystem.openLv(BattleUILogicType.SkillAdd))
        {
            if (btnUpToMax != null)
            {
                StoryGuideDialogCtrl.JudgeAndShowNext(5, 2, btnUpToMax);
            }
            else
            {
                StoryGuideDialogCtrl.JudgeAndInterruptGuide();
            }
        }

        refreshSoulLabel();
        // The soul and violet-soul icons are drawn at the panel's current top depth at scale 0.4.
        // The cost icon is drawn 45 below that depth at scale 1, marked as a cost item.
        int currCardInfoDepth = Common.GetMaxDepthOfChilds(gameObject);
        AwardItemUICtrl.Show(new AwardData(AwardType.Soul), curIconAnchor, Vector3.zero, currCardInfoDepth, 0.4f, false);
        AwardItemUICtrl.Show(new AwardData(AwardType.Violesoul), curIconAnchorZiHun, Vector3.zero, currCardInfoDepth, 0.4f, false);
        AwardItemUICtrl.Show(new AwardData(AwardType.Soul), expendIconAnchor, Vector3.zero, currCardInfoDepth - 45, 1f, true, "Default", AwardItemType.TypeCost);
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    private void refreshSoulLabel()
    {
        RoleOwnSelfInfo myInfo = RoleData.Own();
        // Normal mode fills the "#" placeholder with the soul count; awakening mode appends the
        // violet-soul count after the label text.
        if (_currUpAtiveType == CurrUpAtiveType.Nomal)
        {
            currentSoul.text = Strings._(Strings.CurrentSoul, true).Replace("#", myInfo.Soul.ToString());
        }
        else
        {
            currentSoul.text = Strings._(Strings.CurrentViolesoul, true) + myInfo.violesoul.ToString();
        }
        
    }

	public static void ShowUpAtiveCard(CardInfoBehaviour parentCtrl, Transform parentTr, CardModel cm, int addDepth)
    {
        GameObject go = Instantiate(Resources.Load("ScenePrefabs/CardInfo/UpAtiveCard")) as GameObject;
        var tran = go.transform;
        tran.parent = parentTr;
        tran.localPosition = Vector3.zero;
        tran.localScale = Vector3.one;
        Common.AddDepthOfChilds(go, addDepth);
        go.GetComponent<UpAtiveCardCtrl>().Init(parentCtrl, cm);
    }

    public void Init(CardInfoBehaviour parentCtrl, CardModel cm)
    {
        //向父级控件伸出手 得到它的母卡信息
        _parentCtrl = parentCtrl;

        // Init must run before any refresh, because refreshUI and getJueXingInfosByCardId read
        // _mCurModel and _dicJueXingInfo, and the refreshes read _parentCtrl.
        _mCurModel = cm;
        // The "as" cast gives null when the data is not a dictionary, and refreshUI's ContainsKey
        // call on it would then throw.
        _dicJueXingInfo = DataService.GetData("card_juexing.json") as Dictionary<string, object>;

        _currCardJueXingInfos = getJueXingInfosByCardId();

        refreshUI();

    }

    private void refreshUI()
    {
        if (_currUpAtiveType == CurrUpAtiveType.Nomal)//当前  普通升级
        {
            btnSwitchTypeLabel.text = Strings._(Strings.GoToJueXingSkill, true);
            // Only the button set for the current mode is active, so OnClickJueXing can only be
            // reached in awakening mode.
            btnUps.SetActive(true);
            btnJueXing.SetActive(false);
            refreshBaseInfo();
        }
        else
        {
            btnSwitchTypeLabel.text = Strings._(Strings.GoToNomalUpSkill, true);
            btnUps.SetActive(false);
            btnJueXing.SetActive(true);
            refreshJueXingSkillInfo();
        }

        //显示或者隐藏觉醒按钮 

        if (_dicJueXingInfo.ContainsKey(_mCurModel.cardId.ToString()))//能觉醒
        {
            // The mode switch button is shown only for cards listed in the awakening table.
            btnSwitchType.SetActive(true);
        }
        else
        {
            btnSwitchType.SetActive(false);
        }

    }

    /// <summary>
    /// 切换按钮
    /// </summary>
    private void OnClickSwitchType()
    {
        // Flips the mode and swaps the visible currency icon; the add button is shown only in
        // normal mode. The soul label is refreshed after the mode changes, so it reads the new
        // mode, and refreshUI then redraws the rest.
        if (_currUpAtiveType == CurrUpAtiveType.Nomal)
        {
            _currUpAtiveType = CurrUpAtiveType.JueXing;
            btnAdd.SetActive(false);
            curIconAnchorZiHun.SetActive(true);
            curIconAnchor.SetActive(false);
            refreshSoulLabel();
        }
        else
        {
            _currUpAtiveType = CurrUpAtiveType.Nomal;
            curIconAnchorZiHun.SetActive(false);
            curIconAnchor.SetActive(true);
            btnAdd.SetActive(true);
            refreshSoulLabel();
        }
        refreshUI();
    }

    /// <summary>
    /// 觉醒按钮
    /// </summary>
    private void OnClickJueXing()
    {
        //先请求  然后刷新技能描述 花费和info  然后刷新 紫魂数值

        DataHelper.GetInstance().RequestCommon(CommonReqType.CardJueXing, false, "" + _mCurModel.pcId,
            (ushort m, ushort s, Dictionary<string, object> rst) =>
            {
                // An empty errmsg means success; any other text is shown as a short alert and
                // nothing on the panel is refreshed.
                string ret = rst["errmsg"].ToString();
                if (string.IsNullOrEmpty(ret))
                {
                    juexingUpEffect.GetComponent<EffectController>().Play(false);
                    //刷新侧边条  顶部和底部  以及 卡牌解析
                    _parentCtrl.Reload(rst);
                    refreshSoulLabel();//刷新紫魂个数
                    // Only the awakening view is redrawn here, since this button is active only in
                    // awakening mode.
                    refreshJueXingSkillInfo();
                }
                else
                {
                    AlertManager.ShowMini(ret);
                    return;
                }
            });
    }

    /// <summary>
    /// 普通升级显示
    /// </summary>
    private void refreshBaseInfo()
    {
        CardGroupModel parentCtrlGroup = _parentCtrl.GetGroupForThisCard();
        CardModel cm = _mCurModel;
        SkillInfo currLevelSkSp = SkillSystem.GetInstance().querySkill(cm.active_skill, cm.active_skill_lv);
        SkillInfo nextLevelSkSp = SkillSystem.GetInstance().querySkill(cm.active_skill, cm.active_skill_lv + 1);
        // Draws only when the current level resolves, and either the next level exists or the
        // current level is already the maximum. At the maximum the next query can be null and the
        // panel still draws, with empty next-level text.
        if (currLevelSkSp != null && (nextLevelSkSp != null || currLevelSkSp.Lv == Common.GetMaxActiveSkillLv()))
        {
            string skillImg = currLevelSkSp.skBase.sIcon + ".jpg";
            string skillName = currLevelSkSp.skBase.Name;
            string curDesc;
            string nextTitle, nextDesc, skLv;
            string skNameWithOutLv = currLevelSkSp.skBase.NameWithoutLv;
            skLv = "" + currLevelSkSp.skBase.Lv;

            int hp = cm.GetHpWithGroup(parentCtrlGroup);
            int force = cm.GetForceWithGroup(parentCtrlGroup);
            int intell = cm.GetIntellWithGroup(parentCtrlGroup);

            curDesc = SkillSystem.CompoundSkillDescription(cm.name, hp, force, intell, currLevelSkSp);
            // At the maximum level nextLevelSkSp is not read, which keeps a null next skill from
            // being dereferenced.
            if (currLevelSkSp.Lv < Common.GetMaxActiveSkillLv())
            {
                nextTitle = nextLevelSkSp.skBase.Name;
                nextDesc = SkillSystem.CompoundSkillDescription(cm.name, hp, force, intell, nextLevelSkSp);
            }
            else
            {
                nextTitle = string.Empty;
                nextDesc = string.Empty;
            }

            // The cost covers one level, from the current level to the next, including when the
            // request asks to go to the maximum.
            int needBaoShi = cm.CalculateUpSkExpend(cm.active_skill_lv, cm.active_skill_lv + 1);
            string cdText = "";

            string subText = string.Empty;
            float subCD = cm.GetSubCd(parentCtrlGroup);
            if (subCD > 0)
            {
                // subCD is a fraction. For example, 0.125 gives "(-12.5%)" and 0.05 gives
                // "(-5.0%)", because "#0.0" keeps at least one integer digit and exactly one
                // decimal.
                subText = "(-" + (subCD * 100f).ToString("#0.0") + "%)";
                cdText = Strings._(Strings.SkillCd, true).Replace("#", "[00FF00]" + currLevelSkSp.skBase.MaxCoolDownTime + subText + "[-]");
            }
            else
            {
                cdText = Strings._(Strings.SkillCd, true).Replace("#", currLevelSkSp.skBase.MaxCoolDownTime + ""); 
            }
            // The cooldown label is written one frame later through delayRefreshLabel; the
            // awakening refresh does the same.
            StartCoroutine(delayRefreshLabel(cdText));

            string currTitle = Strings._(Strings.Effect, true);
            string nextTitleFinal = Strings._(Strings.NextLevel, true);
            // Passes null as the awakening cost, and InitInfo shows the soul cost because the mode
            // is normal.
            this.InitInfo(skillImg, skillName, curDesc, nextTitle, nextDesc, skLv, needBaoShi, RoleData.Own().Baoshi, skNameWithOutLv, currTitle, nextTitleFinal, null);
        }
        else
        {
            Debug.LogError("error! sk == null");
        }
    }

    /// <summary>
    ///初始化 觉醒 技能和花费信息
    /// </summary>
    /// <returns>觉醒技能信息</returns>
    private Dictionary<int,JueXingInfoData> getJueXingInfosByCardId()
    {
        // Each row is [skill id before, awakening count, skill id after, cost string], and the
        // result is keyed by awakening count. For example, the row ["101","1","205",cost] becomes
        // entry 1. A later row with the same count replaces an earlier one, rows of another length
        // are logged and skipped, and a card with no table entry yields an empty dictionary.
        Dictionary<int, JueXingInfoData> tempDic = new Dictionary<int, JueXingInfoData>();
        if (_dicJueXingInfo.ContainsKey(_mCurModel.cardId.ToString()))
        {
            List<object> data = _dicJueXingInfo[_mCurModel.cardId.ToString()] as List<object>;
            for (int i = 0; i < data.Count; ++i)
            {
                List<object> dataInner = data[i] as List<object>;
                if (dataInner.Count == 4)
                {
                    for (int j = 0; j < dataInner.Count; ++j)
                    {
                        int BeforeSkillId = int.Parse(dataInner[0].ToString());
                        int JueXingTime = int.Parse(dataInner[1].ToString());
                        int AfterSkillId = int.Parse(dataInner[2].ToString());
                        List<AwardData> JueXingCost = AwardSystem.PreviewAwardsByNetString(dataInner[3].ToString(), false);

                        JueXingInfoData jxInfo = new JueXingInfoData(_mCurModel.cardId, BeforeSkillId, JueXingTime, AfterSkillId, JueXingCost);

                        tempDic[JueXingTime] = jxInfo;

                        if (JueXingTime > _maxJueXingTime)
                        {
                            _maxJueXingTime = JueXingTime;
                        }
                    }
                }
                else
                {
                    Debug.LogError("err : count 错误 : " + dataInner.Count);  
                }
            }
        }

        return tempDic;
    }

    private void refreshJueXingSkillInfo()
    {
        CardGroupModel parentCtrlGroup = _parentCtrl.GetGroupForThisCard();
        CardModel cm = _mCurModel;

        // The current skill is queried by the card's own skill id and level, so after an earlier
        // awakening it is the awakened skill.
        SkillInfo currLevelSkSp = SkillSystem.GetInstance().querySkill(cm.active_skill, cm.active_skill_lv);//当前技能不一定是觉醒前技能 有可能是以前觉醒的结果

        int jueXingTime = cm.juexingTimes;//觉醒次数

        SkillInfo nextLevelSkSp = null;
        List<AwardData> jueXingCost = null;
        // Looks up the stage after the current awakening count. With juexingTimes 1 it reads entry
        // 2, queries that entry's skill at the card's current skill level, and takes that entry's
        // cost.
        if (_currCardJueXingInfos.ContainsKey(jueXingTime+1))
        {
            nextLevelSkSp = SkillSystem.GetInstance().querySkill(_currCardJueXingInfos[jueXingTime + 1].currJueXingSkillId, cm.active_skill_lv);//从基础信息里 拿下一个觉醒技能信息
            jueXingCost = _currCardJueXingInfos[jueXingTime + 1].jueXingCost;
        }

        // Draws when the next stage resolves or the count has reached _maxJueXingTime. In the
        // second case the next texts are empty and the cost is null, so InitInfo shows no cost
        // icons.
        if (currLevelSkSp != null && (nextLevelSkSp != null || jueXingTime >= _maxJueXingTime))
        {
            string skillImg = currLevelSkSp.skBase.sIcon + ".jpg";
            string skillName = currLevelSkSp.skBase.Name;
            string curDesc;
            string nextTitle, nextDesc, skLv;
            string skNameWithOutLv = currLevelSkSp.skBase.NameWithoutLv;
            skLv = "" + currLevelSkSp.skBase.Lv;

            int hp = cm.GetHpWithGroup(parentCtrlGroup);
            int force = cm.GetForceWithGroup(parentCtrlGroup);
            int intell = cm.GetIntellWithGroup(parentCtrlGroup);

            curDesc = SkillSystem.CompoundSkillDescription(cm.name, hp, force, intell, currLevelSkSp);

            if (nextLevelSkSp != null)
            {
                nextTitle = nextLevelSkSp.skBase.Name;
                nextDesc = SkillSystem.CompoundSkillDescription(cm.name, hp, force, intell, nextLevelSkSp);
            }
            else
            {
                nextTitle = string.Empty;
                nextDesc = string.Empty;
            }

            string cdText = string.Empty;

            string subText = string.Empty;
            float subCD = cm.GetSubCd(parentCtrlGroup);
            if (subCD > 0)
            {
                subText = "(-" + (subCD * 100f).ToString("#0.0") + "%)";
                cdText = Strings._(Strings.SkillCd, true).Replace("#", "[00FF00]" + currLevelSkSp.skBase.MaxCoolDownTime + subText + "[-]");
            }
            else
            {
                cdText = Strings._(Strings.SkillCd, true).Replace("#", currLevelSkSp.skBase.MaxCoolDownTime + "");
            }
            StartCoroutine(delayRefreshLabel(cdText));

            string currTitle = currLevelSkSp.skBase.NameWithoutLv;
            string nextTitleFinal = nextLevelSkSp == null ? string.Empty : nextLevelSkSp.skBase.NameWithoutLv;
            // Passes 0 as the level cost, so _needBaoshiToUp becomes 0 while awakening mode is
            // shown.
            this.InitInfo(skillImg, skillName, curDesc, nextTitle, nextDesc, skLv, 0, RoleData.Own().Baoshi, skNameWithOutLv, currTitle, nextTitleFinal, jueXingCost);

        }
        else
        {
            Debug.LogError("error! sk == null");
        }

    }

    private IEnumerator delayRefreshLabel(string text)
    {
        // Yielding 0 resumes the coroutine on the next frame before the label is set.
        yield return 0;
        skillCdTime.text = text;
    }

	private void InitInfo(string skillImg, string curName, string curDesc, 
		string nextName, string nextDesc, string skLv, 
        int needBaoshiToUp, int totBaoshi, string skName, string currLevelTitle, string nextLevelTitle, List<AwardData> costJueXing = null)
	{
		// Loads the skill icon texture by file name under SkillIcons.
		TextureLoader.BeginLoad(skillTexGo, "SkillIcons/" + skillImg, true, 0, null);

		_needBaoshiToUp = needBaoshiToUp;

		curLevelDescribe.text = curDesc;
		nextLevelDescribe.text = nextDesc;
        
		skillLevel.text = skLv;
        skillName.text = skName;

        currLevelName.text = currLevelTitle;
        nextLevelName.text = nextLevelTitle;
        
        // Old awakening cost icons are cleared on every call, so repeated refreshes and mode
        // switches do not stack icons.
        Common.ClearAllOldContents(juexingCostAnchor.transform);
        //花费
        if (_currUpAtiveType == CurrUpAtiveType.Nomal)
        {
            goExpend.SetActive(true);
            costBaoshi.text = _needBaoshiToUp.ToString();
        }
		else 
		{
			goExpend.SetActive(false);
            // In awakening mode the cost grid is drawn only when a cost list was given; after the
            // last stage the anchor stays empty.
            if (costJueXing != null)
            {
                AwardItemUICtrl.ShowGrid(costJueXing, juexingCostAnchor, 3, 120, 50, Common.GetMaxDepthOfChilds(gameObject) - 45, 1f, true, "Default", AwardItemType.TypeCost);
            }
		}

	}

	private void OnClickUpOnce()
    {
        // Returns early when the level-12 gate in LevelOpenSystem fails, before any other check.
        if (!LevelOpenSystem.needOpenByLv(12, true))
        {
            return;
        }
		if (JudgeSubmit()) 
		{
			RequestUpAtiveCard(_mCurModel.pcId, false);
		}
	}

	private void OnClickUpToMax() 
    {
        if (!LevelOpenSystem.needOpenByLv(12, true))
        {
            return;
        }
        if (JudgeSubmit())
        {
            RequestUpAtiveCard(_mCurModel.pcId, true);
        }
	}

	/// <summary>
	/// Checks run in order: a model is set, the skill level is below develop_level, and the
	/// player's Soul covers one level's cost. Low soul opens a modal that leads to OnClickBuySoul.
	/// Up-to-max uses the same one-level check.
	/// </summary>
	public bool JudgeSubmit()
	{
		if (_mCurModel == null) 
		{
			Debug.LogError("null");
			return false;
		}
		if (_mCurModel.active_skill_lv >= _mCurModel.develop_level) 
		{
			AlertManager.ShowMini(Strings._(Strings.SkillMaxLevel, true));
			return false;
		}
		RoleOwnSelfInfo myInfo = RoleData.Own();
		if (myInfo.Soul < _needBaoshiToUp) 
		{
            AlertManager.ShowModal(Strings._(Strings.ResourceLessTip, true), OnClickBuySoul);
			return false;
		}

		return true;
	}

    public void RequestUpAtiveCard(int pcid, bool isToMax)
    {
        // Sends pc_id, is_to_max as 1 or 0, develop_type 1 and zhujiang_id 0 as message 3/313,
        // with null given as the failure callback.
        Dictionary<string, object> sendData = new Dictionary<string, object>();
        sendData.Add("pc_id", pcid);
		sendData.Add("is_to_max", isToMax ? 1 : 0);
		sendData.Add("develop_type", 1);
		sendData.Add("zhujiang_id", 0);
        DataHelper.GetInstance().SendDataAsync(3, 313, sendData, false,
            OnUpAtiveCardSuccess, null);
    }

    public void OnUpAtiveCardSuccess(ushort m, ushort s, Dictionary<string, object> dicRst)
    {
        //刷新侧边条
        _parentCtrl.Reload(dicRst);
		refreshSoulLabel();
        refreshBaseInfo();
        LevelUpEffect.GetComponent<EffectController>().Play(true);

        if (SceneManager.GetInstance().CurSceneCmd == Scenes.CardGroupEdit)
        {
            GameObject gCardGruop = ObjectManage.GetMarkObject("CardGroup");
            if (gCardGruop != null)
            {
                CardGroupModel cgm = CardSystem.GetInstance().CurrentCardList;
                LoadCardGroup lcg = gCardGruop.GetComponent<LoadCardGroup>();
                var arr = cgm.cm;
                // Refreshes the red point of every slot holding this card, matched by pcId; empty
                // slots are skipped.
                for (int i = 0; i < arr.Length; ++i)
                {
                    if (arr[i] != null  && arr[i].pcId == _mCurModel.pcId)
                    {
                        lcg.RefreshRedPoint(i, false, arr[i]);
                    }
                }
            }
        }
        else if (SceneManager.GetInstance().CurSceneCmd == Scenes.ShiLiCardGroupEdit)
        {
            bool isYj = ShiLiCardGroupEditCtrl.inst.isYuanjunView;
            if (isYj == false)//在增援列表页不刷新 界面
            {
                // Runs only when the reinforcement view is not open, as the check above shows.
                GameObject gCardGruop = ObjectManage.GetMarkObject("ShiliCardGroup");
                if (gCardGruop != null)
                {
                    ShiLiLoadCardGroupCtrl lcg = gCardGruop.GetComponent<ShiLiLoadCardGroupCtrl>();
                    lcg.RefreshRedPointAfterGrowCard(_mCurModel);
                }
            }
        }
        else if (SceneManager.GetInstance().CurSceneCmd == Scenes.KuaFuCardGroupEdit)
        {
            GameObject gKuaFuCardGroup = ObjectManage.GetMarkObject("KuaFuCardGroup");
            if (gKuaFuCardGroup != null)
            {
                KuaFuLoadCardGroupCtrl kfLoad = gKuaFuCardGroup.GetComponent<KuaFuLoadCardGroupCtrl>();
                kfLoad.RefreshRedPointAfterGrowCard(_mCurModel);
            }
            Debug.LogError("跨服相关：TOCHECK");
        }

        // The parent's red points are refreshed whatever scene is open.
        _parentCtrl.RefreshRedPoints();
    }

    private void OnClickHelp()
    {
        HelpCtrl.GetInstance(false, string.Empty, 4,1f,true);
    }

    private void OnClickBuySoul()
    {
        // After a shortcut purchase only the soul label is refreshed; the rest of the panel keeps
        // its values.
        ShortcutBuyCtrl.ShortcutBuy(ShortBuyType.Soul, (data, rst) =>
        {
            refreshSoulLabel();
        });
    }

}
