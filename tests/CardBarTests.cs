using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CardGridTests : CardScreenTest
{
    [Fact]
    public void GridIsCentredAndFliesInBeforeCallingBack()
    {
        var anchor = new GameObject("grid");
        anchor.transform.parent = panel.transform;
        var cards = new List<CardModel>(group.cm);
        // The asserted corners show the layout: five cards, three to a row, cells 200 by 300, rows
        // left-aligned. Index 4 is column 1 of row 1, so x = -200 + 200*1 = 0 and y = 150 - 300*1
        // = -150.
        LoadCardGrid grid = LoadCardGrid.ShowGridCard(group, cards, anchor, 0.5f, 0, 3, 200, 300, true, true, false);
        Assert.Equal(5, grid.cardList.Count);
        Assert.Equal(new Vector3(-200, 150, 0), grid.cardList[0].transform.localPosition);
        Assert.Equal(new Vector3(0, -150, 0), grid.cardList[4].transform.localPosition);
        // The 0.5 scale is applied to the anchor, not to each card.
        Assert.Equal(0.5f, anchor.transform.localScale.x);
        var laidOut = new Dictionary<GameObject, Vector3>();
        foreach (GameObject card in grid.cardList) laidOut[card] = card.transform.localPosition;
        bool landed = false;
        // After 0.5 s the first card is still at the anchor's origin and the callback has not run.
        // By 2 s every card is back at its laid-out place, the callback has fired and the cards
        // are fully opaque.
        grid.delayShowCards(() => landed = true);
        EngineHost.Run(0.5f);
        Assert.Equal(Vector3.zero, grid.cardList[0].transform.localPosition);
        Assert.False(landed);
        EngineHost.Run(1.5f);
        Assert.True(landed);
        foreach (GameObject card in grid.cardList) Assert.Equal(laidOut[card], card.transform.localPosition);
        Assert.Equal(1f, grid.cardList[2].GetComponent<TweenAlpha>().alpha);
        // An empty card list gives null, not an empty grid.
        Assert.Null(LoadCardGrid.ShowGridCard(group, new List<CardModel>(), anchor, 1f, 0, 3, 200, 300, true, true, false));
    }

    [Fact]
    public void SimpleGridShowsAtMostFiveSmallCards()
    {
        var anchor = new GameObject("simple");
        anchor.transform.parent = panel.transform;
        var cards = new List<CardModel>(CardSystem.GetInstance().GetOwnListCards());
        // The null at index 1 is skipped, so shown[1] carries the name of cards[2].
        cards.Insert(1, null);
        List<GameObject> shown = LoadCardGrid.ShowSimpleCardGrid(group, cards, anchor, 0.8f, 0, 2, 100, 120);
        Assert.Equal(4, shown.Count);
        // Two to a row in cells of 100 by 120, starting at the origin: shown[3] is column 1 of row
        // 1, so it sits at (100, -120).
        Assert.Equal(new Vector3(100, -120, 0), shown[3].transform.localPosition);
        Assert.Equal(cards[2].name, shown[1].GetComponent<LoadSimpleCard>().labelName.text);
    }
}

public class MeltTests : CardScreenTest
{
    readonly CardsSlideBarRefresh bar;
    readonly MeltSlideBarRefresh melt;

    public MeltTests()
    {
        Prefabs.CardBars();
        App.Forward(Scenes.CardEnhanced);
        bar = Prefabs.CardBar(panel);
        melt = Prefabs.Open<MeltSlideBarRefresh>("ScenePrefabs/CardEnhance/MeltSlideContaner", panel);
        melt.name = "MeltSlideContaner";
        // The lower bar fills only once the server's card replies are handled, so the tests wait
        // for it before doing anything.
        Wait(() => bar.CardsSlideBar.allCards.Count > 0);
    }

    public override void Dispose()
    {
        // The filter lives on a shared instance and one test sets it to Rarity; it is reset here
        // so later tests do not start filtered.
        MiniBoxCardFilter.GetInstance().nowFilter = MiniBoxCardFilter.NowFilter.None;
        base.Dispose();
    }

    /// <summary>
    /// The melt bar is looked up by name on every use rather than kept in a field.
    /// </summary>
    SlideCards MeltBar { get { return GameObject.Find("MeltSlideBar").GetComponent<SlideCards>(); } }
    string Total(GameObject anchor) { return anchor.GetComponentInChildren<AwardItemUICtrl>().labelNum.text; }
    /// <summary>
    /// This imitates dragging a card from the lower bar onto the melt bar: the melt bar gets OnDrop
    /// with the card's object. Cards in the lower bar are named card0000, card0001 and so on.
    /// </summary>
    void Drop(string card) { GameObject.Find("MeltSlideBar").SendMessage("OnDrop", bar.CardsSlideBar.transform.Find(card).gameObject); }

