/*
 * A single lazily created instance routes the results of card drags either to the
 * CardDragBehaviour on the dragged card or to UI controllers found by marker name through
 * ObjectManage.GetMarkObject. Two static delegate fields let other code subscribe to develop-card
 * insertion and removal, and OnInsertDevelopCard and OnRemoveDevelopCard fire them only when
 * something has subscribed. OnTempCardGroupChanged picks a group type from the current scene and
 * resolves the group being edited. It may update that group's fujiang entries, then refreshes
 * whichever group panel is present before reloading the cards, cost label and info list.
 */
using UnityEngine;
public class CardDragDelegate  {
    public delegate void OnDevelopCardInsert(GameObject developCard);
    /// <summary>
    /// Static, so every subscriber and every instance share the same chain; null means nobody is
    /// subscribed.
    /// </summary>
    public static OnDevelopCardInsert onDevelopCardInsert;
    public delegate void OnDevelopCardRemove(GameObject developCard);
    public static OnDevelopCardRemove onDevelopCardRemove;
    /// <summary>
    /// Set by GetInstance on its first call; the constructor is public too, so extra instances can
    /// exist, but they share the static delegates.
    /// </summary>
    public static CardDragDelegate _instance = null;
    public CardDragDelegate ()
    {
        
    }

    /// <summary>
    /// Creates the instance on the first call and returns that same object on every later call.
    /// </summary>
    public static CardDragDelegate GetInstance(){
        if (_instance == null) {
            _instance = new CardDragDelegate ();
        }
        return _instance;
    }

    /// <summary>
    /// Each Move method forwards to the CardDragBehaviour on the given transform; if the card lacks
    /// that component, GetComponent returns null and the call throws.
    /// </summary>
    public void MoveSlideCardAsDevelopCard(Transform slideCard){
        slideCard.GetComponent<CardDragBehaviour> ().MoveSlideCardAsDevelopCard ();  
    }

    public void MoveToRebirthbar(Transform slideCard){
        slideCard.GetComponent<CardDragBehaviour> ().MoveToRebirthBar ();  
    }

    public void MoveToMeltSlideBar(Transform slideCard){
        slideCard.GetComponent<CardDragBehaviour> ().MoveToMeltSlideBar ();  
    }

    /// <summary>
    ///设置融合卡
    /// </summary>
    /// <param name="meltCard">Melt card.</param>
    public void OnSetAsMeltCard(Transform meltCard){

        MeltSlideBarRefresh slideBar = ObjectManage.GetMarkObject("MeltSlideContaner").GetComponent<MeltSlideBarRefresh>();
        slideBar.OnInsertMeltCard();
    }

    /// <summary>
    ///设置即将取消融合卡
    /// </summary>
    /// <param name="meltCard">Melt card.</param>
    public void OnWillRemoveMeltCard(Transform meltCard)
    {
        MeltSlideBarRefresh slideBar = ObjectManage.GetMarkObject("MeltSlideContaner").GetComponent<MeltSlideBarRefresh>();
        // The card transform is passed on so the slide bar knows which melt card is about to
        // leave.
        slideBar.OnWillRemoveMeltCard(meltCard);
    }


    public void OnSetAsKuaFuChoosedcard(Transform meltCard){

        KuaFu_SelectCardsCtrl cardsCtrl = ObjectManage.GetMarkObject("KuaFu_SelectCards(Clone)").GetComponent<KuaFu_SelectCardsCtrl>();
        cardsCtrl.OnInsertChoosedCard();
    }

    /// <summary>
    ///设置即将取消融合卡
    /// </summary>
    /// <param name="meltCard">Melt card.</param>
    public void OnWillMoveKuaFuChoosedcard(Transform meltCard)
    {
        KuaFu_SelectCardsCtrl cardsCtrl = ObjectManage.GetMarkObject("KuaFu_SelectCards(Clone)").GetComponent<KuaFu_SelectCardsCtrl>();
        cardsCtrl.OnWillRemoveChoosedCard(meltCard);
    }

