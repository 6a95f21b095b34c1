/*
 * Covers the KuaFu main screen's tabs, the home page panels, entrant paging and the bidding ranks
 * dialog. The constructor opens the main screen in `panel` and waits two frames so the tab buttons
 * exist. Check clicks a tab and waits a frame for its content. Home opens the home tab, waits for
 * the sign-up panel from the server reply, then empties the dynamic anchor so a test can add
 * panels directly through their static Show methods. Replies come from sample data, and a test can
 * override them through `server.Replies`.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class KuaFuMainTests : CardScreenTest
{
    readonly KuaFuMainCtrl main;

    public KuaFuMainTests()
    {
        Prefabs.CardBars();
        Prefabs.KuaFu();
        main = Prefabs.Open<KuaFuMainCtrl>("ScenePrefabs/KuaFu/KuaFuMain", panel);
        EngineHost.Frames(2);
    }

    /// <summary>
    /// One frame after the click, the tab has redrawn its buttons and put its content under
    /// contentAnchor.
    /// </summary>
    void Check(int tab) { EngineHost.Click(main.optionItemCtrls[tab].gameObject); EngineHost.Frame(); }

    [Fact]
    public void TabsRedrawTheButtonsAndOpenTheirContent()
    {
        Assert.Equal(new[] { "Home", "Rules", "Entrants", "Schedule" }, System.Array.ConvertAll(main.optionBtnTitles, l => l.text));
        Assert.Equal(960, main.bg.GetComponent<UITexture>().mainTexture.width);
        Check(1);
        // The selected tab's title turns black, while unselected titles keep the outline effect.
        Assert.Equal(Color.black, main.optionItemCtrls[1].titleLabel.color);
        Assert.Equal(UILabel.Effect.Outline, main.optionItemCtrls[0].titleLabel.effectStyle);
        KuaFu_GuiZeCtrl rules = main.contentAnchor.GetComponentInChildren<KuaFu_GuiZeCtrl>();
        Assert.Equal(256, rules.titleTxt.GetComponent<UITexture>().mainTexture.width);
        Check(2);
        Assert.NotNull(main.contentAnchor.GetComponentInChildren<KF_CanSaiXiangQingCtrl>());
        Check(3);
        // The fourth tab adds no components to the content anchor.
        Assert.Empty(main.contentAnchor.GetComponentsInChildren<MonoBehaviour>());
    }

    [Fact]
    public void HomeAsksTheServerMarksTheStageAndOpensSignUp()
    {
        Check(0);
        Wait(() => main.contentAnchor.GetComponentInChildren<KuaFu_SYBaoMinCtrl>() != null);
        EngineHost.Frames(2);
        KuaFu_ShouYeCtrl home = main.contentAnchor.GetComponentInChildren<KuaFu_ShouYeCtrl>();
        // Opening the home tab sends exactly one on_main request.
        Assert.Single(server.Sent("logic_cross_main.on_main"));
        // With the sample reply, stage marker 6 is shown at x = 165 with the label "Waiting".
        Assert.True(home.optionProgress[6].gameObject.activeSelf);
        Assert.Equal(new Vector3(165, 0, 0), home.optionProgress[6].transform.localPosition);
        Assert.Equal("Waiting", home.optionProcessLabel[6].text);
        KuaFu_SYBaoMinCtrl signUp = main.contentAnchor.GetComponentInChildren<KuaFu_SYBaoMinCtrl>();
        Assert.Equal("Last arena rank: 12", signUp.lastArenaRankLabel.text);
        // The sign-up countdown starts at one hour. The pattern allows for up to ten seconds
        // already passed before the check.
        Assert.Matches("^(01:00:00|00:59:5[0-9])$", signUp.endTimeTipLabel.text);
        string shown = signUp.endTimeTipLabel.text;
        EngineHost.Run(1.05f);
        // After a little over one second the label has dropped by exactly one second.
        Assert.Equal(System.TimeSpan.Parse(shown) - System.TimeSpan.FromSeconds(1), System.TimeSpan.Parse(signUp.endTimeTipLabel.text));
        KuaFuSy_ServerItemCtrl[] servers = signUp.serverGrid.GetComponentsInChildren<KuaFuSy_ServerItemCtrl>();
        Assert.Equal(4, servers.Length);
        // One server title is drawn in a highlight colour while the others stay white.
        Assert.Equal(new Color(251 / 255f, 215 / 255f, 167 / 255f), servers[2].title.color);
        Assert.Equal(Color.white, servers[1].title.color);
        EngineHost.Click(signUp.transform.Find("BtnGetCanSaiZiGe").gameObject);
        Assert.Equal(Scenes.KuaFuChooseCards, SceneManager.GetInstance().CurSceneCmd);
    }

    [Fact]
    public void HomeBuildsThePanelOfTheStatusTheServerSends()
    {
        // Status 3 makes home build the waiting-fight panel instead of sign-up. Stage 6 checks
        // progress option 3 and hides marker 6.
        Dictionary<string, object> reply = Program.SampleKuaFuMain();
        reply["status"] = 3;
        reply["stage"] = 6;
        server.Replies["logic_cross_main.on_main"] = reply;
        Check(0);
        Wait(() => main.contentAnchor.GetComponentInChildren<KuaFu_SYWaitingFightCtrl>() != null);
        Assert.Null(main.contentAnchor.GetComponentInChildren<KuaFu_SYBaoMinCtrl>());
        KuaFu_ShouYeCtrl home = main.contentAnchor.GetComponentInChildren<KuaFu_ShouYeCtrl>();
        Assert.True(home.optionProgress[3].isChecked);
        Assert.False(home.optionProgress[6].gameObject.activeSelf);
    }

    KuaFu_ShouYeCtrl Home()
    {
        Check(0);
        Wait(() => main.contentAnchor.GetComponentInChildren<KuaFu_SYBaoMinCtrl>() != null);
        KuaFu_ShouYeCtrl home = main.contentAnchor.GetComponentInChildren<KuaFu_ShouYeCtrl>();
        // Clearing the dynamic anchor ensures the lookups below only find the panels this test
        // adds.
        Common.ClearAllOldContents(home.dynamicContentAnchor, true);
        return home;
    }

    [Fact]
    public void ThePanelsShowTheirTimesAndTheirButtonsGoOn()
    {
        KuaFu_ShouYeCtrl home = Home();
        Dictionary<string, object> reply = Program.SampleKuaFuMain();
        KuaFu_SYJingPaiCtrl.Show(home, reply, home.dynamicContentAnchor);
        EngineHost.Frame();
        KuaFu_SYJingPaiCtrl bidding = home.dynamicContentAnchor.GetComponentInChildren<KuaFu_SYJingPaiCtrl>();
        Assert.Equal("Bid in Copper", bidding.costTitle.text);
        // The sample reply gives a cost of 0 and a bidding rank of 3. BtnCheckGroup then leads to
        // KuaFuCardGroupEdit.
        Assert.Equal("0", bidding.costAnchor.GetComponentInChildren<AwardItemUICtrl>().labelNum.text);
        Assert.Equal("Bidding rank: 3", bidding.jingpaiRank.text);
        EngineHost.Click(bidding.transform.Find("BtnCheckGroup").gameObject);
        Assert.Equal(Scenes.KuaFuCardGroupEdit, SceneManager.GetInstance().CurSceneCmd);
        KuaFu_SYWaitingFightCtrl.Show(home, reply, home.dynamicContentAnchor);
        var waiting = home.dynamicContentAnchor.GetComponentInChildren<KuaFu_SYWaitingFightCtrl>();
        Assert.True(waiting.contentForPlayer.activeSelf);
        Assert.Equal("Group 2", waiting.fenzu.text);
        ((Dictionary<string, object>)reply["waitingFight"])["isPlayer"] = "0";
        KuaFu_SYWaitingFightCtrl.Show(home, reply, home.dynamicContentAnchor);
        var viewer = home.dynamicContentAnchor.GetComponentsInChildren<KuaFu_SYWaitingFightCtrl>()[1];
        Assert.True(viewer.contentForViewer.activeSelf);
        Assert.Equal("", viewer.fenzu.text);
        EngineHost.Click(viewer.transform.Find("BtnFenzu").gameObject);
        Assert.Equal(Scenes.KuaFuFenzu, SceneManager.GetInstance().CurSceneCmd);
        KuaFu_SYFightingCtrl.Show(home, reply, home.dynamicContentAnchor);
        KuaFu_SYTiaoZhengCtrl.Show(home, reply, home.dynamicContentAnchor);
        EngineHost.Frame();
        // The fighting panel's BtnBattle leads to KuaFuBeginbattle. The adjustment panel shows the
        // same one-hour countdown.
        EngineHost.Click(home.dynamicContentAnchor.GetComponentInChildren<KuaFu_SYFightingCtrl>().transform.Find("BtnBattle").gameObject);
        Assert.Equal(Scenes.KuaFuBeginbattle, SceneManager.GetInstance().CurSceneCmd);
        Assert.Matches("^(01:00:00|00:59:5[0-9])$", home.dynamicContentAnchor.GetComponentInChildren<KuaFu_SYTiaoZhengCtrl>().endTimeTipLabel.text);
    }

    [Fact]
    public void EntrantsPageBetweenZeroAndThree()
    {
        Check(2);
        KF_CanSaiXiangQingCtrl entrants = main.contentAnchor.GetComponentInChildren<KF_CanSaiXiangQingCtrl>();
        kuafu_playerItemCtrl[] rows = entrants.parent.GetComponentsInChildren<kuafu_playerItemCtrl>(true);
        // There are eight entrant rows. Row 4 reads "Seat 4" with its content hidden, and row 7
        // reads "Bidding".
        Assert.Equal(8, rows.Length);
        Assert.Equal("Vitens", rows[0].name.text);
        Assert.Equal("Seat 4", rows[3].rank.text);
        Assert.False(rows[3].content.activeSelf);
        Assert.Equal("Bidding", rows[6].rank.text);
        GameObject prev = entrants.transform.Find("BtnPrev").gameObject, next = entrants.transform.Find("BtnNext").gameObject;
        // Prev on page 0 stays at 0. Five clicks on Next stop at page 3.
        EngineHost.Click(prev);
        Assert.Equal("0", entrants.title.text);
        for (int i = 0; i < 5; i++) { EngineHost.Click(next); EngineHost.Frame(); }
        Assert.Equal("3", entrants.title.text);
        // One more frame lets page 3 build its single large item.
        EngineHost.Frame();
        Assert.Single(entrants.parent.GetComponentsInChildren<CanSaiXiangQingBigItemCtrl>());
    }

    [Fact]
    public void BiddingRanksShowTheReplyAndTheFacesOpenTheirCards()
    {
        KF_JingPaiDescCtrl.Show();
        KF_JingPaiDescCtrl ranks = GameObject.Find("KF_JingPaiDesc(Clone)").GetComponent<KF_JingPaiDescCtrl>();
        // Nine rows appear at once and two more arrive with the server reply, for eleven.
        Assert.Equal(9, ranks.itemAnchor.transform.childCount);
        Wait(() => ranks.itemAnchor.transform.childCount == 11);
        Assert.Equal("Seats left: 5", ranks.leftSeat.text);
        Assert.Equal("My bid: 0", ranks.myPrice.text);
        Assert.Equal("Bid", ranks.btnLabel.text);
        KuaFuFaceCtrl face = ranks.itemAnchor.transform.GetChild(0).GetComponentInChildren<KuaFuFaceCtrl>();
        Assert.Equal("test1", face.playerName.text);
        // The level slider shows a quarter, taken from the sample face data.
        Assert.Equal(0.25f, face.levelSlide.sliderValue);
        Assert.Equal("king_hs_2", face.faceImg.spriteName);
        // Clicking a face with chosen cards opens a preview with its twenty cards.
        EngineHost.Click(face.gameObject);
        Assert.Equal(20, GameObject.Find("KF_choosedCardsPreview(Clone)").GetComponentsInChildren<LoadSimpleCard>().Length);
        // A face created with null cards has its collider disabled. Forcing it on and clicking
        // shows the player's name followed directly by "No generals chosen".
        var lonely = KuaFuFaceCtrl.Show(panel, 1f, 0, new KuaFuFaceData(5, 99, "Zhao", 1, 0, 10, 1, 0, "S3", null), "Default", false);
        Assert.False(lonely.GetComponent<Collider>().enabled);
        lonely.GetComponent<Collider>().enabled = true;
        EngineHost.Click(lonely);
        Assert.Equal("ZhaoNo generals chosen", AlertBoxMini.GetInstanceInactive().labelContent.text);
        // BtnReturn removes the dialog after a frame.
        EngineHost.Click(ranks.transform.Find("BtnReturn").gameObject);
        EngineHost.Frame();
        Assert.Null(GameObject.Find("KF_JingPaiDesc(Clone)"));
    }
}
