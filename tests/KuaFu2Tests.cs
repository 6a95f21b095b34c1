/*
 * Covers the second set of KuaFu screens: the groups grid, bet results with the winners list, the
 * tickets dialog, the battle-start screen and renaming a lineup. It derives from CardScreenTest,
 * which supplies `panel`, `group`, `server` and `Wait`. The constructor loads the card-bar and
 * KuaFu prefabs. Rename drives the rename dialog from open to confirm and returns it, so a test
 * can inspect the input after a name is refused.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class KuaFu2Tests : CardScreenTest
{
    public KuaFu2Tests()
    {
        Prefabs.CardBars();
        Prefabs.KuaFu();
        Prefabs.KuaFu2();
    }

    [Fact]
    public void GroupsFillTheGridAfterAFrameWithTheirFaces()
    {
        var groups = Prefabs.Open<KuaFu_FenzuCtrl>("ScenePrefabs/KuaFu/KuaFu_Fenzu", panel);
        // The grid is filled one frame after opening: it is still empty after the first frame and
        // holds nine items after the second.
        EngineHost.Frame();
        Assert.Equal(0, groups.itemAnchor.transform.childCount);
        EngineHost.Frame();
        KuaFu_FenzuItemCtrl[] items = groups.itemAnchor.GetComponentsInChildren<KuaFu_FenzuItemCtrl>(true);
        Assert.Equal(9, items.Length);
        // Items are named with a four-digit index counted from 1, so the ninth is "item0009".
        Assert.Equal("item0009", items[8].name);
        KuaFuFaceCtrl[] faces = items[0].faceAnchor.GetComponentsInChildren<KuaFuFaceCtrl>();
        Assert.Equal(4, faces.Length);
        Assert.Equal("Bet", faces[0].checkBoxLabel.text);
        Assert.Equal(LayerMask.NameToLayer("3DUI"), faces[0].gameObject.layer);
        // Only some items show their button; item 4 hides it while item 3 shows it, both taken
        // from the sample data.
        Assert.False(items[4].btnGo.activeSelf);
        Assert.True(items[3].btnGo.activeSelf);
        Assert.Equal("5000", items[0].costAnchor.GetComponentInChildren<AwardItemUICtrl>().labelNum.text);
    }

    [Fact]
    public void BetsListTheRowsAndTheWinnersOpenAndClose()
    {
        var bets = Prefabs.Open<KuaFu_JingCaiShouYi>("ScenePrefabs/KuaFu/KuaFu_JingCaiShouYi", panel);
        EngineHost.Frame();
        Assert.Equal(8, bets.Grid.transform.childCount);
        KuaFu_JingCaiShouYiItemCtrl row = bets.Grid.GetComponentInChildren<KuaFu_JingCaiShouYiItemCtrl>();
        Assert.Equal("TestPlayer", row.faceAnchor1.GetComponentInChildren<KuaFuFaceCtrl>().playerName.text);
        Assert.Equal("haha", row.faceAnchor2.GetComponentInChildren<KuaFuFaceCtrl>().playerName.text);
        // Child order is not asserted, so the luck numbers are compared after an ordinal sort.
        Assert.Equal(new[] { "1111", "1141", "1151", "1234", "5111" },
            System.Array.ConvertAll(bets.ZhongJiangQuanAnchor.GetComponentsInChildren<KuaFu_CaiQuanCtrl>(), t => t.luckNum.text).OrderBy());
        // OnClickClose on a bare component with no prefab references must finish without throwing.
        var nobody = new GameObject("nobody").AddComponent<KuaFu_HuoJiangMianDanCtrl>();
        nobody.OnClickClose();
        // BtnHuoJiangMingDan opens the winners list with ten rows, each showing its award and luck
        // number. BtnClose removes it after a frame.
        EngineHost.Click(bets.transform.Find("BtnHuoJiangMingDan").gameObject);
        var winners = GameObject.Find("KuaFu_HuoJiangMingDan(Clone)").GetComponent<KuaFu_HuoJiangMianDanCtrl>();
        Assert.Equal(10, winners.grid.transform.childCount);
        KuaFu_HuoJiangMianDanItemCtrl item = winners.grid.GetComponentInChildren<KuaFu_HuoJiangMianDanItemCtrl>();
        Assert.Equal("Gold", item.awardAnchor.GetComponentInChildren<AwardItemUICtrl>().labelName.text);
        Assert.Equal("1354", item.luckNumAnchor.GetComponentInChildren<KuaFu_CaiQuanCtrl>().luckNum.text);
        EngineHost.Click(winners.transform.Find("BtnClose").gameObject);
        EngineHost.Frame();
        Assert.Null(GameObject.Find("KuaFu_HuoJiangMingDan(Clone)"));
    }

    [Fact]
    public void TheTicketsDialogListsTheTicketsGiven()
    {
        // Each ticket row is named "caiquan" plus its id padded to four digits, so 7 becomes
        // "caiquan0007".
        KuaFu_GetCaiQuanDialogCtrl.show(new List<KF_CaiQuanData> { new KF_CaiQuanData(7), new KF_CaiQuanData(12) });
        var dialog = GameObject.Find("KuaFu_GetCaiQuanDialog(Clone)").GetComponent<KuaFu_GetCaiQuanDialogCtrl>();
        Assert.Equal(new[] { "caiquan0007", "caiquan0012" }, System.Array.ConvertAll(dialog.grid.GetComponentsInChildren<KuaFu_CaiQuanCtrl>(), t => t.name));
    }

    [Fact]
    public void BattleStartShowsBothSidesAndChangeSwapsTheDecks()
    {
        // KuaFuFenzu is forwarded to before KuaFuBeginbattle, which is the scene BtnReturn goes
        // back to at the end.
        App.Forward(Scenes.KuaFuFenzu);
        App.Forward(Scenes.KuaFuBeginbattle);
        var battle = Prefabs.Open<KuaFu_KaiZhanCtrl>("ScenePrefabs/KuaFu/KuaFu_KaiZhan", panel);
        EngineHost.Frame();
        KuaFu_KaiZhanItemCtrl mine = battle.left.GetComponentInChildren<KuaFu_KaiZhanItemCtrl>();
        Assert.True(mine.leftinfo.activeSelf);
        Assert.Equal("Vitens", mine.name.text);
        KuaFu_KaiZhanCardItemCtrl[] decks = mine.LeftCardAnchor.GetComponentsInChildren<KuaFu_KaiZhanCardItemCtrl>();
        // The three decks stack with alphas 1, 0.65 and 0.3. Values are rounded to two places
        // before comparing.
        Assert.Equal(new[] { 1f, 0.65f, 0.3f }, System.Array.ConvertAll(decks, d => (float)System.Math.Round(d.panel.alpha, 2)));
        Assert.Equal("Recruit", decks[0].cardAnchor1.GetComponentInChildren<LoadSimpleCard>().labelName.text);
        Assert.Equal("Rider", decks[1].cardAnchor1.GetComponentInChildren<LoadSimpleCard>().labelName.text);
        KuaFu_KaiZhanItemCtrl[] rivals = battle.right.GetComponentsInChildren<KuaFu_KaiZhanItemCtrl>(true);
        Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(rivals, r => r.rightinfo.activeSelf));
        Assert.Equal("4区", rivals[0].QuLabel.text);
        // BtnChange rotates the decks during a short animation, so after 0.6 s the front deck
        // moves to the back: 0.3, 1, 0.65.
        EngineHost.Click(mine.transform.Find("BtnChange").gameObject);
        EngineHost.Run(0.6f);
        Assert.Equal(new[] { 0.3f, 1f, 0.65f }, System.Array.ConvertAll(decks, d => (float)System.Math.Round(d.panel.alpha, 2)));
        // On the rival side, BtnChange moves the shown rival from the first to the second.
        EngineHost.Click(rivals[0].transform.Find("BtnChange").gameObject);
        EngineHost.Run(0.6f);
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(rivals, r => r.rightinfo.activeSelf));
        // The rules button opens the rules dialog and not the tickets dialog.
        EngineHost.Click(battle.transform.Find("BtnRule").gameObject);
        Assert.NotNull(GameObject.Find("KuaFu_GuiZe(Clone)"));
        Assert.Null(GameObject.Find("KuaFu_GetCaiQuanDialog(Clone)"));
        EngineHost.Click(battle.transform.Find("BtnReturn").gameObject);
        Assert.Equal(Scenes.KuaFuFenzu, SceneManager.GetInstance().CurSceneCmd);
    }

    /// <summary>
    /// Opens the rename dialog for `group` in the given editor, types the name, confirms and waits
    /// a frame for the result to apply.
    /// </summary>
    MoDiFyGroupNameCtrl Rename(CardGroupEditBehaviour editor, string name)
    {
        MoDiFyGroupNameCtrl.Show(group, editor);
        var dialog = GameObject.Find("ModiFyGroupName(Clone)").GetComponent<MoDiFyGroupNameCtrl>();
        dialog.nameInput.text = name;
        EngineHost.Click(dialog.transform.Find("BtnCofirm").gameObject);
        EngineHost.Frame();
        return dialog;
    }

    [Fact]
    public void RenamingTrimsChecksTheLengthAndTheOtherNamesThenSends()
    {
        var editor = (CardGroupEditBehaviour)EngineHost.Fill(new GameObject("editor"), typeof(CardGroupEditBehaviour));
        // "Sixteen letters!!" has 17 ASCII characters, which count as 8.5 and exceed the limit of
        // 8. The refused name stays in the input.
        MoDiFyGroupNameCtrl dialog = Rename(editor, "Sixteen letters!!");
        Assert.Equal("A name takes 1 to 8 characters", AlertBoxMini.GetInstanceInactive().labelContent.text);
        Assert.Equal("Sixteen letters!!", dialog.nameInput.text);
        // The trailing space is trimmed, and the result matches an existing lineup name, so it is
        // refused while `group` keeps "Main army".
        Rename(editor, "Main army ");
        Assert.Equal("A lineup already has this name", AlertBoxMini.GetInstanceInactive().labelContent.text);
        Assert.Equal("Main army", group.name);
        // A name of only spaces trims to empty and fails the length check.
        Rename(editor, "  ");
        Assert.Equal("A name takes 1 to 8 characters", AlertBoxMini.GetInstanceInactive().labelContent.text);
        // The name is trimmed and its semicolon becomes an underscore. The result is set on the
        // group and the editor label, then sent once with param "1;" followed by the name.
        Rename(editor, " 虎;豹营 ");
        Assert.Equal("虎_豹营", group.name);
        Assert.Equal("虎_豹营", editor.groupNameLabel.text);
        Wait(() => server.Sent("common/RenameGroup").Count == 1);
        // Regex.Unescape undoes the escaping of non-ASCII characters in the sent JSON before
        // comparing.
        Assert.Equal("{\"param\":\"1;虎_豹营\"}", System.Text.RegularExpressions.Regex.Unescape(server.Sent("common/RenameGroup")[0]));
        // ASCII characters count as half and others as one: 16 letters give 8, and three CJK
        // characters plus one letter give 3.5.
        Assert.Equal(8f, Common.GetLengthDistinguishEnglish("ABCDEFGHIJKLMNOP"));
        Assert.Equal(3.5f, Common.GetLengthDistinguishEnglish("虎豹营a"));
    }
}

static class SortExtension
{
    /// <summary>
    /// Sorts a copy with ordinal comparison, leaving the caller's array unchanged.
    /// </summary>
    public static string[] OrderBy(this string[] items) { var copy = (string[])items.Clone(); System.Array.Sort(copy, string.CompareOrdinal); return copy; }
}