    /// <summary>
    /// 设置卡牌选择上阵
    /// </summary>
    /// <param name="CanZhanCard">Can zhan card.</param>
    public void OnSetAsEndLessSetCard(Transform CanZhanCard)
    {
        GameObject endLessSetCardPanel = ObjectManage.GetMarkObject("EndLess_CardSlots");
        EndLessSetCardCanZhanList endLessSetCardCan = endLessSetCardPanel.GetComponent<EndLessSetCardCanZhanList>();
        // Hands the panel the CardModel held in LoadCard's cm field, not the transform itself.
        endLessSetCardCan.InsertCard(CanZhanCard.GetComponent<LoadCard>().cm);
    }

    /// <summary>
    /// 刷新试练助战好友卡牌数据
    /// </summary>
    public void OnRefreshShiLiSupportFriendCardData(Transform card)
    {
        GameObject parent = ObjectManage.GetMarkObject("ShiLiSupportFriends(Clone)");
        ShiLiSupportFriendsCtrl shiLiSupportFriendsCtrl = parent.GetComponent<ShiLiSupportFriendsCtrl>();
        LoadCardBase cardBase = card.GetComponent<LoadCardBase>();
        // Refreshes the award data only when the card carries LoadCardBase; otherwise it logs an
        // error and leaves the data unchanged.
        if (cardBase != null)
        {
            shiLiSupportFriendsCtrl.RefreshAllAwardDatas();
        }
        else
        {
            Debug.LogError("err: getComponent<LoadCardbase> null");
        }
    }

    /// <summary>
    /// 对缓存卡组上卡绑定的回调
    /// </summary>
    /// <param name="cm">Card.</param>
    public void OnTempCardGroupChanged(CardModel cm, bool isSetAsSlideOrGroupCard)
    {
        // Stays Nomal unless the current scene is ShiLi or KuaFu group editing.
        GroupModelType curType = GroupModelType.Nomal;
        if (SceneManager.GetInstance().CurSceneCmd == Scenes.ShiLiCardGroupEdit)
        {
            curType = GroupModelType.ShiLi;
        }
        else if (SceneManager.GetInstance().CurSceneCmd == Scenes.KuaFuCardGroupEdit)
        {
            curType = GroupModelType.KuaFu;
            Debug.LogError("跨服相关:TOCHECK");
        }
        Debug.Log("call OnCardGroupChanged");
        // Runs for the chosen type before the edit group is looked up.
        CardHelper.StructTempAndModifiedCardList(curType);
        CardGroupModel editGroup = null;

        if (curType == GroupModelType.ShiLi)
        {
            ShiliGroupModel sgm = ShiLiCardSystem.inst.GetGroupByNum(ShiLiCardGroupEditCtrl.inst.curGroupNum);
            // The ShiLi group for the current number holds two groups, and isYuanjunView picks
            // groupYuanjun over groupNormal.
            editGroup = ShiLiCardGroupEditCtrl.inst.isYuanjunView ? sgm.groupYuanjun : sgm.groupNormal;
        }
        else if (curType == GroupModelType.Nomal)
        {
            editGroup = CardSystem.GetInstance().CurrentCardList;
        }
        else if (curType == GroupModelType.KuaFu)
        {
            editGroup = KuaFuCardSystem.inst.GetGroupByNum(KuaFucardGroupEditCtrl.inst.curGroupNum);
            Debug.LogError("跨服相关:TOCHECK");
        }

        // Fujiang entries are touched only when the card is being set as a slide or group card and
        // is already a key in dicGroupFujiang.
        if (isSetAsSlideOrGroupCard && editGroup.dicGroupFujiang.ContainsKey(cm))
        {
            // A fresh three-slot array is handed to ModifiedFujiangs; nothing here reads it
            // afterwards.
            CardModel[] fujiangArr = new CardModel[3];
            CardHelper.ModifiedFujiangs(curType, editGroup, cm, fujiangArr);
        }

        // Short-circuit order: the ShiLi refresh runs only if no normal "CardGroup" panel exists,
        // and the KuaFu refresh only if both are absent.
        if (!OnTempRefreshNomalCardGroup() && !OnTempRefreshShiLiCardGroup())
        {
            OnTempRefreshKuaFuCardGroup();
        }
        // The group is fetched again through CardHelper for the chosen type rather than reusing
        // editGroup.
        CardGroupModel editorGroup = CardHelper.GetEditGroup(curType);
        CardHelper.ReloadCardsInGroupScene(editorGroup, null);
        CardHelper.RefreshCardGroupCostLabel(curType);
        CardHelper.RefreshCardGroupInfoList(curType);
    }

