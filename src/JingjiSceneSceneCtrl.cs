/*
 * Drives the arena scene's three option tabs: the rank list, the exchange frame and the guard-card
 * module. Start checks the option that matches the static optionTag. Each OnCheck handler hides
 * the other modules and records its tag. For the rank tab, GetRank clears old rows and sends an
 * async request. OnGetRankSuccess turns the reply into sorted StJingJiItem rows. The
 * delayReposition coroutine scrolls to the player's row and, after a second, builds a pool of four
 * card-group controllers. Update then lends pooled groups to visible rows that have no cards yet.
 */
using System.Collections;
using System.Collections.Generic; 
using UnityEngine; 
///
///  @brief   JingJiScene场景控制器。
///  
public class JingjiSceneSceneCtrl : BaseSceneCtrl 
{
    public enum GoodsType { 
        leitai = 1,
    }

    public GameObject rankGrid;                             // 滚动视图.
    public GameObject exchangeParent;                       // 交换建立的父物体
    public GameObject GuardCard;                            // 守护卡模块
    public UILabel refreshCost;                             // 刷新雷台次数需要的元宝数
    public GameObject btnAddChallegeCount;                  // 可以购买次数的按钮
    public GameObject dragCtrl;
    public UICheckbox[] options;                            // 选项
    /// <summary>
    /// The player's own rankV from the last rank reply; delayReposition counts rows up to this
    /// value to find the player's row.
    /// </summary>
    private int _myRankNum = 0;

    /// <summary>
    /// Static, so it outlives this instance. Start reads it to pick the first tab, each tab handler
    /// writes it, and OnDestroy resets it to None.
    /// </summary>
    public static JingJiOptionTag optionTag = JingJiOptionTag.None;
    public GameObject optionAnchor;

    private JingjiSceneUIModel Model { get { return (JingjiSceneUIModel)GetModel(); } }
    private JingjiSceneUIView View { get { return (JingjiSceneUIView)GetView(); } }

    public Transform switchGroupAnchor;

    public UIPanel rankPanel;                               // 要立即获取此panel实体，否则可能会null


    /// <summary>
    /// False until Start finishes and while a tab handler runs, so OnClickTab ignores clicks during
    /// those times.
    /// </summary>
    private bool _isShowOk = false;

    void Awake()
    {
        base.Awake();                                       // 必须显式调用，以便Model.View初始化
        Model.DemoStr = "MVC模板生成完毕！";                  // 测试例子
    }

    // Use this for initialization
    void Start() 
    {
        base.Start();

        _isShowOk = true;

        // None and LeiTai both open the first option. Any tag other than these and DuiHuan opens
        // the third option.
        if (optionTag == JingJiOptionTag.None || optionTag == JingJiOptionTag.LeiTai)
        {
            options[0].isChecked = true;
        }
        else if (optionTag == JingJiOptionTag.DuiHuan)
        {
            options[1].isChecked = true;
        }
        else
        {
            options[2].isChecked = true;
        }

        SwitchCardGroupCtrl.Show(switchGroupAnchor, 150, Vector3.zero, "3DUI", SwitchCardGroupType.None, null);
    }

    //场景控制init
    public void OnInitScene()
    {

    }

    //场景控制方法
    public void OnSceneWillDisppear()
    {

    }

    void OnDestroy()
    {
        optionTag = JingJiOptionTag.None;
    }

	// Update is called once per frame
	void Update () {
        // Does nothing until createAndRefreshRankItemCards has built the card pool. After that, it
        // checks each row every frame, and only rows visible in rankPanel that have an empty
        // cardsAnchorTrans get a card group.
        if (_isBeginToUpdateCards && _rankItems != null)
        {
            foreach (KeyValuePair<UISprite, JingjiItemCtrl> item in _rankItems)
            {
                if (rankPanel.IsVisible(item.Key))
                {
                    JingjiItemCtrl itemCtrl = item.Value;
                    if (itemCtrl.cardsAnchorTrans.childCount == 0)
                    {
                        // With four pooled groups, a fifth visible empty row gets null here and
                        // logs the error. The same row is tried again on the next frame.
                        JingJiRankItemCardsCtrl cardsCtrl = getFreeRankItemCardsItem(itemCtrl);
                        if (cardsCtrl != null)
                        {
                            cardsCtrl.gameObject.SetActive(true);
                            cardsCtrl.RefreshUI(itemCtrl.cardsAnchorTrans, itemCtrl.GetCurrData.simpleRole.otherPlayerGroup, itemCtrl, rankPanel, null);
                        }
                        else
                        {
                            Debug.LogError("ERR: 没有获取到可用的 卡组 item");
                        }
                    }
                }
            }
        }
	}