    [Fact]
    public void OnlyFreeCardsCanMeltAndDroppedOnesAddUp()
    {
        // The label checks below run with a German culture set.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        // Only pcIds 8, 9, 11, 12 and 13 are offered. The constructor's first EndLessSetCardBegin
        // request carried param "1".
        Assert.Equal(new[] { 8, 9, 11, 12, 13 }, bar.CardsSlideBar.allCards.ConvertAll(c => c.pcId));
        Assert.Equal("{\"param\":\"1\"}", server.Sent("common/EndLessSetCardBegin")[0]);
        Drop("card0000");
        Drop("card0001");
        Assert.Equal(new[] { 8, 9 }, MeltBar.allCards.ConvertAll(c => c.pcId));
        Assert.Equal("120", Total(melt.soulAwardAnchor));
        Assert.Equal("9", Total(melt.violeSoueAwardAnchor));
        Assert.Equal("600", Total(melt.tongQianAwardAnchor));
        Assert.Equal("2", melt.seclecCardCount.text);
        Assert.False(melt.tipLabel.gameObject.activeSelf);
        bar.CardsSlideBar.SendMessage("OnDrop", MeltBar.transform.Find("card0000").gameObject);
        // Taking card0000 (pcId 8) back out leaves 80 soul, so pcId 8 was worth 40 and pcId 9 is
        // worth 80 (40 + 80 = 120).
        Assert.Equal("80", Total(melt.soulAwardAnchor));
        // A card dropped back into the lower bar goes to its end.
        Assert.Equal(new[] { 11, 12, 13, 8 }, bar.CardsSlideBar.allCards.ConvertAll(c => c.pcId));
    }

    [Fact]
    public void SelectAllNeedsARarityAndTheSecondPressPutsThemBack()
    {
        // Without a rarity filter, select all only warns and moves nothing.
        EngineHost.Click(melt.BtnSelectAll.gameObject);
        Assert.Empty(MeltBar.allCards);
        Assert.Equal("Choose a rarity before selecting all", AlertBoxMini.GetInstanceInactive().labelContent.text);
        MiniBoxCardFilter.GetInstance().nowFilter = MiniBoxCardFilter.NowFilter.Rarity;
        MiniBoxCardFilter.GetInstance().filterValue = 3;
        // With rarity 3 chosen, all five free cards move over and the button flips to unselect. A
        // second press returns them all and resets the count to 0.
        EngineHost.Click(melt.BtnSelectAll.gameObject);
        Assert.Equal(5, MeltBar.allCards.Count);
        Assert.Empty(bar.CardsSlideBar.allCards);
        Assert.Equal("Unselect all", melt.chooseAllbtn.text);
        EngineHost.Click(melt.BtnSelectAll.gameObject);
        Assert.Empty(MeltBar.allCards);
        Assert.Equal(5, bar.CardsSlideBar.allCards.Count);
        Assert.Equal("0", melt.seclecCardCount.text);
    }

    [Fact]
    public void MeltingAnEmptyBarWarnsAndRareCardsAreNamedInTheConfirm()
    {
        EngineHost.Click(melt.transform.Find("BtnMelt").gameObject);
        Assert.Equal("Drag a card into the bar first", AlertBoxMini.GetInstanceInactive().labelContent.text);
        // One card gives the plain confirm. Adding card0001 switches the confirm text to name rare
        // cards.
        Drop("card0002");
        EngineHost.Click(melt.transform.Find("BtnMelt").gameObject);
        Assert.Equal("Melt these cards?", AlertBox.GetInstance().labelContent.text);
        Drop("card0001");
        EngineHost.Click(melt.transform.Find("BtnMelt").gameObject);
        Assert.Equal("Rare cards are among them! Melt these cards?", AlertBox.GetInstance().labelContent.text);
    }

    [Fact]
    public void ConfirmingSendsTheCardsAndReloadsThePlayer()
    {
        Drop("card0000");
        Drop("card0001");
        EngineHost.Click(melt.transform.Find("BtnMelt").gameObject);
        EngineHost.Click(AlertBox.GetInstance().BtnOk);
        // The reload shows as a second 3/301 request.
        Wait(() => server.Sent("3/301").Count == 2);
        // One more frame lets the main thread apply the reply before the checks.
        EngineHost.Frame();
        Assert.Equal("{\"melt_cards\":[8,9]}", server.Sent("3/314")[0]);
        Assert.Equal(1300, RoleData.Own().Soul);
        Assert.Equal("Gained 120 Soul, 9 purple soul and 600 copper", AlertBoxMini.GetInstanceInactive().labelContent.text);
        Assert.Empty(MeltBar.allCards);
        Assert.Equal("0", Total(melt.soulAwardAnchor));
    }
}