    private bool OnTempRefreshNomalCardGroup()
    {
        GameObject parentGo = ObjectManage.GetMarkObject("CardGroup");
        if (parentGo != null)
        {
            CardGroupModel cgm = CardSystem.GetInstance().CurrentCardList;
            LoadCardGroup lcg = parentGo.GetComponent<LoadCardGroup>();
            CardModel[] arr = cgm.cm;
            // Each slot gets a red-point refresh with true when it is empty and false when it is
            // filled; for example, a null slot 2 yields RefreshRedPoint(2, true, null).
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] != null)
                {
                    lcg.RefreshRedPoint(i, false, arr[i]);
                }
                else
                {
                    lcg.RefreshRedPoint(i, true, arr[i]);
                }
            }
            lcg.RefreshTeamAdd();
            return true;
        }
        return false;
    }

    private bool OnTempRefreshShiLiCardGroup()
    {
        GameObject parentGo = ObjectManage.GetMarkObject("ShiliCardGroup");
        if (parentGo != null)
        {
            ShiLiLoadCardGroupCtrl shiLiLoadCardGroup = parentGo.GetComponent<ShiLiLoadCardGroupCtrl>();
            shiLiLoadCardGroup.RefreshTeamAdd();
            shiLiLoadCardGroup.RefreshCurrGroupAllRedpoint();
            return true;
        }
        // Fallback when the ShiLi group panel is absent: only red points are refreshed here, with
        // no team-add refresh.
        GameObject yuanjun = ObjectManage.GetMarkObject("YauanJun");
        if (yuanjun != null)
        {
            ShiLiYJGroupCtrl yjGroup = yuanjun.GetComponent<ShiLiYJGroupCtrl>();
            yjGroup.RefreshCurrGroupAllRedpoint();
            return true;
        }
        return false;
    }

    private bool OnTempRefreshKuaFuCardGroup()
    {
        // Follows the same pattern, returning false when the marker is absent; the caller ignores
        // this result.
        GameObject parentGo = ObjectManage.GetMarkObject("KuaFuCardGroup");
        if (parentGo != null)
        {
            Debug.LogError("跨服相关：TODO");
            KuaFuLoadCardGroupCtrl kuaFuGroup = parentGo.GetComponent<KuaFuLoadCardGroupCtrl>();
            kuaFuGroup.RefreshCurrGroupAllRedpoint();
            kuaFuGroup.RefreshTeamAdd();
            return true;
        }
        return false;
    }

    public void OnInsertDevelopCard(UnityEngine.GameObject developCard){
        // The null check is needed because invoking a delegate with no subscribers throws a
        // NullReferenceException.
        if (onDevelopCardInsert != null) {
            onDevelopCardInsert.Invoke (developCard);
        }
    }
    
    public void OnRemoveDevelopCard(UnityEngine.GameObject developCard)
    {
        // Mirrors the insert notification for removal, again firing only when a subscriber exists.
        if (onDevelopCardRemove != null) {
            onDevelopCardRemove.Invoke (developCard);
        }
    }
}