    private int curOptionsIndex = 0;
    public void OnClickTab()
    {
        if (!_isShowOk) return;

        // Pre-increments and then wraps. With three options, successive clicks starting from index
        // 0 check 1, 2, 0, 1 and so on.
        options[(++curOptionsIndex)%options.Length].isChecked = true;
    }

    /// <summary>
    /// rankV of every row in sorted order, rebuilt on each rank reply and read by delayReposition.
    /// </summary>
    private List<int> allRank = new List<int>();
    private bool isAddIndex = true;
    /// <summary>
    /// Rows keyed by their Bg3 sprite, so Update can test each row's visibility against rankPanel.
    /// </summary>
    private Dictionary<UISprite, JingjiItemCtrl> _rankItems;

    /// <summary>
    /// Card-group pool: maps each group to the row it currently serves, or to null while the group
    /// is unused.
    /// </summary>
    private Dictionary<JingJiRankItemCardsCtrl, JingjiItemCtrl> _existRankItemCardsDic;
    /// <summary>
    /// Returns the first group that is unused or whose row's Bg3 has scrolled out of rankPanel, and
    /// reassigns it to parentCtrl. The method returns right after writing to the dictionary, so the
    /// enumeration never continues past that change.
    /// </summary>
    private JingJiRankItemCardsCtrl getFreeRankItemCardsItem(JingjiItemCtrl parentCtrl)
    {
        foreach (KeyValuePair<JingJiRankItemCardsCtrl, JingjiItemCtrl> item in _existRankItemCardsDic)
        {
            if (item.Value == null || !rankPanel.IsVisible(item.Value.Bg3))
            {
                _existRankItemCardsDic[item.Key] = parentCtrl;
                return item.Key;
            }
        }

        return null;
    }

    /// <summary>
    /// Set by createAndRefreshRankItemCards and cleared by DestroyOldItems; it gates the card work
    /// in Update.
    /// </summary>
    private bool _isBeginToUpdateCards = false;
    private void OnClickBuyLeiTai()
    {
        ShortcutBuyCtrl.ShortcutBuy(ShortBuyType.LeiTaiCount, delegate(ShortBuyData data, Dictionary<string, object> rst)
        {
            // Refreshes the count label and buy button after a purchase completes.
            refreshLeftChallegeCount();
        });
    }

    void OnCheckRank(bool isActive)
    {
        if (isActive)
        {
            // _isShowOk stays false while the rank tab rebuilds, so OnClickTab cannot switch tabs
            // mid-way.
            _isShowOk = false;

            optionTag = JingJiOptionTag.LeiTai;

            //设置守护卡活动响应
            GuardCard.SetActive(false);

            //设置兑换物品响应
            exchangeParent.SetActive(false);

            View.ActiveTip(true);
            // SetRankTip shows only the first argument.
            View.SetRankTip("23:00", "22:00");
            refreshLeftChallegeCount();

            GetRank();

            _isShowOk = true;
        }
    }

    private void refreshLeftChallegeCount()
    {
        // Example: a config value of 10 with 12 challenges used gives -2, which shows the buy
        // button and the label 0/10. With 3 used, the result is 7/10 and the button is hidden.
        // int.Parse throws if jingjiCount is not numeric.
        int actChallengeCount = int.Parse(ConfigSystem.GetInstance().GetParamByKey("jingjiCount"));
        int curChallengeCount = RoleData.Own().jingji_count;
        int leftChallegeCount = actChallengeCount - curChallengeCount;
        if (leftChallegeCount <= 0)
        {
            btnAddChallegeCount.SetActive(true);
        }
        else
        {
            btnAddChallegeCount.SetActive(false);
        }
        if (leftChallegeCount < 0)
        {
            leftChallegeCount = 0;
        }
        string leftChallege = leftChallegeCount.ToString() + "/" 
            + actChallengeCount.ToString(); 
        View.SetLeftCount(leftChallege);
    }