public class ChooseCardsTests : CardScreenTest
{
    KuaFu_SelectCardsCtrl select;

    void Open(int max, params object[] chosen)
    {
        // The reply must be in place before the screen opens. Its cards list holds the pcIds
        // already chosen, and maxCardCount sets the limit shown in the title.
        server.Replies["logic_cross_card.get_cards"] = new Dictionary<string, object> { { "maxCardCount", max }, { "cards", new List<object>(chosen) } };
        Prefabs.CardBars();
        select = Prefabs.Open<KuaFu_SelectCardsCtrl>("ScenePrefabs/KuaFu/KuaFu_SelectCards", panel);
        Wait(() => GameObject.Find("KfChoosedSlidebar") != null);
    }

    static SlideCards Chosen() { return GameObject.Find("KfChoosedSlidebar").GetComponent<SlideCards>(); }
    SlideCards Lower() { return select.slideCardsContainer.GetComponent<CardsSlideBarRefresh>().CardsSlideBar; }
    void Click(string button) { EngineHost.Click(select.transform.Find(button).gameObject); }

    [Fact]
    public void ChosenBarTakesCardsUpToTheLimitAndSwapsTheSameCard()
    {
        Open(3, 1);
        Assert.Equal("Choose 3 generals", select.titleLabel.text);
        // A card that is already chosen is kept out of the lower bar.
        Assert.DoesNotContain(Lower().allCards, c => c.pcId == 1);
        Chosen().SendMessage("OnDrop", Lower().allCardsAndCardTransDic[CardSystem.GetInstance().GetOwnCardByPCId(2)].gameObject);
        Assert.Equal("Chosen: 2", select.seclecCardCount.text);
        Chosen().SendMessage("OnDrop", Lower().allCardsAndCardTransDic[CardSystem.GetInstance().GetOwnCardByPCId(6)].gameObject);
        // Dropping pcId 6 replaces pcId 1 instead of adding to it: the count stays 2 and pcId 1
        // goes back to the lower bar.
        Assert.Equal(new[] { 2, 6 }, Chosen().allCards.ConvertAll(c => c.pcId));
        Assert.Contains(Lower().allCards, c => c.pcId == 1);
        Chosen().SendMessage("OnDrop", Lower().allCardsAndCardTransDic[CardSystem.GetInstance().GetOwnCardByPCId(3)].gameObject);
        Chosen().SendMessage("OnDrop", Lower().allCardsAndCardTransDic[CardSystem.GetInstance().GetOwnCardByPCId(4)].gameObject);
        // The limit is 3, so of 3 and 4 only one fits; the second drop shows the full-deck
        // warning.
        Assert.Equal(3, Chosen().allCards.Count);
        Assert.Equal("The deck is full", AlertBoxMini.GetInstanceInactive().labelContent.text);
        Lower().SendMessage("OnDrop", Chosen().allCardsAndCardTransDic[CardSystem.GetInstance().GetOwnCardByPCId(3)].gameObject);
        Assert.Equal("Chosen: 2", select.seclecCardCount.text);
    }

    [Fact]
    public void ShortcutFillsByPowerAndTheSecondPressUndoesIt()
    {
        Open(4, 1);
        Click("BtnShortCut");
        // The card already chosen (pcId 1) stays first, and the quick pick fills the remaining
        // three slots.
        Assert.Equal(new[] { 1, 13, 4, 10 }, Chosen().allCards.ConvertAll(c => c.pcId));
        Assert.Equal("Undo pick", select.btnShortCutCCLabel.text);
        Click("BtnShortCut");
        // Undoing also removes the card that was chosen before, so all 13 cards are back in the
        // lower bar.
        Assert.Empty(Chosen().allCards);
        Assert.Equal(13, Lower().allCards.Count);
        Assert.Equal("Quick pick", select.btnShortCutCCLabel.text);
    }

