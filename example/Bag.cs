/*
 * Opens the bag for the sample player and cycles BtnTab through props, tactic kits, fragments and
 * generals. The generals list is paged twice before the melt button is pressed. PrintBag reads
 * both kinds of row, item rows and owned-card rows, so the same call serves every tab.
 */
using System;
using UnityEngine;

public static partial class Program
{
    /// <summary>
    /// Prints item rows, then general rows, then only those status labels that are active in the
    /// hierarchy. Each tab therefore lists just the labels it uses.
    /// </summary>
    static void PrintBag(BagCtrl bag, string heading)
    {
        Console.WriteLine(heading);
        foreach (BagItemCtrl row in bag.itemAnchor.GetComponentsInChildren<BagItemCtrl>())
            Console.WriteLine("  " + row.name.text + " x" + row.countLabel.text + ": " + row.describe.text);
        foreach (BagItem_OwnCardsCtrl row in bag.itemAnchor.GetComponentsInChildren<BagItem_OwnCardsCtrl>())
            Console.WriteLine("  " + row.name.text + ", " + row.wuli.text + ", " + row.zhili.text + ", " + row.hp.text + ", " + row.fight.text);
        foreach (UILabel label in new[] { bag.isnullL, bag.pageNumLabel, bag.limitLabel })
            if (label.gameObject.activeInHierarchy) Console.WriteLine("  " + label.name + ": " + label.text);
    }

    static void BagScreen()
    {
        using GameServer server = SampleServer();
        GameObject panel = CardInfoSetup(server);
        Prefabs.Bag();
        var bag = Prefabs.Open<BagCtrl>("ScenePrefabs/TipsBag/Bag", panel);
        EngineHost.Frames(3);
        PrintBag(bag, "props:");
        GameObject tab = bag.transform.Find("BtnTab").gameObject;
        EngineHost.Click(tab);
        EngineHost.Frames(3);
        PrintBag(bag, "tactic kits:");
        EngineHost.Click(tab);
        // The fragments tab is awaited until some row name contains "fragment", and one more frame
        // lets its labels update.
        EngineHost.RunUntil(() => Array.Exists(bag.itemAnchor.GetComponentsInChildren<BagItemCtrl>(), r => r.name.text.Contains("fragment")));
        EngineHost.Frame();
        PrintBag(bag, "fragments:");
        EngineHost.Click(tab);
        EngineHost.Frames(3);
        PrintBag(bag, "generals, page 1:");
        EngineHost.Click(bag.btnNext);
        EngineHost.Frames(2);
        PrintBag(bag, "generals, page 2:");
        EngineHost.Click(bag.btnNext);
        EngineHost.Frames(2);
        PrintBag(bag, "generals, page 3:");
        EngineHost.Click(bag.transform.Find("BtnMelt").gameObject);
        // CurSceneCmd shows which scene the melt button forwarded to.
        Console.WriteLine("after melt: scene " + SceneManager.GetInstance().CurSceneCmd);
    }
}