    void OnCheckExchange(bool isActive)
    {
        if (isActive)
        {
            _isShowOk = false;

            optionTag = JingJiOptionTag.DuiHuan;

            //设置守护卡活动响应
            GuardCard.SetActive(false);
            
            //设置兑换物品响应
            exchangeParent.SetActive(true);

            View.ActiveTip(false);
            // Clears rank rows and the card pool, then removes any earlier exchange content before
            // building a new exchange frame.
            DestroyOldItems();
            Common.ClearAllOldContents(exchangeParent.transform);

            DuiHuanCtrl.ShowDuiHuanFrame(exchangeParent.transform);
            _isShowOk = true;
        }
    }

    void OnCheckZhenRong(bool isActive)
    {
        if (isActive)
        {
            _isShowOk = false;

            optionTag = JingJiOptionTag.ZhenRong;

            View.ActiveTip(false, true);

            // Clears rank rows here as well, so the card pool stops updating while this tab is
            // shown.
            DestroyOldItems();
            exchangeParent.SetActive(false);
            SetGuardCard(true);

            _isShowOk = true;
        }
    }

    /// <summary>
    /// Replaces the guard-card content. Unity's Destroy is deferred to the end of the frame, so
    /// childCount does not shrink during the loop and every old child is visited. ShowGuardCard
    /// runs whatever the value of isSet.
    /// </summary>
    void SetGuardCard(bool isSet)
    {
        GuardCard.SetActive(isSet);
        if (GuardCard.transform.childCount != 0)
        {
            for (int i = 0; i < GuardCard.transform.childCount; i++)
            {
                Destroy(GuardCard.transform.GetChild(i).gameObject); 
            }
        }
        GuardCardCtrl.ShowGuardCard(GuardCardground.GuardType.leitai, GuardCard.transform, 20);
    }

    /// <summary>
    /// Clears earlier rows and pooled card groups before the request, so the reply starts from an
    /// empty grid.
    /// </summary>
    void GetRank()
    {
        RankTypeName qType = RankTypeName.jingji;
        Dictionary<string, object> d = new Dictionary<string, object>();
        d.Add("rank_type", (int)qType);
        DestroyOldItems();
        // The reply is handled asynchronously by OnGetRankSuccess.
        DataHelper.GetInstance().SendDataAsync(7, 710, d, false, OnGetRankSuccess);
    }

    private void OnGetRankSuccess(ushort msg, ushort subMsg, Dictionary<string, object> rst)
    {
        List<StJingJiItem> dataList = new List<StJingJiItem>();
        // A null reply or one without rank leaves the grid empty, because GetRank has already
        // cleared it.
        if (rst == null || !rst.ContainsKey("rank"))
        {
            return;
        }

        // Whenever rank is present, max_rank_show must be present as well; a missing key throws.
        int maxRankShow = int.Parse(rst["max_rank_show"].ToString());
        Dictionary<string, object> rankDic = rst["rank"] as Dictionary<string, object>;
        Dictionary<int, RoleData> otherRoles = OtherPlayerHelper.GetOtherRoles(rst);
        foreach (KeyValuePair<string, object> item in rankDic)
        {
            Dictionary<string, object> itemDic = item.Value as Dictionary<string, object>;
            // Each key of rank is a player id written as a string. Each value holds v (the rank),
            // awards and best_lv_award.
            int playerId = int.Parse(item.Key);
            int rankV = int.Parse(itemDic["v"].ToString());
            List<AwardData> awards = AwardSystem.PreviewAwardsByNetRst(itemDic, false, "awards");
            List<AwardData> bestLvAwards = AwardSystem.PreviewAwardsByNetRst(itemDic, false, "best_lv_award");
            RoleData role = OtherPlayerHelper.GetData(otherRoles, playerId);
            StJingJiItem jingjiData = new StJingJiItem(playerId, rankV, awards, role, bestLvAwards, maxRankShow);
            dataList.Add(jingjiData);
        }

        RefreshRankContent(dataList);
    }

