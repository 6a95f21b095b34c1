/*
 * Static helpers for the card-group editors that route each request by GroupModelType to the
 * Nomal, ShiLi or KuaFu card system and its UI controllers. One part decides whether a card can
 * take another fujiang. Another sums the fight of every group holding changed cards and sends all
 * of them in one request. The reload methods find the group object for the current scene, reload
 * each LoadCardBase under it, and space out the effects 0.2 seconds apart so that SlideCards can
 * wait for the same total time.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardHelper
{
    public CardHelper()
    {
    }

    /// <summary>
    /// Returns true when the card has a free fujiang slot that both it and the player have reached.
    /// The player-level gate from LevelOpenSystem.openLv(13) is checked first. Example: slot levels
    /// 10, 20 and 30, player 25, card develop_level 22, fujiangs {x, null, null}: slot 0 is taken,
    /// slot 1 is free and 25 and 22 are both at least 20, so the result is true.
    /// </summary>
    public static bool IsCardCanAddFujiang(CardGroupModel group, CardModel cm, int fujiangOneLv, int fujiangTwoLv, int fuJiangThreeLv, int playerLv)
    {
        if (playerLv < LevelOpenSystem.openLv(13))
        {

            return false;
        }
        if (cm == null)
        {
            return false;
        }
        // The non-null branch reads indexes 0 to 2, so a returned array needs at least three
        // entries.
        CardModel[] fujiangs = group.GetFujiangs(cm.pcId);
        int iLv = cm.develop_level;
        // With no fujiang array, only the card's develop level is compared with the first slot's
        // level. The player's level is not checked against fujiangOneLv here.
        if (fujiangs == null)
        {
            if (iLv >= fujiangOneLv)
            {
                return true;
            }
            return false;
        }
        else
        {
            if ((playerLv >= fujiangOneLv && fujiangs[0] == null && iLv >= fujiangOneLv) ||
                (playerLv >= fujiangTwoLv && fujiangs[1] == null && iLv >= fujiangTwoLv) ||
                (playerLv >= fuJiangThreeLv && fujiangs[2] == null && iLv >= fuJiangThreeLv))
            {
                 return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Builds "num,fight" pairs for every normal group and every ShiLi group that holds any changed
    /// pcId, and sends them as "normal#shili". Example: normal groups 1 (500) and 3 (800), and
    /// ShiLi group 2 (300 normal + 200 yuanjun), give "1,500;3,800#2,500". If only one side
    /// matched, the other side is empty, as in "1,500#".
    /// </summary>
    public static void RequestSaveGroupFightByChangedPcid(List<int> changedPcids)
    {
        string nomalStr = string.Empty;
        List<int> hasRecordGroupNums = new List<int>();
        for (int j = 0; j < changedPcids.Count; j++) {
            int changePcid = changedPcids[j];
            List<CardGroupModel> ownGroups = CardSystem.GetInstance().OwnCardLists;
            for (int i = 0; i < ownGroups.Count; i++) {
                int groupNum = ownGroups[i].num;
                // The recorded-number list keeps a group that holds several changed cards from
                // being written twice.
                if (hasRecordGroupNums.Contains(groupNum)) {
                    continue;
                }
                if (ownGroups[i].ContainsCard(changePcid)) {
                    int tmpFight = ownGroups[i].CalculateSumFight();
                    // The separator goes only between entries, so the string never starts with
                    // ";".
                    if (nomalStr != string.Empty) {
                        nomalStr += ";";
                    }
                    nomalStr += groupNum + "," + tmpFight;
                    hasRecordGroupNums.Add(groupNum);
                }
            }
        }

        string shiliStr = string.Empty;
        List<int> shiliRecordGroupNums = new List<int>();
        for (int j = 0; j < changedPcids.Count; j++) {
            int changePcid = changedPcids[j];
            Dictionary<int, ShiliGroupModel> ownGroups = ShiLiCardSystem.inst.dicShiliGroups;
            foreach (KeyValuePair<int, ShiliGroupModel> item in ownGroups) {
                int groupNum = item.Key;
                if (shiliRecordGroupNums.Contains(groupNum)) {
                    continue;
                }
                
                ShiliGroupModel model = item.Value;
                // A ShiLi group counts if either half holds the card, and its fight is the sum of
                // both halves.
                if (model.groupNormal.ContainsCard(changePcid, false) || model.groupYuanjun.ContainsCard(changePcid, false)) {
                    int tmpFight1 = model.groupNormal.CalculateSumFight();
                    int tmpFight2 = model.groupYuanjun.CalculateSumFight();
                    int tmpFight = tmpFight1 + tmpFight2;
                    if (shiliStr != string.Empty) {
                        shiliStr += ";";
                    }
                    shiliStr += groupNum + "," + tmpFight;
                    shiliRecordGroupNums.Add(groupNum);
                }
            }
        }
        Debug.LogError("跨服相关:TODO 改变跨服战斗力");

        // Nothing is sent when no group on either side holds a changed card.
        if (string.IsNullOrEmpty(nomalStr) && string.IsNullOrEmpty(shiliStr)) {
            return;
        }
        string realStr = nomalStr + "#" + shiliStr;
        DataHelper.GetInstance().RequestCommonWithoutBack(CommonReqType.SaveFight, realStr);
    }

    /// <summary>
    /// Wraps a single pcId in a list so that both overloads share one code path.
    /// </summary>
    public static void RequestSaveGroupFightByChangedPcid(int changedPcid)
    {
        List<int> pcids = new List<int>();
        pcids.Add(changedPcid);
        RequestSaveGroupFightByChangedPcid(pcids);
    }

    /// <summary>
    /// Returns the group that is open in the editor for the given type. For ShiLi, the edit
    /// controller's curGroupNum and isYuanjunView choose between the group's two halves. Any type
    /// not handled here returns null.
    /// </summary>
    public static CardGroupModel GetEditGroup(GroupModelType groupType)
    {
        CardGroupModel editGroup = null;
        if (groupType == GroupModelType.ShiLi)
        {
            ShiliGroupModel shiliGroup = ShiLiCardSystem.inst.GetGroupByNum(ShiLiCardGroupEditCtrl.inst.curGroupNum);
            editGroup = ShiLiCardGroupEditCtrl.inst.isYuanjunView ? shiliGroup.groupYuanjun : shiliGroup.groupNormal;
        }
        else if (groupType == GroupModelType.Nomal)
        {
            editGroup = CardSystem.GetInstance().CurrentCardList;            
        }
        else if (groupType == GroupModelType.KuaFu)
        {
            editGroup = KuaFuCardSystem.inst.GetGroupByNum(KuaFucardGroupEditCtrl.inst.curGroupNum);
            Debug.LogError("跨服相关：TOCHECK");
        }

        return editGroup;
    }

    /// <summary>
    /// Changes the caller's array in place. If any two positions are equal, every position is reset
    /// to (i, 0), a single row. Example: [(0,0),(1,0),(0,0)] repeats at i=2, j=0 and becomes
    /// [(0,0),(1,0),(2,0)]. Empty or one-element arrays stay unchanged.
    /// </summary>
    public static void CheckPosition(Vector2[] originPos)
    {
        bool isLegal = true;
        for (int i = 0; i < originPos.Length; i++) {
            for (int j = 0; j < i; j++) {
                if (originPos[i].x == originPos[j].x && originPos[i].y == originPos[j].y) {
                    isLegal = false;
                    // The break only leaves the inner loop, but one duplicate is enough to decide
                    // the result.
                    break;
                }
            }
        }
        if (!isLegal) {
            for (int i = 0; i < originPos.Length; i++) {
                originPos[i].x = i;
                originPos[i].y = 0;
            }
        }
    }

    /// <summary>
    /// Forwards the new fujiang list to the matching system. The Nomal system is not passed the
    /// group and works on its own state.
    /// </summary>
    public static void ModifiedFujiangs(GroupModelType groupType, CardGroupModel group, CardModel cm, CardModel[] fujiangs) {
        if (groupType == GroupModelType.ShiLi) {
            ShiLiCardSystem.inst.ModifiedFujiang(group, cm, fujiangs);
        }
        else if (groupType == GroupModelType.Nomal) {
            CardSystem.GetInstance().ModifiedFujiang(cm, fujiangs);
        } else if (groupType == GroupModelType.KuaFu) {
            Debug.LogError("跨服相关：TOCHECK");
            KuaFuCardSystem.inst.ModifiedFujiang(group, cm, fujiangs);
        }
    }

    /// <summary>
    /// Dispatches the rebuild of temporary and modified card lists to the system for the given
    /// type.
    /// </summary>
    public static void StructTempAndModifiedCardList(GroupModelType groupType)
    {
        if (groupType == GroupModelType.ShiLi){
            ShiLiCardSystem.inst.StructTempAndModifiedCardList();
        }
        else if (groupType == GroupModelType.Nomal) {
            CardSystem.GetInstance().StructTempAndModifiedCardList();
        }
        else if (groupType == GroupModelType.KuaFu) {
            KuaFuCardSystem.inst.StructTempAndModifiedCardList();
            Debug.LogError("跨服相关：TOCHECK");
        }
    }

    /// <summary>
    /// Refreshes the card info list on whichever group UI object is present. A missing object is
    /// skipped without error.
    /// </summary>
    public static void RefreshCardGroupInfoList(GroupModelType groupType)
    {
        GameObject cardGroupObj = null;
        if (groupType == GroupModelType.ShiLi)
        {
            cardGroupObj = ObjectManage.GetMarkObject("ShiliCardGroup");
            if (cardGroupObj != null)
            {
                ShiLiLoadCardGroupCtrl ctrl = cardGroupObj.GetComponent<ShiLiLoadCardGroupCtrl>();
                ctrl.RefreshCardInfoList();
            }
            else
            {
                // The ShiLi editor shows either the normal group or the yuanjun view, so the
                // second marked object is tried when the first is absent.
                cardGroupObj = ObjectManage.GetMarkObject("YauanJun");
                if (cardGroupObj != null)
                {
                    ShiLiYJGroupCtrl ctrl = cardGroupObj.GetComponent<ShiLiYJGroupCtrl>();
                    ctrl.RefreshCardInfoList();
                }
            }

        }
        else if (groupType == GroupModelType.Nomal)
        {
            cardGroupObj = ObjectManage.GetMarkObject("CardGroup");
            if (cardGroupObj != null)
            {
                LoadCardGroup ctrl = cardGroupObj.GetComponent<LoadCardGroup>();
                ctrl.RefreshCardInfoList();
            }
        }
        else if (groupType == GroupModelType.KuaFu)
        {
            cardGroupObj = ObjectManage.GetMarkObject("KuaFuCardGroup");
            if (cardGroupObj != null)
            {
                KuaFuLoadCardGroupCtrl ctrl = cardGroupObj.GetComponent<KuaFuLoadCardGroupCtrl>();
                ctrl.RefreshCardInfoList();
            }
            Debug.LogError("跨服相关：TOCHECK");
        }
    }

    /// <summary>
    /// Updates the cost label on the active editor. ShiLi passes isYuanjunView so the label matches
    /// the half being shown.
    /// </summary>
    public static void RefreshCardGroupCostLabel(GroupModelType groupType)
    {
        GameObject cardGroupObj = null;
        if (groupType == GroupModelType.ShiLi)
        {
            if (ShiLiCardGroupEditCtrl.inst != null)
            {
                ShiLiCardGroupEditCtrl.inst.SetTempCostLabel(ShiLiCardGroupEditCtrl.inst.isYuanjunView);
                
            }
        }
        else if (groupType == GroupModelType.Nomal)
        {
            cardGroupObj = ObjectManage.GetMarkObject("CardGroup");
            if (cardGroupObj != null)
            {
                LoadCardGroup ctrl = cardGroupObj.GetComponent<LoadCardGroup>();
                if (ctrl != null)
                {
                    ctrl.SetTempCostLabel();
                }
            }
        }
        else if (groupType == GroupModelType.KuaFu)
        {
            if (KuaFucardGroupEditCtrl.inst != null)
            {
                KuaFucardGroupEditCtrl.inst.SetTempCostLabel();
            }
            Debug.LogError("跨服相关：TOCHECK");
        }            
    }

    /// <summary>
    /// The delay total passed to SlideCards equals the number of effect cards times 0.2. Example:
    /// three developed cards get delays 0, 0.2 and 0.4, so ReloadAll returns 3 and the duration is
    /// 0.6.
    /// </summary>
    public static void ReloadCardsInGroupScene(CardGroupModel group, Dictionary<int, string> dicDevelopCardDetail){
        int index = ReloadAll(group, dicDevelopCardDetail);
        float duration = index * 0.2f;
        SlideCards.ReloadAll(dicDevelopCardDetail, duration);
    }

    /// <summary>
    /// Reloads every LoadCardBase under the group object for the current scene. Only cards whose
    /// pcId is a key of dicDevelopCardDetail play an effect. The return value counts those cards
    /// and is 0 when there is no object or the dictionary is null.
    /// </summary>
    public static int ReloadAll(CardGroupModel group, Dictionary<int, string> dicDevelopCardDetail)
    {
        int index = 0;
        GameObject groupObj = GetCardGroupGameObj();
        if (groupObj != null)
        {
            LoadCardBase[] cards = groupObj.GetComponentsInChildren<LoadCardBase>();
            if (cards != null)
                for (int i = 0; i < cards.Length; i++)
                {
                    if (cards[i] != null)
                    {
                        bool needEffect = false;
                        CardModel cmodel = cards[i].cm;
                        float delayTime = 0;
                        if (cmodel != null && dicDevelopCardDetail != null && dicDevelopCardDetail.ContainsKey(cmodel.pcId))
                        {
                            needEffect = true;
                            // The post-increment gives the first effect card a delay of 0 and each
                            // later card 0.2 more.
                            delayTime = index++ * 0.2f;
                        }

                        cards[i].ReLoad(group, needEffect, delayTime);
                    }

                }
        }
        return index;
    }

    /// <summary>
    /// Chooses the group type from the current scene rather than from a parameter. Any scene other
    /// than the ShiLi and KuaFu editors falls back to the Nomal "CardGroup" object.
    /// </summary>
    static GameObject GetCardGroupGameObj()
    {
        GroupModelType groupType = GroupModelType.Nomal;
        if (SceneManager.GetInstance().CurSceneCmd == Scenes.ShiLiCardGroupEdit) {
            groupType = GroupModelType.ShiLi;
        } else if (SceneManager.GetInstance().CurSceneCmd == Scenes.KuaFuCardGroupEdit) {
            groupType = GroupModelType.KuaFu;
        }

        GameObject cardGroupObj = null;
        if (groupType == GroupModelType.ShiLi)
        {
            cardGroupObj = ObjectManage.GetMarkObject("ShiliCardGroup");
            if (cardGroupObj == null)
            {
                cardGroupObj = ObjectManage.GetMarkObject("YauanJun");
            }
        }
        else if (groupType == GroupModelType.Nomal)
        {
            cardGroupObj = ObjectManage.GetMarkObject("CardGroup");
        }
        else if (groupType == GroupModelType.KuaFu)
        {
            cardGroupObj = ObjectManage.GetMarkObject("KuaFuCardGroup");
            Debug.LogError("跨服相关：TOCHECK");
        }

        return cardGroupObj;
    }

}
