/*
 * Opens the cross-server main screen and prints the labels of each option tab. Then, for each home
 * status from 0 to 4, it replaces the on_main reply, reloads the home tab and prints the panel it
 * shows. It ends with the entrants list, the bidding ranks and a click on a player face. ShowUnder
 * is the shared printer for every step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Program
{
    /// <summary>
    /// Only active labels are read, since GetComponentsInChildren skips inactive ones by default,
    /// and labels with empty text are skipped.
    /// </summary>
    static void ShowUnder(string heading, GameObject root)
    {
        Console.WriteLine(heading);
        foreach (UILabel label in root.GetComponentsInChildren<UILabel>())
            if (!string.IsNullOrEmpty(label.text)) Console.WriteLine("  " + label.name + ": " + label.text);
    }

    static void KuaFuScreen()
    {
        using GameServer server = SampleServer();
        GameObject panel = CardInfoSetup(server);
        Prefabs.CardBars();
        Prefabs.KuaFu();
        var main = Prefabs.Open<KuaFuMainCtrl>("ScenePrefabs/KuaFu/KuaFuMain", panel);
        EngineHost.Frames(2);
        foreach (KuaFuOptionBtnItemCtrl option in main.optionItemCtrls)
        {
            EngineHost.Click(option.gameObject);
            // Only the home tab waits for its sign-up panel. For any other tab the condition is
            // already true, so only the two frames pass.
            EngineHost.RunUntil(() => option.type != KFCurrCheckType.ShouYe || main.contentAnchor.GetComponentInChildren<KuaFu_SYBaoMinCtrl>() != null);
            EngineHost.Frames(2);
            ShowUnder("tab " + option.type + " (" + option.titleLabel.text + ", " + option.titleLabel.effectStyle + "):", main.contentAnchor.gameObject);
        }
        // The order matters: status i must show homePanels[i], so status 2 waits for
        // KuaFu_SYJingPaiCtrl.
        Type[] homePanels = { typeof(KuaFu_SYBaoMinCtrl), typeof(KuaFu_SYTiaoZhengCtrl), typeof(KuaFu_SYJingPaiCtrl), typeof(KuaFu_SYWaitingFightCtrl), typeof(KuaFu_SYFightingCtrl) };
        for (int status = 0; status < homePanels.Length; status++)
        {
            // A fresh sample reply each pass means only status differs between passes.
            Dictionary<string, object> reply = SampleKuaFuMain();
            reply["status"] = status;
            server.Replies["logic_cross_main.on_main"] = reply;
            // Leaving to tab 3 and returning to tab 0 makes the home tab load again, now with the
            // new reply.
            EngineHost.Click(main.optionItemCtrls[3].gameObject);
            EngineHost.Click(main.optionItemCtrls[0].gameObject);
            EngineHost.RunUntil(() => main.contentAnchor.gameObject.GetComponentsInChildren(homePanels[status], false).Length > 0);
            EngineHost.Frames(2);
            var home = main.contentAnchor.GetComponentInChildren<KuaFu_ShouYeCtrl>();
            ShowUnder("home tab, status " + status + ", panel " + home.dynamicContentAnchor.GetChild(0).name + ":", home.dynamicContentAnchor.gameObject);
        }
        EngineHost.Click(main.optionItemCtrls[2].gameObject);
        var entrants = main.contentAnchor.GetComponentInChildren<KF_CanSaiXiangQingCtrl>();
        EngineHost.Click(entrants.transform.Find("BtnNext").gameObject);
        EngineHost.Frame();
        ShowUnder("entrants, page " + entrants.title.text + ":", entrants.gameObject);
        KF_JingPaiDescCtrl.Show();
        // The wait lasts until eleven rows are under itemAnchor. The count is printed again with
        // the rank labels.
        EngineHost.RunUntil(() => GameObject.Find("KF_JingPaiDesc(Clone)").GetComponent<KF_JingPaiDescCtrl>().itemAnchor.transform.childCount == 11);
        EngineHost.Frame();
        var ranks = GameObject.Find("KF_JingPaiDesc(Clone)").GetComponent<KF_JingPaiDescCtrl>();
        Console.WriteLine("bidding ranks: " + ranks.leftSeat.text + ", " + ranks.myRank.text + ", " + ranks.myPrice.text + ", " + ranks.btnLabel.text + ", rows " + ranks.itemAnchor.transform.childCount);
        KuaFuFaceCtrl face = ranks.itemAnchor.GetComponentInChildren<KuaFuFaceCtrl>();
        Console.WriteLine("first face: " + face.playerName.text + ", level " + face.levelLabel.text + ", " + face.serverName.text + ", " + face.vipAnchor.GetComponentInChildren<VipLvCtrl>().vipLabel.text);
        EngineHost.Click(face.gameObject);
        // The check shows whether clicking a face opened the card preview.
        Console.WriteLine("face clicked, card preview open: " + (GameObject.Find("KF_choosedCardsPreview(Clone)") != null));
    }
}
