// The start: does the engine's part (frames, prefabs, clicks) and opens a screen through its real entry
// point, printing what it shows.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Program
{
    static readonly Dictionary<string, Action> screens = new Dictionary<string, Action>();

    public static int Main(string[] args)
    {
        screens["fade"] = Fade;
        screens["notices"] = Notices;
        screens["alerts"] = Alerts;
        screens["server"] = ServerScreen;
        screens["textures"] = TexturesScreen;
        screens["awards"] = AwardsScreen;
        screens["lineup"] = LineupScreen;
        screens["cardinfo"] = CardInfoScreen;
        screens["kuafugroup"] = KuaFuGroupScreen;
        screens["awarddesc"] = AwardDescScreen;
        screens["bag"] = BagScreen;
        screens["melt"] = MeltScreen;
        screens["choosecards"] = ChooseCardsScreen;
        screens["battle"] = BattleScreen;
        screens["kuafu"] = KuaFuScreen;
        screens["kuafu2"] = KuaFu2Screen;
        screens["arena"] = ArenaScreen;
        screens["vip"] = VipScreen;
        if (args.Length == 0 || !screens.ContainsKey(args[0]))
        {
            Console.WriteLine("usage: dotnet run --project example -- <screen>");
            Console.WriteLine("screens: " + string.Join(", ", screens.Keys));
            return args.Length == 0 ? 0 : 1;
        }
        EngineHost.Reset();
        screens[args[0]]();
        return 0;
    }

    /// <summary>Prints the text of every active label on the screen, under a heading.</summary>
    public static void Show(string heading)
    {
        Console.WriteLine(heading);
        foreach (GameObject root in EngineHost.Roots())
            foreach (UILabel label in root.GetComponentsInChildren<UILabel>())
                if (!string.IsNullOrEmpty(label.text)) Console.WriteLine("  " + label.name + ": " + label.text);
    }

    static void Fade()
    {
        var go = new GameObject("glow");
        UISprite sprite = go.AddComponent<UISprite>();
        go.AddComponent<AlphAnimCtrl>();
        for (int second = 1; second <= 5; second++)
        {
            EngineHost.Run(1f);
            Console.WriteLine("second " + second + ": alpha " + sprite.alpha.ToString("0.00"));
        }
    }

    static void Notices()
    {
        AnnounceSystem notices = AnnounceSystem.GetInstance();
        notices.RefreshCircleMsgs("[\"Server maintenance at 02:00\",\"Double rewards this weekend\"]");
        notices.AddMsgToShowOneTime("Welcome back, general!");
        for (int frame = 1; frame <= 3; frame++)
        {
            EngineHost.Frame();
            Console.WriteLine("frame " + frame + ": " + notices.GetNextMsg());
        }
    }
}
