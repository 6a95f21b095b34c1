/*
 * Drives the bag screen. Option checkboxes 0 to 3 pick props, tip bags, debris or owned cards.
 * Each handler stores the type in the static currentType, hides the card-only content and the
 * empty label, then refills the shared itemAnchor grid. Props and tip bags are built from local
 * data in coroutines that clear the grid and wait one frame before adding rows. Debris first waits
 * for a server reply. Owned cards are sorted by power and split into pages once in Start, and the
 * before and next buttons move through those pages with pooled rows. A list that ends up with no
 * rows shows isnullL.
 */
using DataResource;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

public class BagCtrl : MonoBehaviour
{
    public GameObject itemAnchor;              // [指定] - 战场的展示区域
    public UIDraggablePanel dragPanel;         // [指定] - 3DUI下的UIDraggablePanel
    /// <summary>
    /// Each tab handler sets this to its option index (0 props, 1 tip bags, 2 debris, 3 cards), and
    /// OnClickTab advances from it.
    /// </summary>
    public int curOptionsIndex = 0;            // [指定] - 当前选项的索引
    public UILabel isnullL;                    // [指定] - 当空显示
    public GameObject ownCardSpecialContent;   // [指定] - 拥有卡牌的特殊Content
    /// <summary>
    /// Built once in Start by InitAllOwnCardsInList, with each inner list holding at most
    /// pageItemCount cards; later visits to the card tab reuse it as is.
    /// </summary>
    List<List<CardModel>> cardsBeenPaged;      // [备用] - 卡牌背个页数
    /// <summary>
    /// Zero-based page shown on the card tab. It is kept across tab switches, so returning to cards
    /// reopens the same page.
    /// </summary>
    int currentCardsPageIndex = 0;
    int pageCount = 0;                         // [备用] - 一共页数
    public UILabel pageNumLabel;               // [指定] - 页数
    public UILabel limitLabel;                 // [指定] - limit
    public GameObject btnBefore;               // [指定] - 上一页
    public GameObject btnNext;                 // [指定] - 下一页
    public UICheckbox[] options;               // [指定] - options
    public UILabel[] checkBoxlabel;            // [指定] - 四个按钮的标题

    /// 熔解卡牌三个字
    public UILabel benMeltLabel;
    /// <summary>
    /// Static, so other code can set it before the bag opens. InitUI checks the matching option,
    /// and OnDestroy puts it back to None.
    /// </summary>
    public static BagItemType currentType = BagItemType.None;  // 当前选择的框体内容 type

    List<DebrisModel> lstAllDebris;            // [备用] - 碎片
    /// <summary>
    /// Card rows reused across pages by YieldChange. OnClickOwnCards empties this list before the
    /// grid is cleared and refilled.
    /// </summary>
    List<BagItem_OwnCardsCtrl> _existItems;    // [备用] - 已经存在的Item
    int pageItemCount = 6;                     // [备用] - Page大小

    void Awake()
    {
        benMeltLabel.text = Strings._(Strings.goToMelt);
    }
    void Start()
    {

        for (int i = 0; i < checkBoxlabel.Length; i++)
        {
            checkBoxlabel[i].text = Strings._(Strings.BagTitle[i]);
        }
        InitUI();
        InitAllOwnCardsInList();
    }

    void Update()
    {

    }
    public void OnClickTab()
    {
        // Pre-increments, then wraps. For example, with four options and index 3, the next index
        // is 4 % 4 = 0, so the first option is checked.
        options[++curOptionsIndex % options.Length].isChecked = true;
    }

    /// <summary>
    /// 初始化UI
    /// </summary>
    void InitUI()
    {
        // None and Prop both select the first option. MaterialCards selects nothing, so the
        // options stay as the prefab set them.
        switch (currentType)
        {
            case BagItemType.None:
            case BagItemType.Prop:
                options[0].isChecked = true;
                break;
            case BagItemType.TipsBag:
                options[1].isChecked = true;
                break;
            case BagItemType.Debris:
                options[2].isChecked = true;
                break;
            case BagItemType.OwnCards:
                options[3].isChecked = true;
                break;
            case BagItemType.MaterialCards:
                break;
            default:
                break;
        }
    }

