/*
 * Parses one hand-built server reply with the award helpers and then shows the same list in each
 * reward dialog. The dialogs are the plain reward dialog, the two-per-row extra-gains dialog, its
 * big-award variant and its treasure-box variant. Each dialog is closed before the next one opens,
 * because they are found through the one shared CommonDialogFrame clone or through
 * AwardElseDialogCtrl.inst. The arena award preview is filled with two rank tiers last.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Program
{
    /// <summary>
    /// The card's pcId is appended only when the award carries a card.
    /// </summary>
    static void PrintAwards(string heading, List<AwardData> awards)
    {
        Console.WriteLine(heading);
        foreach (AwardData a in awards) Console.WriteLine("  " + a.type + " " + a.name + " x" + a.num + (a.card != null ? " (card " + a.card.pcId + ")" : ""));
    }

    static void AwardsScreen()
    {
        Prefabs.Scene();
        Prefabs.Dialogs();
        Prefabs.Awards();
        var reply = new Dictionary<string, object> {
            { "s_awards", "[500,20,0,0,0,0,0,0,0,2,1,0,0,103,\"103,31,1\"],[\"new#1,0,300,11,101,4\"]" },
            { "s_awards_yl", "12,102,2,3,0,50" } };
        // The list holds awards parsed from both the plain comma lists and the "new#" entry of
        // s_awards. Every dialog below reuses it.
        List<AwardData> old = AwardSystem.GetAwardsByNetRst(reply);
        PrintAwards("old and new# formats:", old);
        PrintAwards("preview (type,id,count):", AwardSystem.PreviewAwardsByNetRst(reply));
        Console.WriteLine("copper in all: " + AwardSystem.getNumsByTypeExceptCard(old, AwardType.Tongqian));

        AwardDialogCtrl.Show(old, () => Console.WriteLine("callback: reward dialog closed"), "Rewards", 4, "Well fought!");
        EngineHost.Frame();
        Show("reward dialog:");
        // The dialog is closed by clicking the mask of the shared frame, which is found by its
        // clone name.
        EngineHost.Click(GameObject.Find("CommonDialogFrame(Clone)").GetComponent<CommonDialogFrameCtrl>().mask);
        EngineHost.Frame();

        AwardElseDialogCtrl.Show(old, () => Console.WriteLine("callback: extra gains closed"));
        EngineHost.Frame();
        Show("extra gains, two to a row:");
        EngineHost.Click(GameObject.Find("CommonDialogFrame(Clone)").GetComponent<CommonDialogFrameCtrl>().mask);
        EngineHost.Frame();
        AwardElseDialogCtrl.Show(old, () => Console.WriteLine("callback: big awards closed"), true, "A new general!");
        EngineHost.Frame();
        Show("extra gains, big awards (dialog at y " + AwardElseDialogCtrl.inst.transform.localPosition.y + "):");
        // The big-award dialog is destroyed directly rather than through its mask, and a frame
        // passes before the box variant opens.
        AwardElseDialogCtrl.inst.DestroyThis();
        EngineHost.Frame();
        AwardElseDialogCtrl.Show(old, () => Console.WriteLine("callback: box closed"), "Treasure box", 2, true);
        EngineHost.Frame();
        // The first click opens the box and the Show after it prints the contents. The second
        // click closes the dialog, and the check on inst below reports that.
        EngineHost.Click(AwardElseDialogCtrl.inst.ColorEggBox);
        Show("extra gains, box opened:");
        EngineHost.Click(AwardElseDialogCtrl.inst.ColorEggBox);
        EngineHost.Frame();
        Console.WriteLine("dialog left: " + (AwardElseDialogCtrl.inst != null));

        var preview = Prefabs.Open<ArenaAwardPreviewCtrl>("ScenePrefabs/Arena/ArenaAwardPreview");
        // previewAwards is assigned after Open, and the four frames that follow let the preview
        // build its rows from the two tiers. The tiers are keyed "2" and then "1".
        preview.previewAwards = new Dictionary<string, object> {
            { "2", new Dictionary<string, object> { { "lv_max", 50 }, { "lv_min", 11 }, { "rank_lv", 2 }, { "lv_name", "Silver" }, { "lv_img", "rank_2" }, { "season_awards", "1,0,2000" }, { "awards_bgcolor", "c0c0c0" } } },
            { "1", new Dictionary<string, object> { { "lv_max", 10 }, { "lv_min", 1 }, { "rank_lv", 1 }, { "lv_name", "Gold" }, { "lv_img", "rank_1" }, { "season_awards", "2,0,100,1,0,5000" }, { "awards_bgcolor", "ffd700" } } } };
        EngineHost.Frames(4);
        Show("arena award preview:");
    }
}
