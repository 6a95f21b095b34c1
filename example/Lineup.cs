using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Program
{
    /// <summary>Loads the sample player and, from the stand-in server, its cards and lineup.</summary>
    public static void LoadSamplePlayer()
    {
        RoleData.Own().LoadPlayInfo(SamplePlayer());
        bool loaded = false;
        CardSystem.GetInstance().UpdateCardSystem(() => loaded = true);
        EngineHost.RunUntil(() => loaded);
    }

    static void LineupScreen()
    {
        using GameServer server = SampleServer();
        GameObject panel = Prefabs.Scene();
        Prefabs.Dialogs();
        Prefabs.Lineups();
        LoadSamplePlayer();
        CardGroupModel group = CardSystem.GetInstance().CurrentCardList;
        Console.WriteLine("lineup \"" + group.name + "\":");
        foreach (CardModel cm in group.cm)
        {
            CardModel[] deputies = group.GetFujiangs(cm.pcId);
            string names = deputies == null ? "" : string.Join(", ", Array.ConvertAll(deputies, d => d == null ? "-" : d.name + " #" + d.pcId));
            Console.WriteLine("  " + cm.name + " #" + cm.pcId + " fight " + cm.CalculateFightWithGroup(group) + (names.Length > 0 ? ", deputies: " + names : ""));
        }
        Console.WriteLine("fight: " + group.CalculateSumFight());
        foreach (TeamBonusItemData bonus in group.GetTeamAdditions(true)) Console.WriteLine("team bonus: " + bonus.teamName + " +" + bonus.power);
        Console.WriteLine("kits: " + string.Join(",", group.jinnangs));

        TipBagCtrl slot = TipBagCtrl.ShowTipBag(GroupModelType.Nomal, group, GroupCardEnum.Card2, panel.transform, 0, "Default");
        TipBagCtrl.AIChanged += (pcId, ai) => Console.WriteLine("AI changed: card #" + pcId + " to " + (int)ai);
        Console.WriteLine("slot 2 shows " + slot.tipSymbol.spriteName);
        EngineHost.Click(slot.gameObject);
        EngineHost.Frame();
        Show("kit picker:");
        EngineHost.Click(GameObject.Find("0003"));
        EngineHost.Frame();
        Console.WriteLine("picker open: " + (GameObject.Find("TipBagFrame(Clone)") != null));
        Console.WriteLine("slot 2 shows " + slot.tipSymbol.spriteName + ", kits: " + string.Join(",", group.jinnangs));
    }
}
