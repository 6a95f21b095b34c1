/*
 * Checks how AwardSystem turns award strings from server replies into AwardData lists, and how the
 * award dialogs show those lists. The parsing tests wrap one string in a reply dictionary under
 * the key each parser reads, then compare types, ids and counts. The dialog tests open dialogs
 * through the static Show and ShowPreview calls and find the frame by its clone name. They then
 * click its mask and run a frame, so that a destroy has taken effect before they check it. calls
 * records each callback in the order it ran, so both closing and empty input can be checked.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AwardParsingTests : EngineTest
{
    /// <summary>
    /// Wraps a single string field as a server reply, which is the form the AwardSystem parsers
    /// take.
    /// </summary>
    static Dictionary<string, object> Reply(string key, string value) { return new Dictionary<string, object> { { key, value } }; }

    [Fact]
    public void OldListPutsTheCardFirstAndReadsTheOptionalArmyPoints()
    {
        // The card is expected first in the list even though its quoted entry comes near the end
        // of the string. The last value, 7, becomes the count of the ArmyPoint award.
        var awards = AwardSystem.GetAwardsByNetRst(Reply("s_awards", "[500,20,0,0,0,0,0,0,3,2,1,101,4,103,\"103,31,1\",7]"));
        Assert.Equal(new[] { AwardType.Card, AwardType.Yuanbao, AwardType.Tongqian, AwardType.Violesoul, AwardType.Jinnang, AwardType.Debris, AwardType.ArmyPoint },
            awards.ConvertAll(a => a.type));
        Assert.Equal(31, awards[0].card.pcId);
        Assert.Equal(2, awards[4].id);
        Assert.Equal(7, awards[6].num);
        // Bracketed groups are parsed one by one, and only two of the four groups give an award.
        var pair = AwardSystem.GetAwardsByNetRst(Reply("s_awards", "[102,\"102,9\"],[0,\"\"],[\"new#1,0,300\"],[]"));
        Assert.Equal(2, pair.Count);
        Assert.Equal("Bowman", pair[0].name);
        Assert.Equal(300, pair[1].num);
    }

    [Fact]
    public void TriplesSplitCardsUnlessMergedAndReadThePrefixedForm()
    {
        // The string splits into two triples. The card triple with count 3 becomes three awards of
        // its own, giving 4 in all. With merging on it stays a single award of num 3, giving 2.
        var reply = Reply("s_awards_yl", "12,102,3,3,0,50");
        Assert.Equal(4, AwardSystem.PreviewAwardsByNetRst(reply).Count);
        var merged = AwardSystem.PreviewAwardsByNetRst(reply, true);
        Assert.Equal(2, merged.Count);
        Assert.Equal(3, merged[0].num);
        var prefixed = AwardSystem.SubAwardsByNetRst(Reply("s_subawards", "box#1,0,10,2,0,0#104,40,9;0,0"));
        Assert.Equal(new[] { AwardType.Tongqian, AwardType.Card }, prefixed.ConvertAll(a => a.type));
        Assert.Equal(40, prefixed[1].card.pcId);
        // "1,0,10,2" holds one whole triple plus a spare value, and the whole result is expected
        // to be empty. A missing key and a null reply also give empty lists instead of throwing.
        Assert.Empty(AwardSystem.PreviewAwardsByNetRst(Reply("s_awards_yl", "1,0,10,2")));
        Assert.Empty(AwardSystem.GetAwardsByNetRst(new Dictionary<string, object>()));
        Assert.Empty(AwardSystem.SubAwardsByNetRst(null));
    }

    [Fact]
    public void CountsAndPicksByType()
    {
        // Triples "1,0,10" and "1,0,5" add up to 15 for Tongqian. Cards are left out of that sum,
        // so Card gives 0, and getAwardCards returns the two cards split from count 2.
        var awards = AwardSystem.PreviewAwardsByNetString("1,0,10,12,101,2,1,0,5");
        Assert.Equal(15, AwardSystem.getNumsByTypeExceptCard(awards, AwardType.Tongqian));
        Assert.Equal(0, AwardSystem.getNumsByTypeExceptCard(awards, AwardType.Card));
        Assert.Equal(2, AwardSystem.getAwardCards(awards).Count);
        // Two awards come from seven values: the first has id 3 and num 2, the second num 500.
        var list = AwardSystem.GetAwardListByTypeIdAndNum("10,3,2,1,0,500,9");
        Assert.Equal(2, list.Count);
        Assert.Equal(3, list[0].id);
        Assert.Equal(2, list[0].num);
        Assert.Equal(500, list[1].num);
    }

    [Fact]
    public void UnknownAwardsAreLeftOut()
    {
        // Ids 999 and 555 match no known award and are dropped. Building such an AwardData
        // directly sets constructError rather than throwing.
        Assert.Empty(AwardSystem.PreviewAwardsByNetString("12,999,1,11,555,2"));
        Assert.True(new AwardData(AwardType.Debris, 1, 555).constructError);
    }
}

public class AwardDialogTests : EngineTest
{
    readonly List<string> calls = new List<string>();
    /// <summary>
    /// Three awards, with counts 100, 5 and 7, shared by the dialog tests; the first one shows as
    /// "x100".
    /// </summary>
    readonly List<AwardData> awards = AwardSystem.PreviewAwardsByNetString("1,0,100,2,0,5,3,0,7");

    public AwardDialogTests()
    {
        Prefabs.Scene();
        Prefabs.Dialogs();
        Prefabs.Awards();
    }

    /// <summary>
    /// Every dialog here sits inside an instantiated CommonDialogFrame, which is found by its clone
    /// name.
    /// </summary>
    static CommonDialogFrameCtrl Frame() { return GameObject.Find("CommonDialogFrame(Clone)").GetComponent<CommonDialogFrameCtrl>(); }

    [Fact]
    public void RewardDialogShowsOneIconEachAndClosesOnAClick()
    {
        AwardDialogCtrl.Show(awards, () => calls.Add("closed"), "Rewards", 4, "well done");
        AwardDialogCtrl dialog = Frame().GetComponentInChildren<AwardDialogCtrl>();
        Assert.Equal("well done", dialog.descLabel.text);
        Assert.Equal(3, dialog.AwardItemsAnchor.transform.childCount);
        Assert.Equal("x100", dialog.AwardItemsAnchor.GetComponentInChildren<AwardItemUICtrl>().labelNum.text);
        Assert.True(dialog.awardEffect.activeSelf);
        // A click on the mask closes a reward dialog. After one frame, the callback has run
        // exactly once and the frame is gone.
        EngineHost.Click(Frame().mask);
        EngineHost.Frame();
        Assert.Equal(new[] { "closed" }, calls);
        Assert.Null(GameObject.Find("CommonDialogFrame(Clone)"));
    }

    [Fact]
    public void PreviewsShowTheTitleAndTheDragFormLaysOutByMaxCount()
    {
        AwardDialogCtrl.ShowPreview(awards);
        AwardDialogCtrl dialog = Frame().GetComponentInChildren<AwardDialogCtrl>();
        Assert.Equal("Award preview", dialog.previewLabel.text);
        // A plain preview ignores the mask click, so it has to be closed with DestoryDialog and a
        // frame.
        EngineHost.Click(Frame().mask);
        Assert.NotNull(GameObject.Find("CommonDialogFrame(Clone)"));
        Frame().DestoryDialog();
        EngineHost.Frame();
        // In the drag form with at most 2 icons per row, the third icon starts the second row at y
        // -120 and is shrunk to 0.8.
        AwardDialogCtrl.ShowPreview(awards, true, 2);
        dialog = Frame().GetComponentInChildren<AwardDialogCtrl>();
        Transform third = dialog.AwardItemsAnchor.transform.GetChild(2);
        Assert.Equal(-120, third.localPosition.y);
        Assert.Equal(0.8f, third.localScale.x);
        Frame().DestoryDialog();
        EngineHost.Frame();
        AwardDialogCtrl.ShowPreview(awards, () => calls.Add("closed"), "Chest", 4);
        Assert.Equal("Chest", Frame().GetComponentInChildren<AwardDialogCtrl>().previewLabel.text);
    }

    [Fact]
    public void EmptyListsOpenNothingAndCallBackAtOnce()
    {
        // An empty or null list calls its callback at once, in call order, and opens no frame.
        AwardDialogCtrl.Show(new List<AwardData>(), () => calls.Add("show"), "t");
        AwardDialogCtrl.ShowPreview(null, () => calls.Add("preview"), "t");
        AwardElseDialogCtrl.Show(new List<AwardData>(), () => calls.Add("else"));
        Assert.Equal(new[] { "show", "preview", "else" }, calls);
        Assert.Null(GameObject.Find("CommonDialogFrame(Clone)"));
    }

    [Fact]
    public void ExtraGainsLayTwoToARowAndClosingCallsBack()
    {
        AwardElseDialogCtrl.Show(awards, () => calls.Add("closed"));
        AwardElseDialogCtrl dialog = AwardElseDialogCtrl.inst;
        Assert.Equal("Extra gains", dialog.title.GetComponent<UILabel>().text);
        // With two icons to a row, the third icon goes on the second row at y -100.
        Assert.Equal(-100, dialog.AwardItemsAnchor.transform.GetChild(2).localPosition.y);
        EngineHost.Click(Frame().mask);
        EngineHost.Frame();
        Assert.Equal(new[] { "closed" }, calls);
        Assert.Null(AwardElseDialogCtrl.inst);
    }

    [Fact]
    public void BigAwardsShowCardsAsCardsAndMoveTheDialogUp()
    {
        var mixed = AwardSystem.PreviewAwardsByNetString("12,103,1,11,101,4");
        AwardElseDialogCtrl.Show(mixed, null, true);
        AwardElseDialogCtrl dialog = AwardElseDialogCtrl.inst;
        // The big form raises the dialog to y 60. It shows a card award as a LoadCard and a debris
        // award with its count.
        Assert.Equal(60, dialog.transform.localPosition.y);
        Assert.Equal("Rider", dialog.AwardItemsAnchor.GetComponentInChildren<LoadCard>().labelName.text);
        Assert.Equal("x4", dialog.AwardItemsAnchor.GetComponentInChildren<DebrisShopBgCtrl>().labelNum.text);
    }

    [Fact]
    public void BoxModeHandsTheAwardsToTheBox()
    {
        // In box mode the dialog passes the very same list to the box. The first click opens the
        // box with three icons. The second click closes the dialog, and inst is null a frame
        // later.
        AwardElseDialogCtrl.Show(awards, null, "Box", 2, true);
        FinallyBoxAwardCtrl box = AwardElseDialogCtrl.inst.ColorEggBox.GetComponent<FinallyBoxAwardCtrl>();
        Assert.Same(awards, box.awards);
        EngineHost.Click(box.gameObject);
        Assert.Equal(3, box.awardAnchor.transform.childCount);
        EngineHost.Click(box.gameObject);
        EngineHost.Frame();
        Assert.Null(AwardElseDialogCtrl.inst);
    }

    /// <summary>
    /// Builds one season rank entry holding every field the preview reads. The last test removes
    /// one field to show that the preview throws.
    /// </summary>
    static Dictionary<string, object> Rank(string name, string awards)
    {
        return new Dictionary<string, object> { { "lv_max", 9 }, { "lv_min", 1 }, { "rank_lv", 1 }, { "lv_name", name }, { "lv_img", "i" },
            { "season_awards", awards }, { "awards_bgcolor", "ffffff" } };
    }

    [Fact]
    public void ArenaPreviewMakesOneRowAFrameInRankOrder()
    {
        var preview = Prefabs.Open<ArenaAwardPreviewCtrl>("ScenePrefabs/Arena/ArenaAwardPreview");
        // Entries are keyed by rank as strings. The first frame adds one row, and three more
        // frames add the rest. The rows are sorted as numbers, so 2 comes before 10 (as strings,
        // "10" would come first), and the second row sits 120 lower.
        preview.previewAwards = new Dictionary<string, object> { { "10", Rank("Bronze", "1,0,10") }, { "2", Rank("Gold", "2,0,1") } };
        EngineHost.Frame();
        Assert.Equal(1, preview.anchor.transform.childCount);
        Assert.Equal("[ffffff]Gold[-]", preview.anchor.GetComponentInChildren<ArenaAwardPreviewItemCtrl>().rankName.text);
        EngineHost.Frames(3);
        Assert.Equal("Rank", preview.rank.text);
        var rows = preview.anchor.GetComponentsInChildren<ArenaAwardPreviewItemCtrl>();
        Assert.Equal(new[] { 2, 10 }, System.Array.ConvertAll(rows, r => r.data.rankNum));
        Assert.Equal(-120, rows[1].transform.localPosition.y);
    }

    [Fact]
    public void ArenaPreviewEntryMissingAFieldThrows()
    {
        var preview = Prefabs.Open<ArenaAwardPreviewCtrl>("ScenePrefabs/Arena/ArenaAwardPreview");
        var bad = Rank("Gold", "1,0,1");
        bad.Remove("lv_name");
        preview.previewAwards = new Dictionary<string, object> { { "1", bad } };
        // The missing lv_name throws on the frame that builds the row, not when the dictionary is
        // assigned.
        Assert.Throws<KeyNotFoundException>(() => EngineHost.Frame());
    }
}
