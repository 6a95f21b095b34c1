/*
 * Exercises the bag screen's four tabs and what each one lists from the player's holdings. The
 * constructor clears the static BagCtrl.currentType, which decides the opening tab, then opens the
 * bag and gives it three frames to fill. Tab clicks BtnTab and waits the same three frames. Rows
 * reads every listed item as its name plus count, so a whole tab can be compared as one list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BagTests : CardScreenTest
{
    readonly BagCtrl bag;

    public BagTests()
    {
        Prefabs.Bag();
        BagCtrl.currentType = BagItemType.None;
        bag = Prefabs.Open<BagCtrl>("ScenePrefabs/TipsBag/Bag", panel);
        EngineHost.Frames(3);
    }

    List<string> Rows()
    {
        var rows = new List<string>();
        foreach (BagItemCtrl row in bag.itemAnchor.GetComponentsInChildren<BagItemCtrl>()) rows.Add(row.name.text + " x" + row.countLabel.text);
        return rows;
    }

    void Tab() { EngineHost.Click(bag.transform.Find("BtnTab").gameObject); EngineHost.Frames(3); }

    [Fact]
    public void OpensOnTheLastTabAndTheTabButtonCycles()
    {
        Assert.True(bag.options[0].isChecked);
        Assert.Equal(new[] { "Props", "Tactic kits", "Fragments", "Generals" }, Array.ConvertAll(bag.checkBoxlabel, l => l.text));
        // BtnTab steps through TipsBag, then the fragments tab, then OwnCards, and wraps back to
        // Prop. One more click leaves TipsBag current, so a second bag opens with options[1]
        // checked.
        Tab();
        Assert.Equal(BagItemType.TipsBag, BagCtrl.currentType);
        Assert.True(bag.options[1].isChecked);
        Tab();
        Tab();
        Assert.Equal(BagItemType.OwnCards, BagCtrl.currentType);
        Tab();
        Assert.Equal(BagItemType.Prop, BagCtrl.currentType);
        Tab();
        var again = Prefabs.Open<BagCtrl>("ScenePrefabs/TipsBag/Bag");
        EngineHost.Frames(2);
        Assert.True(again.options[1].isChecked);
        UnityEngine.Object.Destroy(again.gameObject);
        UnityEngine.Object.Destroy(bag.gameObject);
        EngineHost.Frame();
        Assert.Equal(BagItemType.None, BagCtrl.currentType);
    }

    [Fact]
    public void PropsGroupMaterialCardsByRebirthAndAnEmptyListSaysSo()
    {
        // Material cards are grouped by rebirth: the same card is listed once plain and once
        // marked with an asterisk.
        Assert.Equal(new[] { "Phoenix token x2", "Phoenix token * x1" }, Rows());
        Assert.False(bag.isnullL.gameObject.activeSelf);
        Assert.True(bag.dragPanel.enabled);
        // After the material cards are cleared, four tabs wrap back to props. Props now shows its
        // empty text and turns off dragging.
        CardSystem.GetInstance().MaterialCards.Clear();
        Tab();
        Tab();
        Tab();
        Tab();
        Assert.Empty(Rows());
        Assert.Equal("No props yet", bag.isnullL.text);
        Assert.True(bag.isnullL.gameObject.activeSelf);
        Assert.False(bag.dragPanel.enabled);
    }

    [Fact]
    public void KitsAndFragmentsListWhatThePlayerHolds()
    {
        Tab();
        Assert.Equal(new[] { "Ambush x2", "Charge x1", "Guard x1" }, Rows());
        Assert.Equal("Waits for the enemy to come close.", bag.itemAnchor.GetComponentInChildren<BagItemCtrl>().describe.text);
        Tab();
        // The fragments arrive from a 2/213 request. The test waits for the row and one more frame
        // before checking that the list is complete.
        Wait(() => Rows().Contains("Spearman fragment x4"));
        EngineHost.Frame();
        Assert.Equal(new[] { "Spearman fragment x4" }, Rows());
        Assert.Single(server.Sent("2/213"));
        // Using a fragment switches to the Compound scene.
        EngineHost.Click(bag.itemAnchor.GetComponentInChildren<BagItemCtrl>().transform.Find("BtnUse").gameObject);
        Assert.Equal(Scenes.Compound, SceneManager.GetInstance().CurSceneCmd);
    }

    [Fact]
    public void GeneralsArePagedSixByPowerAndRowsAreReused()
    {
        // Setting currentType before the bag opens starts it on the generals tab.
        BagCtrl.currentType = BagItemType.OwnCards;
        var owned = Prefabs.Open<BagCtrl>("ScenePrefabs/TipsBag/Bag");
        EngineHost.Frames(3);
        BagItem_OwnCardsCtrl[] rows = owned.itemAnchor.GetComponentsInChildren<BagItem_OwnCardsCtrl>();
        Assert.Equal(6, rows.Length);
        Assert.Equal("Rider", rows[0].name.text);
        // Thirteen generals at six to a page make three pages. The count shows in red because 13
        // is over the limit of 12.
        Assert.Equal("Power 609", rows[0].fight.text);
        Assert.Equal("Page 1/3", owned.pageNumLabel.text);
        Assert.Equal("Generals [ff0000]13[-]/12", owned.limitLabel.text);
        Assert.False(owned.btnBefore.activeSelf);
        EngineHost.Click(owned.btnNext);
        EngineHost.Click(owned.btnNext);
        EngineHost.Frames(2);
        Assert.Equal("Page 3/3", owned.pageNumLabel.text);
        Assert.False(owned.btnNext.activeSelf);
        BagItem_OwnCardsCtrl[] last = owned.itemAnchor.GetComponentsInChildren<BagItem_OwnCardsCtrl>();
        Assert.Single(last);
        // Page three holds one row, and it is the same object as page one's first row, because
        // rows are reused rather than rebuilt.
        Assert.Same(rows[0], last[0]);
        CardModel shown = CardSystem.GetInstance().GetOwnCardByPCId(12);
        shown.force = 999;
        // onNeedReload updates the row already on screen with the new force.
        CardInfoBehaviour.onNeedReload(shown);
        Assert.Equal("Force 999", last[0].wuli.text);
        // At level 50 the limit rises to 20. Once the tab is redrawn by checking another tab and
        // back, the count is no longer red.
        RoleData.Own().Lv = 50;
        EngineHost.Click(owned.options[3].gameObject);
        owned.options[0].isChecked = true;
        owned.options[3].isChecked = true;
        Assert.Equal("Generals 13/20", owned.limitLabel.text);
    }

    [Fact]
    public void NoGeneralsShowTheEmptyTextAndMeltWaitsForItsLevel()
    {
        CardSystem.GetInstance().DicOwnCards.Clear();
        BagCtrl.currentType = BagItemType.OwnCards;
        var empty = Prefabs.Open<BagCtrl>("ScenePrefabs/TipsBag/Bag");
        EngineHost.Frames(3);
        Assert.Equal("No generals yet", empty.isnullL.text);
        Assert.False(empty.ownCardSpecialContent.activeSelf);
        // Melting opens at level 18. At 17 the scene stays on CardGroupEdit and a mini alert names
        // level 18; at 18 the click switches to CardEnhanced.
        RoleData.Own().Lv = 17;
        EngineHost.Click(empty.transform.Find("BtnMelt").gameObject);
        Assert.Equal(Scenes.CardGroupEdit, SceneManager.GetInstance().CurSceneCmd);
        Assert.Equal("Card melting is not open yet, it opens at level 18", AlertBoxMini.GetInstanceInactive().labelContent.text);
        RoleData.Own().Lv = 18;
        EngineHost.Click(empty.transform.Find("BtnMelt").gameObject);
        Assert.Equal(Scenes.CardEnhanced, SceneManager.GetInstance().CurSceneCmd);
    }
}