    // 道具
    void OnClickProp(bool isChecked)
    {
        if (isChecked)
        {
            curOptionsIndex = 0;
            currentType = BagItemType.Prop;
            ownCardSpecialContent.SetActive(false);
            isnullL.gameObject.SetActive(false);
            // Started by name, so renaming RefreshPropData also needs this string changed, or the
            // coroutine will not be found.
            StartCoroutine("RefreshPropData");
        }
    }

    /// <summary>
    /// Linear search that returns the first entry whose award card has rebirthTimes equal to star,
    /// or null. Entries without a card are skipped. RefreshPropData uses it to keep one entry per
    /// rebirth level.
    /// </summary>
    SetBagItemData FindDataInListWithStar(List<SetBagItemData> resourceDatas, int star)
    {
        for (int i = 0; i < resourceDatas.Count; i++)
        {
            CardModel cm = resourceDatas[i].awardData.card;
            if (cm != null && cm.rebirthTimes == star)
            {
                return resourceDatas[i];
            }
        }
        return null;
    }
    IEnumerator RefreshPropData()
    {
        UIGrid grid = itemAnchor.GetComponent<UIGrid>();
        Common.ClearAllOldContents(itemAnchor.transform);      // 删除所有之前的部分
        dragPanel.ResetPosition();
        grid.transform.parent.GetComponent<UIDraggablePanel>().enabled = true;
        // Resumes on the next frame, so rows are added only after the clear and the position reset
        // above.
        yield return 0;
        List<CardModel> lstCardModel = CardSystem.GetInstance().MaterialCards;
        int allMaterialCount = lstCardModel.Count;
        List<SetBagItemData> materialDatas = new List<SetBagItemData>();
        // Groups material cards by rebirthTimes into one row each. Cards with rebirthTimes 0, 0
        // and 2 give two rows with counts 2 and 1, named from MaterialCardName[0] and [2]. A card
        // whose rebirthTimes is outside 0 to GetMaxRebirthTimes() - 1 adds no row.
        for (int i = 0; i < allMaterialCount; i++)
        {
            CardModel child = lstCardModel[i];
            for (int j = 0; j < Common.GetMaxRebirthTimes(); j++)
            {
                if (lstCardModel[i].rebirthTimes == j)
                {
                    SetBagItemData childData = FindDataInListWithStar(materialDatas, j);
                    if (childData != null)
                    {
                        childData.count++;
                    }
                    else
                    {
                        // The first card met at this level becomes the row's award icon; later
                        // cards at the same level only raise count.
                        AwardData award = new AwardData(child);
                        materialDatas.Add(new SetBagItemData(Strings._(Strings.MaterialCardName[j]),
                            Strings._(Strings.MaterialCardDescribe[j]), 1, award, BagItemType.Prop));
                    }
                    break;
                }
            }
        }
        bool isnull = true;         // 是否为空
        for (int i = 0; i < materialDatas.Count; i++)
        {
            SetBagItemData childData = materialDatas[i];
            if (childData.count > 0)
            {
                GameObject go = BagItemCtrl.ShowBagItem(itemAnchor.transform, childData, 0);
                go.transform.localPosition = Vector3.zero;
                grid.repositionNow = true;
                if (isnull)
                {
                    isnull = false;
                }
            }
        }

        // With no rows, the empty label is shown and dragging is turned off.
        isnullL.gameObject.SetActive(isnull);
        isnullL.text = Strings._(Strings.NoPropNow);
        grid.transform.parent.GetComponent<UIDraggablePanel>().enabled = !isnull;
    }

    // 锦囊
    void OnClickTipsBag(bool isChecked)
    {
        if (isChecked)
        {
            curOptionsIndex = 1;
            currentType = BagItemType.TipsBag;
            ownCardSpecialContent.SetActive(false);
            isnullL.gameObject.SetActive(false);
            StartCoroutine("RefreshTipsBagData");
        }
    }