    private void RefreshRankContent(List<StJingJiItem> dataList)
    {
        if (_rankItems == null)
        {
            _rankItems = new Dictionary<UISprite, JingjiItemCtrl>();
        }

        // The highest child depth under optionAnchor, handed to every row's Init.
        int startIndex = Common.GetMaxDepthOfChilds(optionAnchor);
        allRank.Clear();
        // Ascending by rank, so rank 1 comes first. For example, ranks 5, 1, 3 become 1, 3, 5.
        dataList.Sort(sortByRankNum);
        Transform parent = rankGrid.transform;
        for (int i = 0; i < dataList.Count; i++)
        {
            bool isMy = dataList[i].playerId == RoleData.Own().PlayerID ? true : false;
            JingjiItemCtrl jingjiItem = JingjiItemCtrl.createItem2(parent, dataList[i].rankV, isMy);
            // Keys are the Bg3 sprites of newly created rows; Dictionary.Add throws if a key
            // repeats.
            _rankItems.Add(jingjiItem.Bg3, jingjiItem);

            allRank.Add(dataList[i].rankV);

            if (isMy)
            {
                _myRankNum = dataList[i].rankV;
            }

            // Each row's Init runs as a coroutine, so rows can finish filling in on later frames.
            StartCoroutine(jingjiItem.Init(dataList[i], startIndex));
            rankGrid.GetComponent<UIGrid>().Reposition();
        }
        rankGrid.GetComponent<UIGrid>().repositionNow = true;
        // Final layout and scrolling wait for the coroutine, which gives the rows time to settle.
        StartCoroutine(delayReposition());
    }

    private void createAndRefreshRankItemCards()
    {
        Transform parent = rankGrid.transform;
        // The pool is built only when it is null or empty, and DestroyOldItems empties it. The
        // four groups start inactive until Update claims them.
        if (_existRankItemCardsDic == null || _existRankItemCardsDic.Count == 0)
        {
            _existRankItemCardsDic = new Dictionary<JingJiRankItemCardsCtrl, JingjiItemCtrl>();
            for (int i = 0; i < 4; i++)
            {
                JingJiRankItemCardsCtrl cardsCtrl = JingJiRankItemCardsCtrl.Show(parent, 0, "3DUI", true);
                _existRankItemCardsDic.Add(cardsCtrl, null);
                cardsCtrl.gameObject.SetActive(false);
            }
        }

        _isBeginToUpdateCards = true;
    }

    private int sortByRankNum(StJingJiItem a, StJingJiItem b)
    {
        // Ascending comparer. List.Sort is not stable, so rows with equal rankV keep no fixed
        // order.
        if(a.rankV < b.rankV) return -1;
        else if (a.rankV > b.rankV) return 1;
        else return 0;  
    }

    IEnumerator delayReposition()
    {
        // Resets the scroll position and waits one frame before the grid is laid out again.
        dragCtrl.GetComponent<UIDraggablePanel>().ResetPosition();
        yield return 0;

        rankGrid.GetComponent<UIGrid>().Reposition();
        // Hands the rows to RefreshItemCtrl, which toggles them active by visibility from then on.
        dragCtrl.GetComponent<RefreshItemCtrl>().BeginToGetDatas();
        int _myPos = 0;
        // Counts ranks at or below the player's own rank, which gives the 1-based row index of the
        // player. For example, ranks 1, 2, 5, 9 with own rank 5 give _myPos 3.
        for(int i = 0; i < allRank.Count; i++){
            if (allRank[i] <= _myRankNum)
            {
                _myPos ++;
            }
        }

        //panel 的ClipRange 
        float cellHeight = rankGrid.GetComponent<UIGrid>().cellHeight;
        // Scrolls so the player's row is second from the top. With _myPos 5 and cellHeight 100,
        // the content moves up by 300, so row 4 is first and row 5 is second. Rows 1 and 2 need no
        // scrolling.
        if (_myPos > 2)
        {
            float destPosY = cellHeight * (_myPos - 2);

            Vector3 destPos = dragCtrl.transform.localPosition + new Vector3(0, destPosY, 0);
            SpringPanel.Begin(dragCtrl.gameObject, destPos, 3);
        }

        // 需要要等到雷台卡牌第一个可见后，然后才开启刷新覆盖卡组操作
        yield return new WaitForSeconds(1);

        // From here on, Update begins assigning card groups to visible rows.
        createAndRefreshRankItemCards();
    }

    /// <summary>
    /// Does nothing when rankGrid has no children; in that case the maps and the update flag keep
    /// their current values.
    /// </summary>
    private void DestroyOldItems()
    {
        Transform parent = rankGrid.transform;
        int childCount = parent.childCount;
        if (childCount > 0)
        {
            Common.ClearAllOldContents(parent);

            if (_rankItems != null)
            {
                _rankItems.Clear();
            }
			if (_existRankItemCardsDic != null)
			{
				_existRankItemCardsDic.Clear();
			}

            _isBeginToUpdateCards = false;
        }
    }
}
