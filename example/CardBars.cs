/*
 * Runs the melt screen and the cross-server card-choice screen. For melt, it waits for the card
 * bar to load, drops two cards into the melt bar by sending OnDrop, and reads the soul and copper
 * yields. It then filters by rarity, selects all, confirms, waits for two "3/301" messages and
 * prints the "3/314" payload. For card choice, the server's get_cards reply is replaced before
 * setup, so the screen starts from cards 1 and 2 with a maximum of 6. It then does a quick pick,
 * opens the preview and creates the lineup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Program
{
    /// <summary>
    /// Each card becomes name, " #" and pcId, so a card A with pcId 7 gives "A #7". An empty
    /// sequence gives an empty string.
    /// </summary>
    static string Names(IEnumerable<CardModel> cards)
    {
        var names = new List<string>();
        foreach (CardModel cm in cards) names.Add(cm.name + " #" + cm.pcId);
        return string.Join(", ", names);
    }

    static void MeltScreen()
    {
        using GameServer server = SampleServer();
        GameObject panel = CardInfoSetup(server);
        Prefabs.CardBars();
        // The app is forwarded to CardEnhanced before the bars are created, so they are built
        // while that scene is current.
        App.Forward(Scenes.CardEnhanced);
        CardsSlideBarRefresh bar = Prefabs.CardBar(panel);
        var melt = Prefabs.Open<MeltSlideBarRefresh>("ScenePrefabs/CardEnhance/MeltSlideContaner", panel);
        // The name drops the "(Clone)" suffix that Unity gives instantiated objects.
        melt.name = "MeltSlideContaner";
        EngineHost.RunUntil(() => bar.CardsSlideBar.allCards.Count > 0);
        Console.WriteLine("cards that can melt: " + Names(bar.CardsSlideBar.allCards));
        GameObject meltBar = GameObject.Find("MeltSlideBar");
        // Drag and drop is simulated by sending OnDrop to the melt bar with the first two card
        // objects of the card bar.
        foreach (string card in new[] { "card0000", "card0001" })
            meltBar.SendMessage("OnDrop", bar.CardsSlideBar.transform.Find(card).gameObject);
        Console.WriteLine("in the melt bar: " + Names(meltBar.GetComponent<SlideCards>().allCards));
        Console.WriteLine("soul " + melt.soulAwardAnchor.GetComponentInChildren<AwardItemUICtrl>().labelNum.text
            + ", purple soul " + melt.violeSoueAwardAnchor.GetComponentInChildren<AwardItemUICtrl>().labelNum.text
            + ", copper " + melt.tongQianAwardAnchor.GetComponentInChildren<AwardItemUICtrl>().labelNum.text);
        // The shared filter singleton is set to rarity 1 before select all, so select all works on
        // the filtered cards. It is reset to None at the end so the filter does not carry into
        // later screens.
        MiniBoxCardFilter.GetInstance().nowFilter = MiniBoxCardFilter.NowFilter.Rarity;
        MiniBoxCardFilter.GetInstance().filterValue = 1;
        MiniBoxCardFilter.GetInstance().FilterResult();
        EngineHost.Click(melt.BtnSelectAll.gameObject);
        Console.WriteLine("select all: " + Names(GameObject.Find("MeltSlideBar").GetComponent<SlideCards>().allCards) + " (" + melt.chooseAllbtn.text + ")");
        EngineHost.Click(melt.transform.Find("BtnMelt").gameObject);
        Show("confirm:");
        EngineHost.Click(AlertBox.GetInstance().BtnOk);
        // The wait requires exactly two "3/301" messages. The three frames after it let the reply
        // be applied before the message and the soul are read.
        EngineHost.RunUntil(() => server.Sent("3/301").Count == 2);
        EngineHost.Frames(3);
        Console.WriteLine("sent: " + server.Sent("3/314")[0]);
        Console.WriteLine("message: " + AlertBoxMini.GetInstanceInactive().labelContent.text);
        Console.WriteLine("player soul now: " + RoleData.Own().Soul);
        MiniBoxCardFilter.GetInstance().nowFilter = MiniBoxCardFilter.NowFilter.None;
    }

    static void ChooseCardsScreen()
    {
        using GameServer server = SampleServer();
        // The reply must be in place before the screen opens, because it is the answer to the
        // screen's get_cards request.
        server.Replies["logic_cross_card.get_cards"] = new Dictionary<string, object> { { "maxCardCount", 6 }, { "cards", new List<object> { 1, 2 } } };
        GameObject panel = CardInfoSetup(server);
        Prefabs.CardBars();
        var select = Prefabs.Open<KuaFu_SelectCardsCtrl>("ScenePrefabs/KuaFu/KuaFu_SelectCards", panel);
        EngineHost.RunUntil(() => GameObject.Find("KfChoosedSlidebar") != null);
        // The bar is looked up on every call, so each read sees the bar that exists at that
        // moment.
        SlideCards chosen() => GameObject.Find("KfChoosedSlidebar").GetComponent<SlideCards>();
        Console.WriteLine(select.titleLabel.text + "; chosen: " + Names(chosen().allCards));
        EngineHost.Click(select.transform.Find("BtnShortCut").gameObject);
        Console.WriteLine("quick pick: " + Names(chosen().allCards) + " (" + select.seclecCardCount.text + ")");
        EngineHost.Click(select.transform.Find("BtnPreview").gameObject);
        EngineHost.Frames(2);
        Console.WriteLine("preview:");
        foreach (LoadSimpleCard card in GameObject.Find("KF_choosedCardsPreview(Clone)").GetComponentsInChildren<LoadSimpleCard>())
            Console.WriteLine("  " + card.name + ": " + card.labelName.text);
        EngineHost.Click(select.transform.Find("BtnCreate").gameObject);
        // The pool values show which cards were kept after create.
        Console.WriteLine("created: scene " + SceneManager.GetInstance().CurSceneCmd + ", pool " + Names(KuaFuCardSystem.inst.dicChoosedCardsPool.Values));
    }
}