    IEnumerator RefreshTipsBagData()
    {
        UIGrid grid = itemAnchor.GetComponent<UIGrid>();
        Common.ClearAllOldContents(itemAnchor.transform);      // 删除所有之前的部分
        dragPanel.ResetPosition();
        grid.transform.parent.GetComponent<UIDraggablePanel>().enabled = true;
        yield return 0;
        // Only bags with num above zero get a row. Name and description come from the jinnang
        // config entry for the bag id.
        Dictionary<int, TipBagData> dicAllTipBagData = RoleData.Own().dicTipBagsAll;
        bool isnull = true;         // 是否为空
        foreach (KeyValuePair<int, TipBagData> kv in dicAllTipBagData)
        {
            TipBagData tipBag = kv.Value;
            if (tipBag.num > 0)
            {
                ResourceData resData = DataService.GetResourcesData(AwardType.Jinnang, tipBag.id);       // cfg
                string jinnangName = resData.name;
                string jinnangDesc = resData.desc;
                AwardData award = new AwardData(AwardType.Jinnang, tipBag.num, tipBag.id);
                SetBagItemData data = new SetBagItemData(jinnangName, jinnangDesc, tipBag.num, award, BagItemType.TipsBag);
                GameObject go = BagItemCtrl.ShowBagItem(itemAnchor.transform, data, 0);
                go.transform.localPosition = Vector3.zero;
                grid.repositionNow = true;
                if (isnull)
                {
                    isnull = false;
                }
            }
        }
        isnullL.gameObject.SetActive(isnull);
        isnullL.text = Strings._(Strings.NoJinNangNow);
        grid.transform.parent.GetComponent<UIDraggablePanel>().enabled = !isnull;
    }
    // 碎片
    void OnClickDebris(bool isChecked)
    {
        if (isChecked)
        {
            curOptionsIndex = 2;
            currentType = BagItemType.OwnCards;
            currentType = BagItemType.Debris;
            ownCardSpecialContent.SetActive(false);
            isnullL.gameObject.SetActive(false);

            // The debris list is fetched with an empty parameter dictionary. Rows are drawn only
            // when the reply reaches GetPlayerDebrisSuccess.
            Dictionary<string, object> vals = new Dictionary<string, object>();
            DataHelper.GetInstance().SendDataAsync(2, 213,
             vals, false,
             GetPlayerDebrisSuccess, null);
        }
    }

    /// <summary>
    /// Callback for the debris request. It replaces lstAllDebris with the list parsed from the
    /// reply.
    /// </summary>
    void GetPlayerDebrisSuccess(ushort m, ushort n, Dictionary<string, object> rst)
    {
        lstAllDebris = new List<DebrisModel>();
        lstAllDebris = DebrisModel.GetAllDebris(rst);
        // A reply that arrives after another tab was chosen leaves that tab's rows alone.
        if (currentType == BagItemType.Debris)
        {
            StartCoroutine("RefreshDebris");
        }
    }

    IEnumerator RefreshDebris()
    {
        UIGrid grid = itemAnchor.GetComponent<UIGrid>();
        Common.ClearAllOldContents(itemAnchor.transform);      // 删除所有之前的部分
        dragPanel.ResetPosition();
        grid.transform.parent.GetComponent<UIDraggablePanel>().enabled = true;
        yield return 0;
        bool isnull = true;         // 是否为空
        for (int i = 0; i < lstAllDebris.Count; i++)
        {
            DebrisModel debris = lstAllDebris[i];
            // Debris with a current count of zero get no row.
            if (debris.DebrisNowNum != 0)
            {
                AwardData award = new AwardData(AwardType.Debris, debris.DebrisNowNum, debris.DebrisId);
                SetBagItemData data = new SetBagItemData(debris.DebrisName,
                    debris.DebrisDesc, debris.DebrisNowNum, award, BagItemType.Debris);
                GameObject go = BagItemCtrl.ShowBagItem(itemAnchor.transform, data, 0);
                go.transform.localPosition = Vector3.zero;
                grid.repositionNow = true;
                if (isnull)
                {
                    isnull = false;
                }
            }
        }

        isnullL.gameObject.SetActive(isnull);
        isnullL.text = Strings._(Strings.NoDebrisNow);
        grid.transform.parent.GetComponent<UIDraggablePanel>().enabled = !isnull;
    }

