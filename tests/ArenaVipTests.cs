/*
 * Drives the arena screen and the VIP dialog through their prefabs and checks what they show and
 * what they send to the server. Each test opens a screen, then moves the engine on with Click,
 * Frame, Frames or Run. Where an answer comes back from the server, the test waits on a condition
 * with Wait. server.Sent lists the bodies posted under one route, so a test can check both the
 * content and the number of requests. The player's RoleData.Own() and static fields such as
 * optionTag outlive a single screen, so tests set them before opening or re-opening one.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ArenaTests : CardScreenTest
{
    public ArenaTests()
    {
        Prefabs.Bag();
        Prefabs.Arena();
        // optionTag is static, and a new arena opens on the tab it names. It is cleared before
        // each test so every test starts on the ranking tab.
        JingjiSceneSceneCtrl.optionTag = JingJiOptionTag.None;
    }

    JingjiSceneSceneCtrl OpenArena()
    {
        var arena = Prefabs.Open<JingjiSceneSceneCtrl>("ScenePrefabs/Arena/JingjiScene", panel);
        // The rank rows come in only after the server replies. Opening therefore waits until the
        // grid holds all ten rows before any test reads them.
        Wait(() => arena.rankGrid.transform.childCount == 10);
        return arena;
    }

    [Fact]
    public void TheArenaOpensOnTheLastTabAndTheTabButtonCycles()
    {
        JingjiSceneSceneCtrl arena = OpenArena();
        Assert.True(arena.options[0].isChecked);
        Assert.Equal(new[] { "Ranking", "Exchange", "Guard" }, System.Array.ConvertAll(arena.GetComponent<JingjiSceneUIView>().checkBtnLabels, l => l.text));
        // Each BtnTab click moves optionTag on by one tab: first to DuiHuan, then to ZhenRong.
        EngineHost.Click(arena.transform.Find("BtnTab").gameObject);
        Assert.Equal(JingJiOptionTag.DuiHuan, JingjiSceneSceneCtrl.optionTag);
        Assert.Equal("320", arena.exchangeParent.GetComponentInChildren<DuiHuanCtrl>().shengwangLabel.text);
        // Leaving the ranking tab empties the rank grid only after a frame has run, so the count
        // is checked after Frame.
        EngineHost.Frame();
        Assert.Equal(0, arena.rankGrid.transform.childCount);
        EngineHost.Click(arena.transform.Find("BtnTab").gameObject);
        Assert.Equal(JingJiOptionTag.ZhenRong, JingjiSceneSceneCtrl.optionTag);
        Assert.True(arena.GuardCard.activeSelf);
        Assert.Equal("Spearman", arena.GuardCard.GetComponentInChildren<LoadSimpleCard>().labelName.text);
        // optionTag still names the third tab at this point, so a second arena opens with
        // options[2] checked rather than the first tab.
        var again = Prefabs.Open<JingjiSceneSceneCtrl>("ScenePrefabs/Arena/JingjiScene");
        EngineHost.Frame();
        Assert.True(again.options[2].isChecked);
        Object.Destroy(again.gameObject);
        Object.Destroy(arena.gameObject);
        // Object.Destroy takes effect at the end of the frame. Once both arenas are gone,
        // optionTag is expected back at None.
        EngineHost.Frame();
        Assert.Equal(JingJiOptionTag.None, JingjiSceneSceneCtrl.optionTag);
    }

    [Fact]
    public void TheRankingIsSortedMarksTheOwnRowAndScrollsItIntoView()
    {
        JingjiSceneSceneCtrl arena = OpenArena();
        // The first body sent on route 7/710 asks for rank type 1.
        Assert.Equal("{\"rank_type\":1}", server.Sent("7/710")[0]);
        JingjiItemCtrl[] rows = arena.rankGrid.GetComponentsInChildren<JingjiItemCtrl>(true);
        Assert.Equal(new[] { "1", "2", "3", "4", "5" }, System.Array.ConvertAll(rows, r => r.rankLabel.text)[..5]);
        // Only the fifth row is the player's own, so only that row shows myMark.
        Assert.True(rows[4].myMark.activeSelf);
        Assert.False(rows[3].myMark.activeSelf);
        // Row cards are loaded late. At 0.9 s the fourth row has none yet. After 2.5 s more, the
        // list has scrolled to y 300: rows 4 and 5 are in view with one card each, while rows 1
        // and 8 are hidden and hold no cards.
        EngineHost.Run(0.9f);
        Assert.Equal(0, rows[3].cardsAnchorTrans.childCount);
        EngineHost.Run(2.5f);
        Assert.Equal(300, arena.dragCtrl.transform.localPosition.y, 1.0);
        Assert.Equal(1, rows[3].cardsAnchorTrans.childCount);
        Assert.Equal(1, rows[4].cardsAnchorTrans.childCount);
        Assert.Equal(0, rows[7].cardsAnchorTrans.childCount);
        Assert.False(rows[7].gameObject.activeSelf);
        Assert.False(rows[0].gameObject.activeSelf);
        Assert.Equal("Rival 4", rows[3].nameLabel.text);
        // Moving the list back to the top takes two frames before row 1 is shown again and gets
        // its card.
        arena.dragCtrl.transform.localPosition = Vector3.zero;
        EngineHost.Frame();
        EngineHost.Frame();
        Assert.True(rows[0].gameObject.activeSelf);
        Assert.Equal(1, rows[0].cardsAnchorTrans.childCount);
    }

    [Fact]
    public void ChallengesLeftFloorAtZeroAndBuyingRefreshesThem()
    {
        JingjiSceneSceneCtrl arena = OpenArena();
        JingjiSceneUIView view = arena.GetComponent<JingjiSceneUIView>();
        // At the start 2 of 5 challenges are left, so the button for buying more stays hidden.
        Assert.Equal("Challenges left: 2/5", view.rank_LeftCount.text);
        Assert.False(arena.btnAddChallegeCount.activeSelf);
        // A jingji_count of 7 against the limit of 5 would give -2, and the label shows 0 instead.
        // Checking tab 1 and then tab 0 again makes the ranking tab redraw from the new count.
        RoleData.Own().jingji_count = 7;
        arena.options[1].isChecked = true;
        arena.options[0].isChecked = true;
        Assert.Equal("Challenges left: 0/5", view.rank_LeftCount.text);
        Assert.True(arena.btnAddChallegeCount.activeSelf);
        // With 5 gold the 20-gold purchase is refused with a mini alert. With 800 gold it goes
        // through and leaves 800 - 20 = 780, and exactly one request goes to 5/520.
        RoleData.Own().YuanBao = 5;
        EngineHost.Click(arena.btnAddChallegeCount);
        Assert.Equal("Spend 20 gold for 5 Arena challenges?", AlertBox.GetInstance().labelContent.text);
        EngineHost.Click(AlertBox.GetInstance().BtnOk);
        Assert.Equal("Not enough gold", AlertBoxMini.GetInstanceInactive().labelContent.text);
        RoleData.Own().YuanBao = 800;
        EngineHost.Click(arena.btnAddChallegeCount);
        EngineHost.Click(AlertBox.GetInstance().BtnOk);
        Wait(() => view.rank_LeftCount.text == "Challenges left: 5/5");
        Assert.Equal(780, RoleData.Own().YuanBao);
        Assert.Single(server.Sent("5/520"));
    }
}

public class VipTests : CardScreenTest
{
    readonly VipDialogCtrl dialog;
    readonly VipDialogView view;

    /// <summary>
    /// The dialog needs three frames before its level buttons and labels are filled.
    /// </summary>
    public VipTests()
    {
        Prefabs.Vip();
        dialog = Prefabs.Open<VipDialogCtrl>("ScenePrefabs/Vip/VipDialog", panel);
        view = dialog.GetComponent<VipDialogView>();
        EngineHost.Frames(3);
    }

    /// <summary>
    /// Level buttons are named by the level as four digits, so level 3 is "0003". Select waits
    /// until the model holds the clicked level, because that level's data arrives only after a
    /// request.
    /// </summary>
    VipDialogModel Select(int level)
    {
        EngineHost.Click(dialog.vipBtnGrid.Find(level.ToString("0000")).gameObject);
        Wait(() => dialog.GetComponent<VipDialogModel>().VipLv == level);
        return dialog.GetComponent<VipDialogModel>();
    }

    [Fact]
    public void OneButtonALevelWithTheGiftsThatCanBeBoughtAndTheProgress()
    {
        VipBtnCtroller[] buttons = dialog.vipBtnGrid.GetComponentsInChildren<VipBtnCtroller>();
        Assert.Equal(12, buttons.Length);
        // Twelve level buttons are made. rp is set only where a gift can still be bought, which
        // here is the second and third buttons.
        Assert.Equal(new[] { false, true, true, false, false }, System.Array.ConvertAll(buttons, b => b.rp != null)[..5]);
        Assert.Equal("500", view.yuanbao_cost.text);
        Assert.Equal(0.5f, view.slidebar.sliderValue);
        Assert.Equal("VIP3", view.vip1Anchor.GetComponentInChildren<VipLvCtrl>().vipLabel.text);
        Assert.True(view.nextLvGo.activeSelf);
        // At a recharge total of 250000 and VIP 10, the slider reads 50000 / 300000, about 0.167.
        // After 3 s the button list has scrolled to y 230. At 600000 the cost to the next level
        // shows "0".
        RoleData.Own().totalRechargeNum = 250000;
        RoleData.Own().vip = 10;
        var rich = Prefabs.Open<VipDialogCtrl>("ScenePrefabs/Vip/VipDialog");
        EngineHost.Frames(3);
        Assert.Equal("250000", rich.GetComponent<VipDialogView>().yuanbao_cost.text);
        Assert.Equal(50000f / 300000f, rich.GetComponent<VipDialogView>().slidebar.sliderValue, 3);
        EngineHost.Run(3f);
        Assert.Equal(230, rich.dragCtrl.transform.localPosition.y, 1.0);
        RoleData.Own().totalRechargeNum = 600000;
        var richer = Prefabs.Open<VipDialogCtrl>("ScenePrefabs/Vip/VipDialog");
        EngineHost.Frames(3);
        Assert.Equal("0", richer.GetComponent<VipDialogView>().yuanbao_cost.text);
    }

    [Fact]
    public void ALevelShowsItsPrivilegesPricesAndPack()
    {
        VipDialogModel model = Select(3);
        // Level 3 lists four privileges, and the last one belongs to level 3 alone. Selecting
        // level 4 must drop it, which shows the text is rebuilt for each level and not added to.
        Assert.Equal("1、Daily gold +50\n2、Copy runs +5\n3、Phoenix tokens bought +2\n4、Exclusive mount at VIP 3\n", view.p_content.GetComponent<UILabel>().text);
        Assert.Equal("1000", view.yuanbaoLJ.GetComponent<UILabel>().text);
        Assert.Equal("300", view.OldPrice.GetComponent<UILabel>().text);
        // The pack's new price of 150 is what a purchase later takes: 800 gold becomes 650.
        Assert.Equal("150", view.NewPrice.GetComponent<UILabel>().text);
        Assert.Equal(6, view.awardAnchor.transform.childCount);
        Assert.Equal("Buy", view.btnBuy.text);
        Assert.Equal("{\"vip_lv\":3}", server.Sent("5/590")[0]);
        Select(4);
        Assert.DoesNotContain("Exclusive", view.p_content.GetComponent<UILabel>().text);
    }

    [Fact]
    public void BuyingIsRefusedEarlyTwiceOrWithoutGoldElseItIsDone()
    {
        // Level 5 is above the player's VIP, so the purchase is refused first. Level 3 is then
        // refused because 100 gold is below the 150 price.
        Select(5);
        EngineHost.Click(dialog.transform.Find("BtnBuy").gameObject);
        Assert.Equal("This gift pack needs VIP 5", AlertBoxMini.GetInstanceInactive().labelContent.text);
        Select(3);
        RoleData.Own().YuanBao = 100;
        EngineHost.Click(dialog.transform.Find("BtnBuy").gameObject);
        Assert.Equal("Not enough gold", AlertBoxMini.GetInstanceInactive().labelContent.text);
        RoleData.Own().YuanBao = 800;
        EngineHost.Click(dialog.transform.Find("BtnBuy").gameObject);
        // The purchase result arrives after a reply, so the test waits for the "Bought!" alert
        // before checking the gold, the button text and that exactly one 5/591 request was sent.
        Wait(() => AlertBoxMini.GetInstanceInactive().labelContent.text == "Bought!");
        Assert.Equal(650, RoleData.Own().YuanBao);
        Assert.Equal("Bought", view.btnBuy.text);
        Assert.Null(dialog.currentVipBtn.rp);
        Assert.False(dialog.currentVipBtn.VipModel.giftCanBuy);
        Assert.Equal("{\"vip_lv\":3}", Assert.Single(server.Sent("5/591")));
        EngineHost.Click(dialog.transform.Find("BtnBuy").gameObject);
        Assert.Equal("This gift pack is already bought", AlertBoxMini.GetInstanceInactive().labelContent.text);
        // BtnRecharge moves to the shop scene and sets the shop tab to Recharge.
        EngineHost.Click(dialog.transform.Find("BtnRecharge").gameObject);
        Assert.Equal(Scenes.Shop, SceneManager.GetInstance().CurSceneCmd);
        Assert.Equal(Init.ShopTag.Recharge, Init.shopTag);
    }
}
