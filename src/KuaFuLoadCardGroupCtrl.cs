/*
 * Edits the five-slot cross-server card group. StartLoad rebuilds the slot cards and tip bags from
 * the current group, then refreshes the team bonus list and every slot's red points. The current
 * group is looked up again on each call through KuaFucardGroupEditCtrl.inst.curGroupNum and
 * KuaFuCardSystem, so every refresh follows whichever group number is selected at that moment. Red
 * point objects are cached per slot in _rpSlots and _rpCards and are only created or destroyed
 * when their state changes. While enabled, the component hooks scene return, to commit the group
 * before going back, and card filtering, to leave out the group's main cards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KuaFuLoadCardGroupCtrl : MonoBehaviour
{
    /// <summary>
    /// Slot count; it sizes the red point caches, and init indexes slots, tipBagAnchors and
    /// group.cm up to this count.
    /// </summary>
    private const int _countGroupCards = 5;


    public GameObject TeamBonusgrid;

    public GameObject[] slots;
    public GameObject[] locks;
    public UILabel[] lockTips;

    public GameObject[] tipBagAnchors;
    public GameObject[] rpSlots;

    public GameObject[] rpCards;


    /// <summary>
    /// One cached red point per slot; null means no red point is shown for that slot.
    /// </summary>
    private RedPointDialogCtrl[] _rpSlots = new RedPointDialogCtrl[_countGroupCards];
    private RedPointDialogCtrl[] _rpCards = new RedPointDialogCtrl[_countGroupCards];

    public GameObject isADd;
    public CardGroupAndShiLiZJSlotCtrl[] slotCtrls;

    public GameObject CardPrefab;

    public bool hasStarted = false;

    void OnEnable()
    {
        // These handlers are added in OnEnable and removed again in OnDisable, so they only run
        // while this panel is active.
        SceneManager.onWillReturnScene += this.OnWillReturnScene;
        MiniBoxCardFilter.onBeforFilterResult += this.BeforeCardFilter;
    }

    void OnDisable()
    {
        SceneManager.onWillReturnScene -= this.OnWillReturnScene;
        MiniBoxCardFilter.onBeforFilterResult -= this.BeforeCardFilter;
    }


    /// <summary>
    /// Returns false and commits the group through Common.JudgeAndCommitGroup instead; the callback
    /// unsubscribes this handler first, so it is no longer registered when App.Forward runs.
    /// </summary>
    private bool OnWillReturnScene()
    {
        Common.JudgeAndCommitGroup(GroupModelType.KuaFu, () =>
        {
            SceneManager.onWillReturnScene -= this.OnWillReturnScene;
            App.Forward(Scenes.KuaFumain);
        });

        return false;
    }



    public void StartLoad()
    {
        init();
        // hasStarted only turns true after init has built the slot cards.
        hasStarted = true;

        RefreshTeamAdd();
        RefreshCurrGroupAllRedpoint();
    }

    public void RefreshCurrGroupAllRedpoint()
    {
        // With no group, an array of five nulls is used instead, so every slot is treated as
        // empty.
        CardGroupModel group = GetCurKuaFuGroupModel();
        CardModel[] cms = new CardModel[_countGroupCards];
        if (group != null)
        {
            cms = group.cm;
        }
        // The loop runs over rpSlots, not cms: if rpSlots has 5 entries and cms only 3, slots 3
        // and 4 are refreshed as empty with no card.
        for (int i = 0; i < rpSlots.Length; i++)
        {
            if (cms.Length > i)
            {
                RefreshRedPoint(i, cms[i] == null, cms[i]);
            }
            else
            {
                RefreshRedPoint(i, true, null);
            }
        }
    }

    private void init()
    {
        CardGroupModel group = GetCurKuaFuGroupModel();
        for (int i = 0; i < _countGroupCards; ++i)
        {
            // The old card is found by its fixed child name "kuafuGroup_card".
            Transform slotCard = slots[i].transform.FindChild("kuafuGroup_card");
            if (slotCard != null)
            {
                // DestroyImmediate removes the old card at once; Destroy would wait until the end
                // of the frame, and the FindChild calls in RefreshCardInfoList would still find
                // it.
                DestroyImmediate(slotCard.gameObject);
            }
            Common.ClearAllOldContents(tipBagAnchors[i].transform, true);
            if (group != null)
            {
                CardModel cm = group.cm[i];
                if (cm != null)
                {
                    GameObject go = Instantiate(CardPrefab);
                    Transform trans = go.transform;
                    // Each card gets a drag behaviour with the drag direction check turned off.
                    CardDragBehaviour drag = go.AddComponent<CardDragBehaviour>();
                    drag.needJudgeDragDirection = false;

                    trans.parent = slots[i].transform;
                    trans.localPosition = Vector3.zero;
                    trans.localScale = Vector3.one;
                    LoadCardBase load = go.GetComponent<LoadCardBase>();
                    load.cm = cm;
                    load.group = group;
                    // This name is what RefreshCardInfoList, hasSameCard and the next init use to
                    // find the slot's card.
                    go.name = "kuafuGroup_card";
                }

                // The tip bag is shown for every slot of an existing group, empty ones included,
                // with the slot index cast to GroupCardEnum.
                TipBagCtrl.ShowTipBag(GroupModelType.KuaFu, group, (GroupCardEnum)i, tipBagAnchors[i].transform, 15, "3DUI");
            }
        }
        KuaFucardGroupEditCtrl.inst.SetTempCostLabel();
        RefreshCardInfoList();
        //筛选

        MiniBoxCardFilter.GetInstance().FilterResult();
    }

    /// <summary>
    /// Gives the filter every card except the main cards of the currently selected group number.
    /// </summary>
    private List<CardModel> BeforeCardFilter()
    {
        List<CardModel> forbidCms = KuaFuCardSystem.inst.GetGroupZhuJiangByGroupNum(KuaFucardGroupEditCtrl.inst.curGroupNum, false);
        return KuaFuCardSystem.inst.GetAllCardsWithOutExceptList(forbidCms);
    }

    public void RefreshCardInfoList()
    {
        List<LoadCardBase> cardCtrlLst = new List<LoadCardBase>();
        // Every card that is found gets the same list instance, which this loop fills as it goes;
        // each card is passed the list before it is added itself.
        for (int i = 0; i < slots.Length; i++)
        {
            Transform slotCardTransform = slots[i].transform.FindChild("kuafuGroup_card");
            LoadCardBase slotCard = null;
            if (slotCardTransform)
            {
                slotCard = slotCardTransform.GetComponent<LoadCardBase>();
            }

            if (slotCard != null)
            {
                //提供搜寻的根节点给无边界小部分卡牌用；按需填写；在这里填写的好处是性能有保障且代码简洁
                slotCard.GetComponent<ClickCardBehaviour>().willShowInfoWithScripts(cardCtrlLst);


                cardCtrlLst.Add(slotCard);
            }
        }
    }

    /// <summary>
    /// 更新卡槽红点
    /// </summary>
    /// <param name="slotIndex"></param>
    /// <param name="showSlotRp"></param>
    /// <param name="cm"></param>
    public void RefreshRedPoint(int slotIndex, bool showSlotRp, CardModel cm)
    {
        ///更新slot红点
        RedPointDialogCtrl slotRp = _rpSlots[slotIndex];
        // The slot red point is removed when it is not wanted. It is only created when wanted,
        // when the slot has a controller that is not locked, and when none exists yet.
        if (!showSlotRp && slotRp != null)
        {
            _rpSlots[slotIndex].DestoryGo();
            _rpSlots[slotIndex] = null;
        }
        else if (showSlotRp && slotCtrls[slotIndex] != null && slotCtrls[slotIndex].isSlotLocked(false) == false && slotRp == null)
        {
            _rpSlots[slotIndex] = RedPointDialogCtrl.Show(rpSlots[slotIndex], 0, 32, true, "3DUI");
        }

        ///更新卡红点
        bool isShowCardRp = false;
        if (cm != null)
        {
            // int.Parse throws if one of these config values is missing or not a whole number.
            int assiantType1Level = int.Parse(ConfigSystem.GetInstance().GetParamByKey("assistant1"));
            int assiantType2Level = int.Parse(ConfigSystem.GetInstance().GetParamByKey("assistant2"));
            int assiantType3Level = int.Parse(ConfigSystem.GetInstance().GetParamByKey("assistant3"));

            // The four checks run in order and the first one that passes decides; each one on its
            // own is enough to show the card red point.
            if (CardSystem.IsCardCanBeDevelop(cm, RoleData.Own().Lv, LevelOpenSystem.openLv(BattleUILogicType.JingDuAdd)))
            {
                isShowCardRp = true;
            }
            else if (CardSystem.IsCardCanBeUpSKill(cm, RoleData.Own().Lv, LevelOpenSystem.openLv(BattleUILogicType.SkillAdd)))
            {
                isShowCardRp = true;
            }
            else if (CardSystem.GetArmyGradeByKindSmall(cm.card_kind_small) < CardSystem.GetMaxArmyGrade(cm.GetKindBig()))
            {
                isShowCardRp = true;
            }
            else if (CardHelper.IsCardCanAddFujiang(GetCurKuaFuGroupModel(), cm, assiantType1Level, assiantType2Level, assiantType3Level, RoleData.Own().Lv))
            {
                isShowCardRp = true;
            }


            if (isShowCardRp && _rpCards[slotIndex] == null)
            {
                _rpCards[slotIndex] = RedPointDialogCtrl.Show(rpCards[slotIndex], 0, 35, true, "3DUI");
            }
            else if (!isShowCardRp && _rpCards[slotIndex] != null)
            {
                _rpCards[slotIndex].DestoryGo();
                _rpCards[slotIndex] = null;
            }
        }
        else if (_rpCards[slotIndex] != null)
        {
            _rpCards[slotIndex].DestoryGo();
            _rpCards[slotIndex] = null;
        }
    }

    /// <summary>
    /// Refreshes each slot whose card has the same pcId as cm. showSlotRp is passed as false
    /// because such a slot holds a card.
    /// </summary>
    public void RefreshRedPointAfterGrowCard(CardModel cm)
    {
        CardGroupModel group = GetCurKuaFuGroupModel();
        CardModel[] cms = new CardModel[_countGroupCards];
        if (group != null)
        {
            cms = group.cm;
        }
        for (int i = 0; i < cms.Length; i++)
        {
            if (cms[i] != null && cms[i].pcId == cm.pcId)
            {
                RefreshRedPoint(i, false, cms[i]);
            }
        }
    }

    /// <summary>
    /// Returns true when a slot other than the given one holds a different CardModel instance with
    /// the same cardId. The same instance, or the skipped slot itself, does not count.
    /// </summary>
    public bool hasSameCard(CardModel target, GameObject slot)
    {
        for (int i = 0; i < slots.Length; i++)
        {
            if (slots[i] == slot)
            {
                continue;
            }

            Transform slotCardTransform = slots[i].transform.FindChild("kuafuGroup_card");
            CardModel cm = null;
            if (slotCardTransform)
            {
                // Here the card is read through LoadCard, while init and RefreshCardInfoList use
                // LoadCardBase.
                cm = slotCardTransform.GetComponent<LoadCard>().cm;
            }

            if (cm != null)
            {
                if (cm.cardId == target.cardId && cm != target)
                {
                    return true;
                }
            }
        }

        return false;
    }

    //底下为组卡相关逻辑 ，我们尽量沿用组卡的有标准规范的东西
    #region card group logic
    private CardGroupModel GetCurKuaFuGroupModel()
    {
        int num = KuaFucardGroupEditCtrl.inst.curGroupNum;
        CardGroupModel group = KuaFuCardSystem.inst.GetGroupByNum(num);

        return group;
    }




    public void RefreshTeamAdd()
    {
        CardGroupModel group = GetCurKuaFuGroupModel();
        List<TeamBonusItemData> TeamBonusList = null;

        if (group == null)
        {
            TeamBonusList = new List<TeamBonusItemData>();
        }
        else
        {
            TeamBonusList = group.GetTeamAdditions();
        }

        Common.ClearAllOldContents(TeamBonusgrid.transform);

        // The isADd object shows only when the group has no team bonuses, including when there is
        // no group at all.
        if (TeamBonusList.Count > 0)
        {
            isADd.SetActive(false);
        }
        else
        {
            isADd.SetActive(true);
        }
        for (int i = 0; i < TeamBonusList.Count; i++)
        {
            TeamBonusItemData data = TeamBonusList[i];
            TeamBonusItemCtrl ctrl = TeamBonusItemCtrl.showTeamAddItem(data, TeamBonusgrid.transform, 150);
        }
        // The grid is hidden here and shown again one frame later by delayReposition before it
        // lays out the new items.
        TeamBonusgrid.SetActive(false);
        StartCoroutine(delayReposition());
    }

    IEnumerator delayReposition()
    {
        // Yielding 0 waits one frame before the grid is shown and repositioned.
        yield return 0;
        TeamBonusgrid.SetActive(true);
        TeamBonusgrid.GetComponent<UIGrid>().Reposition();
    }

    void OnClickTeamMark()
    {
        HelpCtrl.GetInstance(true, "BattlePrefabs/TeamBonusPre/TeamAddInfo", -1, 1f, true);
    }
    #endregion
}
