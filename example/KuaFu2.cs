/*
 * Walks several cross-server screens in turn. First come the group list with its faces and bet
 * buttons, then bet earnings with the winning tickets and the winners list. After those it shows
 * the ticket dialog for two tickets, then the battle-start screen with its change, rule and return
 * buttons. It finishes by renaming the current lineup twice. Each screen is closed, destroyed or
 * replaced before the next one is found by its clone name. The rename part builds a
 * CardGroupEditBehaviour with Fill, so the dialog has an editor label to update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Program
{
    static void KuaFu2Screen()
    {
        using GameServer server = SampleServer();
        GameObject panel = CardInfoSetup(server);
        Prefabs.CardBars();
        Prefabs.KuaFu();
        Prefabs.KuaFu2();
        var groups = Prefabs.Open<KuaFu_FenzuCtrl>("ScenePrefabs/KuaFu/KuaFu_Fenzu", panel);
        EngineHost.Frames(3);
        KuaFu_FenzuItemCtrl[] items = groups.itemAnchor.GetComponentsInChildren<KuaFu_FenzuItemCtrl>();
        Console.WriteLine("groups: " + items.Length + ", first: " + items[0].title.text + " with faces "
            + string.Join(", ", Array.ConvertAll(items[0].faceAnchor.GetComponentsInChildren<KuaFuFaceCtrl>(), f => f.playerName.text + " (" + f.checkBoxLabel.text + ")")));
        // The fifth group is the own one. The bet button and the tip are printed to show which of
        // the two it displays.
        Console.WriteLine("group 5 (own): bet button shown " + items[4].btnGo.activeSelf + ", tip shown " + items[4].cantJingCaiTipGo.activeSelf);
        // Unity destroys the object at the end of the frame, so the group screen is gone by the
        // time the frames after the next Open have run.
        UnityEngine.Object.Destroy(groups.gameObject);

        var bets = Prefabs.Open<KuaFu_JingCaiShouYi>("ScenePrefabs/KuaFu/KuaFu_JingCaiShouYi", panel);
        EngineHost.Frames(2);
        Console.WriteLine("bets: " + bets.Grid.transform.childCount + " rows, winning tickets "
            + string.Join(", ", Array.ConvertAll(bets.ZhongJiangQuanAnchor.GetComponentsInChildren<KuaFu_CaiQuanCtrl>(), t => t.luckNum.text)));
        EngineHost.Click(bets.transform.Find("BtnHuoJiangMingDan").gameObject);
        var winners = GameObject.Find("KuaFu_HuoJiangMingDan(Clone)").GetComponent<KuaFu_HuoJiangMianDanCtrl>();
        KuaFu_HuoJiangMianDanItemCtrl row = winners.grid.GetComponentInChildren<KuaFu_HuoJiangMianDanItemCtrl>();
        Console.WriteLine("winners: " + winners.grid.transform.childCount + " rows, first " + row.faceAnchor.GetComponentInChildren<KuaFuFaceCtrl>().playerName.text
            + " wins " + row.awardAnchor.GetComponentInChildren<AwardItemUICtrl>().labelNum.text + " " + row.awardAnchor.GetComponentInChildren<AwardItemUICtrl>().labelName.text
            + " with ticket " + row.luckNumAnchor.GetComponentInChildren<KuaFu_CaiQuanCtrl>().luckNum.text);
        EngineHost.Click(winners.transform.Find("BtnClose").gameObject);
        EngineHost.Frame();
        Console.WriteLine("winners closed: " + (GameObject.Find("KuaFu_HuoJiangMingDan(Clone)") == null));

        // The two tickets are built from the numbers 2024 and 77, and the dialog's ticket labels
        // are printed back.
        KuaFu_GetCaiQuanDialogCtrl.show(new List<KF_CaiQuanData> { new KF_CaiQuanData(2024), new KF_CaiQuanData(77) });
        var tickets = GameObject.Find("KuaFu_GetCaiQuanDialog(Clone)").GetComponent<KuaFu_GetCaiQuanDialogCtrl>();
        Console.WriteLine("tickets: " + string.Join(", ", Array.ConvertAll(tickets.grid.GetComponentsInChildren<KuaFu_CaiQuanCtrl>(), t => t.luckNum.text)));

        // The app is forwarded to the battle-start scene before that screen opens.
        App.Forward(Scenes.KuaFuBeginbattle);
        var battle = Prefabs.Open<KuaFu_KaiZhanCtrl>("ScenePrefabs/KuaFu/KuaFu_KaiZhan", panel);
        EngineHost.Frames(3);
        KuaFu_KaiZhanItemCtrl mine = battle.left.GetComponentInChildren<KuaFu_KaiZhanItemCtrl>();
        Console.WriteLine("battle start: " + mine.name.text + " lv " + mine.lv.text + ", " + mine.GroupRank.text + "; rivals "
            + string.Join(", ", Array.ConvertAll(battle.right.GetComponentsInChildren<KuaFu_KaiZhanItemCtrl>(), r => r.nameRight.text + " (" + r.QuLabel.text + ")")));
        EngineHost.Click(mine.transform.Find("BtnChange").gameObject);
        // Running 0.6 s lets the change animate, and each own deck's panel alpha is then printed
        // to two decimals.
        EngineHost.Run(0.6f);
        Console.WriteLine("after change, own decks alpha: " + string.Join(", ", Array.ConvertAll(mine.LeftCardAnchor.GetComponentsInChildren<KuaFu_KaiZhanCardItemCtrl>(), p => p.panel.alpha.ToString("0.00"))));
        EngineHost.Click(battle.transform.Find("BtnRule").gameObject);
        Console.WriteLine("rule button: rules shown " + (GameObject.Find("KuaFu_GuiZe(Clone)") != null));
        EngineHost.Click(battle.transform.Find("BtnReturn").gameObject);
        // CurSceneCmd shows where the return button forwarded to.
        Console.WriteLine("return: scene " + SceneManager.GetInstance().CurSceneCmd);

        var editorGo = new GameObject("CardGroupEdit");
        editorGo.transform.parent = panel.transform;
        // The editor is made by Fill under the panel, and the rename dialog is given it with the
        // lineup.
        var editor = (CardGroupEditBehaviour)EngineHost.Fill(editorGo, typeof(CardGroupEditBehaviour));
        CardGroupModel group = CardSystem.GetInstance().CurrentCardList;
        // One name has leading and trailing spaces and the other is long. For each, the printed
        // line shows the lineup name, the editor label, the mini alert and whether the dialog is
        // still open.
        foreach (string name in new[] { " Tiger Guard ", "The Very Long Name" })
        {
            MoDiFyGroupNameCtrl.Show(group, editor);
            // The dialog is found again on each pass, because Show is called anew for each name.
            var dialog = GameObject.Find("ModiFyGroupName(Clone)").GetComponent<MoDiFyGroupNameCtrl>();
            dialog.nameInput.text = name;
            EngineHost.Click(dialog.transform.Find("BtnCofirm").gameObject);
            EngineHost.Frame();
            Console.WriteLine("rename to \"" + name + "\": lineup \"" + group.name + "\", editor \"" + editor.groupNameLabel.text + "\", mini alert \""
                + AlertBoxMini.GetInstanceInactive().labelContent.text + "\", dialog open " + (GameObject.Find("ModiFyGroupName(Clone)") != null));
        }
        // The wait expects exactly one RenameGroup message across both attempts, and that message
        // is printed.
        EngineHost.RunUntil(() => server.Sent("common/RenameGroup").Count == 1);
        Console.WriteLine("sent: " + server.Sent("common/RenameGroup")[0]);
    }
}
