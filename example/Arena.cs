/*
 * Drives two screens against the sample server and prints what each one shows. The arena part
 * waits for the ranking grid to fill, then prints its rows, labels and scroll position. It clicks
 * the tab button through the exchange and guard views and back to the ranking, and then buys extra
 * challenges through a confirmation alert. The VIP part selects two levels in turn, tries to buy
 * each level's pack and follows the recharge button. Both start from CardInfoSetup, so the shared
 * prefabs and the sample player are in place before any screen opens.
 */
using System;
using UnityEngine;

public static partial class Program
{
    static void ArenaScreen()
    {
        using GameServer server = SampleServer();
        GameObject panel = CardInfoSetup(server);
        Prefabs.Bag();
        Prefabs.Arena();
        var arena = Prefabs.Open<JingjiSceneSceneCtrl>("ScenePrefabs/Arena/JingjiScene", panel);
        // Waiting for ten rows, rather than a fixed number of frames, ties the read to the ranking
        // actually arriving. The extra 1.5 s then lets the list settle before the scroll position
        // is printed.
        EngineHost.RunUntil(() => arena.rankGrid.transform.childCount == 10);
        EngineHost.Run(1.5f);
        Console.WriteLine("ranking:");
        // Passing true includes inactive rows, which is why a row can be printed with the [hidden]
        // mark.
        foreach (JingjiItemCtrl row in arena.rankGrid.GetComponentsInChildren<JingjiItemCtrl>(true))
            Console.WriteLine("  " + row.rankLabel.text + ". " + row.nameLabel.text + " " + row.lvLabel.text + (row.myMark.activeSelf ? " (you)" : "")
                + (row.gameObject.activeSelf ? "" : " [hidden]") + (row.cardsAnchorTrans.childCount > 0 ? " with lineup" : ""));
        JingjiSceneUIView view = arena.GetComponent<JingjiSceneUIView>();
        ShowUnder("labels:", view.rank_LeftCount.transform.parent.gameObject);
        Console.WriteLine("scrolled to y " + arena.dragCtrl.transform.localPosition.y.ToString("0"));
        // The same BtnTab object is clicked three times, and each click moves to the next view:
        // exchange, then guard, then back to the ranking.
        GameObject tab = arena.transform.Find("BtnTab").gameObject;
        EngineHost.Click(tab);
        EngineHost.Frames(2);
        Console.WriteLine("exchange tab: prestige " + arena.exchangeParent.GetComponentInChildren<DuiHuanCtrl>().shengwangLabel.text + ", ranking rows " + arena.rankGrid.transform.childCount);
        EngineHost.Click(tab);
        EngineHost.Frames(2);
        Console.WriteLine("guard tab: guard lineup shown " + (arena.GuardCard.GetComponentInChildren<GuardCardCtrl>() != null));
        // The own player's jingji_count is set before the ranking reloads, so the challenge label
        // and the buy button are built from this value.
        RoleData.Own().jingji_count = 6;
        EngineHost.Click(tab);
        EngineHost.RunUntil(() => arena.rankGrid.transform.childCount == 10);
        Console.WriteLine("ranking again, challenges: " + view.rank_LeftCount.text + ", buy button " + arena.btnAddChallegeCount.activeSelf);
        // Buying goes through an AlertBox confirmation. The wait ends only when the count label
        // ends in "5/5".
        EngineHost.Click(arena.btnAddChallegeCount);
        EngineHost.Click(AlertBox.GetInstance().BtnOk);
        EngineHost.RunUntil(() => view.rank_LeftCount.text.EndsWith("5/5"));
        Console.WriteLine("after buying: " + view.rank_LeftCount.text + ", gold " + RoleData.Own().YuanBao);
    }

    static void VipScreen()
    {
        using GameServer server = SampleServer();
        GameObject panel = CardInfoSetup(server);
        Prefabs.Vip();
        var dialog = Prefabs.Open<VipDialogCtrl>("ScenePrefabs/Vip/VipDialog", panel);
        EngineHost.Frames(3);
        var view = dialog.GetComponent<VipDialogView>();
        Console.WriteLine("levels: " + dialog.vipBtnGrid.childCount + ", gift red points on "
            + string.Join(", ", Array.ConvertAll(dialog.vipBtnGrid.GetComponentsInChildren<VipBtnCtroller>(), b => b.rp != null ? b.lvLabel.text : null)).Replace(", ,", ",").Trim(',', ' '));
        Console.WriteLine("VIP " + RoleData.Own().vip + ", still to recharge " + view.yuanbao_cost.text + ", progress " + view.slidebar.sliderValue.ToString("0.00"));
        foreach (int level in new[] { 5, 3 })
        {
            // Level buttons are found by the level padded to four digits, so 5 looks up "0005".
            EngineHost.Click(dialog.vipBtnGrid.Find(level.ToString("0000")).gameObject);
            // The wait is on the model's VipLv, so the price and pack labels are read only after
            // the selection has been applied.
            EngineHost.RunUntil(() => dialog.GetComponent<VipDialogModel>().VipLv == level);
            Console.WriteLine("level " + level + ": price " + view.OldPrice.GetComponent<UILabel>().text + " -> " + view.NewPrice.GetComponent<UILabel>().text + ", pack: "
                + string.Join(", ", Array.ConvertAll(view.awardAnchor.GetComponentsInChildren<AwardItemUICtrl>(), a => a.labelName.text + " " + a.labelNum.text)));
            Console.Write(view.p_content.GetComponent<UILabel>().text);
            EngineHost.Click(dialog.transform.Find("BtnBuy").gameObject);
            // The wait ends either when a "5/591" message has been sent or when the mini alert
            // shows. This way a purchase answered only with a message still ends the wait.
            EngineHost.RunUntil(() => server.Sent("5/591").Count > 0 || AlertBoxMini.GetInstanceInactive().gameObject.activeSelf);
            EngineHost.Frames(2);
            Console.WriteLine("buy: " + AlertBoxMini.GetInstanceInactive().labelContent.text + " (gold " + RoleData.Own().YuanBao + ", button " + view.btnBuy.text + ")");
            // The alert is hidden so that on the next level the wait is not ended at once by this
            // one still being active.
            AlertBoxMini.GetInstanceInactive().gameObject.SetActive(false);
        }
        EngineHost.Click(dialog.transform.Find("BtnRecharge").gameObject);
        Console.WriteLine("recharge: scene " + SceneManager.GetInstance().CurSceneCmd);
    }
}