    [Fact]
    public void PreviewSortsTheChosenCardsAndCreateNeedsAFullDeckWhileCardsRemain()
    {
        Open(6, 2, 1);
        Click("BtnPreview");
        var names = new List<string>();
        foreach (LoadSimpleCard card in GameObject.Find("KF_choosedCardsPreview(Clone)").GetComponentsInChildren<LoadSimpleCard>()) names.Add(card.labelName.text);
        // The preview lists pcIds 2 and 1 as Spearman then Bowman, whatever order they were chosen
        // in.
        Assert.Equal(new[] { "Spearman", "Bowman" }, names);
        Click("BtnCreate");
        // With 2 of 6 chosen, create only warns and the scene does not change.
        Assert.Equal("Choose 6 generals first", AlertBoxMini.GetInstanceInactive().labelContent.text);
        Assert.NotEqual(Scenes.KuaFuCardGroupEdit, SceneManager.GetInstance().CurSceneCmd);
        Click("BtnShortCut");
        Click("BtnCreate");
        Assert.Equal(Scenes.KuaFuCardGroupEdit, SceneManager.GetInstance().CurSceneCmd);
        Assert.Equal(5, KuaFuCardSystem.inst.dicChoosedCardsPool.Count);
        KF_choosedCardsPreviewCtrl.Show(new List<CardModel>());
        KF_choosedCardsPreviewCtrl[] previews = panel.GetComponentsInChildren<KF_choosedCardsPreviewCtrl>();
        // The newest preview is the last one found, and it shows the empty-list tip.
        Assert.Equal("No generals chosen", previews[previews.Length - 1].tip.text);
    }
}

public class CardDragTests : CardScreenTest
{
    [Fact]
    public void DropsReachTheEndlessListSupportFriendsAndTheDevelopSlot()
    {
        var endless = new GameObject("EndLess_CardSlots");
        endless.transform.parent = panel.transform;
        EndLessSetCardCanZhanList list = endless.AddComponent<EndLessSetCardCanZhanList>();
        var friends = new GameObject("ShiLiSupportFriends(Clone)");
        friends.transform.parent = panel.transform;
        // Fill gives the controller's null object fields child objects, so awardCount exists to be
        // read.
        ShiLiSupportFriendsCtrl support = (ShiLiSupportFriendsCtrl)EngineHost.Fill(friends, typeof(ShiLiSupportFriendsCtrl));
        var develop = new GameObject("develop_card");
        develop.transform.parent = panel.transform;
        List<LoadCardBase> cards = Bar(group.cm[0], group.cm[1], group.cm[2]);
        endless.SendMessage("OnDrop", cards[0].gameObject);
        Assert.Same(group.cm[0], Assert.Single(list.cards));
        friends.SendMessage("OnDrop", cards[1].gameObject);
        Assert.Equal("1", support.awardCount.text);
        var inserted = new List<GameObject>();
        // onDevelopCardInsert is static, so it is cleared at the end to keep it from reaching
        // other tests.
        CardDragDelegate.onDevelopCardInsert = go => inserted.Add(go);
        cards[2].gameObject.AddComponent<CardDragBehaviour>();
        CardDragDelegate.GetInstance().MoveSlideCardAsDevelopCard(cards[2].transform);
        // The develop slot is found by the name develop_card; the moved card is reparented under
        // it.
        Assert.Same(develop.transform, cards[2].transform.parent);
        Assert.Equal(new[] { cards[2].gameObject }, inserted);
        CardDragDelegate.onDevelopCardInsert = null;
    }

    [Fact]
    public void ALineupChangeRefreshesTheLineupViewOfTheScene()
    {
        var groupView = new GameObject("CardGroup");
        groupView.transform.parent = panel.transform;
        // arrayLength 5 gives rpSlots five children, so index 4 is valid.
        LoadCardGroup view = (LoadCardGroup)EngineHost.Fill(groupView, typeof(LoadCardGroup), 5);
        var slotGo = new GameObject("slot");
        slotGo.transform.parent = panel.transform;
        CardGroupAndShiLiZJSlotCtrl slot = slotGo.AddComponent<CardGroupAndShiLiZJSlotCtrl>();
        slot.slotIndex = 4;
        CardModel newcomer = CardSystem.GetInstance().GetOwnCardByPCId(13);
        slotGo.SendMessage("OnDrop", Bar(newcomer)[0].gameObject);
        Assert.Same(newcomer, group.cm[4]);
        // Dropping on slot 4 replaces group.cm[4]. The lineup view then shows the new total from
        // CalculateSumFight, the Old Friends bonus and a red point on slot 4.
        Assert.Equal(group.CalculateSumFight().ToString(), view.costLabel.text);
        Assert.Equal("Old Friends", view.teamAddLabel.text);
        Assert.NotNull(view.rpSlots[4].GetComponentInChildren<RedPointDialogCtrl>());
        Wait(() => server.Sent("3/302").Count == 1);
        // With openLv raised to 99 the slot refuses the drop, and cm[4] keeps the newcomer.
        slot.openLv = 99;
        slotGo.SendMessage("OnDrop", Bar(group.cm[0])[0].gameObject);
        Assert.Same(newcomer, group.cm[4]);
    }
}