    // 卡牌
    void OnClickOwnCards(bool isChecked)
    {
        if (isChecked)
        {
            curOptionsIndex = 3;
            currentType = BagItemType.OwnCards;
            // Emptying the pool makes YieldChange instantiate fresh rows, because
            // RefreshAllOwnCards clears the anchor's old contents first.
            if (_existItems != null)
            {
                _existItems.Clear();
            }
            // The limit is the role's growth attribute for its level. For example, with a limit of
            // 50 and 52 owned cards, "52" is wrapped in kColors[3] and kColors[0] before "#" and
            // "@" in the template are replaced.
            int currMax = (int)RoleData.GetGrowAttri(RoleData.Own().Lv, "cardnum_");
            int count = CardSystem.GetInstance().DicOwnCards.Count;
            string colored = count.ToString();
            if (count > currMax)
            {
                colored = SkillSystem.kColors[3] + colored + SkillSystem.kColors[0];
            }
            limitLabel.text = Strings._(Strings.LimitBagCount).Replace("#", colored).Replace("@", currMax.ToString());
            StartCoroutine("RefreshAllOwnCards");
        }
    }

    IEnumerator RefreshAllOwnCards()
    {
        UIGrid grid = itemAnchor.GetComponent<UIGrid>();
        Common.ClearAllOldContents(itemAnchor.transform);      // 删除所有之前的部分
        dragPanel.ResetPosition();
        // Dragging is kept off on the card tab; pages change only through the before and next
        // buttons.
        grid.transform.parent.GetComponent<UIDraggablePanel>().enabled = false;
        yield return 0;
        // Reopens the page shown last, not necessarily page 0.
        ChangeOwnCardsContent(currentCardsPageIndex);
    }

    /// <summary>
    /// 用来PAGE的那堆代码
    /// </summary>
    void InitAllOwnCardsInList()
    {
        List<CardModel> lstCardSource = CardSystem.GetInstance().GetOwnListCards();
        // 排序
        lstCardSource = CardOrder.GetCardListByDifferentValue(lstCardSource, SORTWAY.Power);
        int allCount = lstCardSource.Count;
        cardsBeenPaged = new List<List<CardModel>>(); // 定义了二维数组
        // For example, 14 cards with pageItemCount 6 give CeilToInt(2.33) = 3 pages. Zero cards
        // give 0 pages, which ChangeOwnCardsContent shows as the empty label.
        int pagedCount = Mathf.CeilToInt((float)allCount / pageItemCount);   // 分页次数
        pageCount = pagedCount;
        for (int i = 0; i < pagedCount; i++)
        {
            List<CardModel> childList = new List<CardModel>();
            for (int j = 0; j < pageItemCount; j++)
            {
                // childIndex is one-based. On the third page (i = 2) of 14 cards it runs 13, 14,
                // then 15 exceeds allCount and ends the page, so the pages hold 6, 6 and 2 cards.
                int childIndex = i * pageItemCount + j + 1;
                if (childIndex <= allCount)
                {
                    childList.Add(lstCardSource[childIndex - 1]);
                }
                else
                {
                    break;
                }
            }
            cardsBeenPaged.Add(childList);
        }
    }

