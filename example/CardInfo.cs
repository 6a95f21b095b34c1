/*
 * CardInfoSetup is the common start for most screens. It loads the scene, dialogs, awards,
 * lineups, card-info and texture prefab sets, then the sample player, and returns the panel that
 * screens open under. CardInfoScreen shows the current lineup's cards, opens the info dialog for
 * the first card, visits every tab and raises its skill once. It then moves to the next card and
 * closes the dialog. KuaFuGroupScreen loads the cross-server cards before opening their lineup
 * editor. AwardDescScreen opens a fragment's detail and follows it to card info.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Program
{
    static GameObject CardInfoSetup(GameServer server)
    {
        GameObject panel = Prefabs.Scene();
        Prefabs.Dialogs();
        Prefabs.Awards();
        Prefabs.Lineups();
        Prefabs.CardInfo();
        Prefabs.Textures();
        // The player is loaded after every prefab set is registered.
        LoadSamplePlayer();
        return panel;
    }

    static void CardInfoScreen()
    {
        using GameServer server = SampleServer();
        GameObject panel = CardInfoSetup(server);
        App.Forward(Scenes.CardGroupEdit);
        CardGroupModel group = CardSystem.GetInstance().CurrentCardList;
        var bar = new GameObject("bar");
        bar.transform.parent = panel.transform;
        var cards = new List<LoadCardBase>();
        foreach (CardModel cm in group.cm) cards.Add(LoadCard.ShowCard(group, cm, bar, Vector3.zero, 1f, 0).GetComponent<LoadCardBase>());
        // Every card receives the whole list, and the info dialog's next button later steps
        // through that list.
        foreach (LoadCardBase card in cards) card.GetComponent<ClickCardBehaviour>().willShowInfoWithScripts(cards);
        EngineHost.Click(cards[0].gameObject);
        EngineHost.Frames(2);
        var info = GameObject.Find("CardInfoNew(Clone)").GetComponent<CardInfoBehaviour>();
        Show("card info of " + group.cm[0].name + ":");
        // The loop starts at 1 because the first tab is the one already open after the click. The
        // last child of dynamicGo is printed as the panel that tab added.
        for (int tab = 1; tab < info.cardInfoBtns.Length; tab++)
        {
            EngineHost.Click(info.cardInfoBtns[tab].gameObject);
            EngineHost.Frames(2);
            Console.WriteLine("tab " + tab + " shows " + info.dynamicGo.transform.GetChild(info.dynamicGo.transform.childCount - 1).name);
        }
        EngineHost.Click(info.cardInfoBtns[3].gameObject);
        EngineHost.Frames(2);
        UpAtiveCardCtrl up = info.dynamicGo.GetComponentInChildren<UpAtiveCardCtrl>();
        Show("skill tab:");
        EngineHost.Click(up.btnUpOnce);
        // The wait is on the card model itself and ends once active_skill_lv reaches 3.
        EngineHost.RunUntil(() => group.cm[0].active_skill_lv == 3);
        EngineHost.Frames(2);
        Show("after raising the skill:");
        EngineHost.Click(info.nextBtn);
        EngineHost.Frames(2);
        // The dialog is found by name again after next, so the read uses whichever dialog is live
        // now.
        info = GameObject.Find("CardInfoNew(Clone)").GetComponent<CardInfoBehaviour>();
        Console.WriteLine("next card: " + info.cardAnchor.GetComponentInChildren<LoadCard>().labelName.text);
        EngineHost.Click(info.btnReturn);
        EngineHost.Frame();
        Console.WriteLine("dialog open: " + (GameObject.Find("CardInfoNew(Clone)") != null));
    }

    static void KuaFuGroupScreen()
    {
        using GameServer server = SampleServer();
        GameObject panel = CardInfoSetup(server);
        bool loaded = false;
        KuaFuCardSystem.inst.RequestKuaFuCards(rst => loaded = true);
        // The callback sets loaded, and the editor is opened only after that has happened.
        EngineHost.RunUntil(() => loaded);
        App.Forward(Scenes.KuaFuCardGroupEdit);
        KuaFucardGroupEditCtrl editor = Prefabs.KuaFuEditScene(panel);
        EngineHost.Frames(3);
        Show("cross-server lineup editor, left army:");
        foreach (LoadCard card in editor.loadCardGroupCtrl.GetComponentsInChildren<LoadCard>()) Console.WriteLine("  slot card: " + card.labelName.text);
        // This button switches the slot view from the left army to the centre army, which the
        // second listing prints.
        EngineHost.Click(editor.btnCheckZhongJun.gameObject);
        EngineHost.Frames(3);
        Console.WriteLine("centre army:");
        foreach (LoadCard card in editor.loadCardGroupCtrl.GetComponentsInChildren<LoadCard>()) Console.WriteLine("  slot card: " + card.labelName.text);
        Console.WriteLine("power: " + GameObject.Find("CostCur").GetComponent<UILabel>().text);
        Console.WriteLine("groups with red points: " + KuaFucardGroupEditCtrl.KuaFuGroupHasRedPoint());
    }

    static void AwardDescScreen()
    {
        using GameServer server = SampleServer();
        CardInfoSetup(server);
        AwardDescCtrl desc = AwardDescCtrl.ShowAwardDesc(new AwardData(AwardType.Debris, 4, 101), 200);
        // The progress label is filled later, so the wait lasts until it has text.
        EngineHost.RunUntil(() => desc.progress.text.Length > 0);
        EngineHost.Frame();
        Show("fragment detail:");
        EngineHost.Click(desc.btnViewDesc);
        EngineHost.Frames(2);
        Console.WriteLine("card info opened for: " + GameObject.Find("CardInfoNew(Clone)").GetComponentInChildren<LoadCard>().labelName.text);
    }
}