    void OnClickBefore()
    {
        // These guards keep the index within 0 to pageCount - 1, even if a click arrives while a
        // button should be hidden.
        if (currentCardsPageIndex <= 0)
        {
            Debug.LogError("第一页 ...");
            return;
        }
        currentCardsPageIndex--;
        ChangeOwnCardsContent(currentCardsPageIndex);
    }
    void OnClickNext()
    {
        if (currentCardsPageIndex >= pageCount - 1)
        {
            Debug.LogError("最后一页 ...");
            return;
        }
        currentCardsPageIndex++;
        ChangeOwnCardsContent(currentCardsPageIndex);

    }
    void ChangeOwnCardsContent(int index)
    {
        // No pages means no owned cards. The card content is hidden, the empty label is shown and
        // no page is loaded.
        if (cardsBeenPaged == null || pageCount == 0)
        {
            ownCardSpecialContent.SetActive(false);
            isnullL.gameObject.SetActive(true);
            isnullL.text = Strings._(Strings.NoCardsNow);
            return;
        }
        else
        {
            ownCardSpecialContent.SetActive(true);
            isnullL.gameObject.SetActive(false);
        }

        // For example, with 3 pages, index 2 hides next and shows before; with 1 page both buttons
        // are hidden.
        if (index >= pageCount - 1)
        {
            btnNext.SetActive(false);
        }
        else
        {
            btnNext.SetActive(true);
        }
        if (index <= 0)
        {
            btnBefore.SetActive(false);
        }
        else
        {
            btnBefore.SetActive(true);
        }
        StartCoroutine(YieldChange(index));
    }
    /// <summary>
    /// Fills a page from the row pool. Existing rows get new data first, extra rows are
    /// instantiated when the page needs more, and leftover rows are hidden. With 6 pooled rows and
    /// a 2-card page, rows 0 and 1 are refilled and rows 2 to 5 are hidden. Rows are never removed
    /// from the pool here.
    /// </summary>
    IEnumerator YieldChange(int index)
    {
        var grid = itemAnchor.GetComponent<UIGrid>();
        List<CardModel> currentList = cardsBeenPaged[index];
        Transform gridTrans = itemAnchor.transform;
        if (_existItems == null)
        {
            _existItems = new List<BagItem_OwnCardsCtrl>();
        }

        int existItemCount = _existItems.Count;
        int needCount = currentList.Count;
        if (existItemCount < needCount)
        {
            for (int i = 0; i < existItemCount; i++)
            {
                BagItem_OwnCardsCtrl item = _existItems[i];
                CardModel childCard = currentList[i];
                AwardData award = new AwardData(childCard);
                SetBagItemData data = new SetBagItemData(childCard.name, string.Empty, 1, award, BagItemType.OwnCards);
                item.SetItemData = data;
                item.gameObject.SetActive(true);
            }
            for (int i = existItemCount; i < needCount; i++)
            {
                CardModel childCard = currentList[i];
                AwardData award = new AwardData(childCard);
                SetBagItemData data = new SetBagItemData(childCard.name, string.Empty, 1, award, BagItemType.OwnCards);
                GameObject go = BagItem_OwnCardsCtrl.ShowItem(gridTrans, data, 0);
                go.transform.localPosition = Vector3.zero;
                _existItems.Add(go.GetComponent<BagItem_OwnCardsCtrl>());
            }
        }
        else
        {
            for (int i = 0; i < needCount; i++)
            {
                BagItem_OwnCardsCtrl item = _existItems[i];
                CardModel childCard = currentList[i];
                AwardData award = new AwardData(childCard);
                SetBagItemData data = new SetBagItemData(childCard.name, string.Empty, 1, award, BagItemType.OwnCards);
                item.SetItemData = data;
                item.gameObject.SetActive(true);
            }

            for (int i = needCount; i < existItemCount; i++)
            {
                BagItem_OwnCardsCtrl item = _existItems[i];
                item.gameObject.SetActive(false);
            }
        }
        // The grid repositions on the next frame, after rows have been shown, hidden or added.
        yield return 0;
        grid.repositionNow = true;

        // The label is one-based: index 0 of 3 pages replaces "#" with 1 and "@" with 3.
        pageNumLabel.text = Strings._(Strings.NowPage).Replace("#", (index + 1).ToString()).Replace("@", pageCount.ToString());
    }

    void OnClickMeltCards()
    {
        // Navigation happens only when LevelOpenSystem.needOpenByLv returns true.
        if (!LevelOpenSystem.needOpenByLv(14, true, null, true))
        {
            return;
        }

        App.Forward(Scenes.CardEnhanced);
    }
    void OnDestroy()
    {
        // Resets the static type, so a later bag opens on the first option unless other code sets
        // it again.
        currentType = BagItemType.None;
    }
}

/// <summary>
/// Row data handed from BagCtrl to the row controllers. count is the number shown on the row, and
/// RefreshPropData raises it in place while grouping material cards.
/// </summary>
public class SetBagItemData
{
    public string name;                     // 名称
    public string describe;                 // 描述
    public int count;                       // 碎片数量
    public AwardData awardData;
    public BagItemType itemType;            // 物资的类型

    public SetBagItemData(string name, string describe, int count, AwardData data, BagItemType bagType)
    {
        this.name = name;
        this.describe = describe;
        this.count = count;
        this.awardData = data;
        this.itemType = bagType;
    }
}
