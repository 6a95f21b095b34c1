/*
 * Builds the scene, dialog and texture prefabs and opens four dialogs. It then shows each dialog
 * and prints its parent, depth and visibility. Next it steps frames and time to print the explore
 * dialog's person picture state and alpha. Finally it starts a preload and a load of one
 * background path and prints the loader's state.
 */
using System;
using UnityEngine;

public static partial class Program
{
    static void TexturesScreen()
    {
        Prefabs.Scene();
        Prefabs.Dialogs();
        Prefabs.Textures();
        var endless = Prefabs.Open<EndLessRankDialogView>("ScenePrefabs/Dialogs/EndLessRankDialog");
        var explore = Prefabs.Open<ExploreLevelDialogView>("ScenePrefabs/Dialogs/ExploreLevelDialog");
        var morale = Prefabs.Open<MoraleBonusDialogView>("ScenePrefabs/Dialogs/MoraleBonusDialog");
        var threeStar = Prefabs.Open<ThreeStarDialogView>("ScenePrefabs/Dialogs/ThreeStarDialog");
        threeStar.SetTitle("title_three_star.png");
        foreach (BaseUIView view in new BaseUIView[] { endless, explore, morale, threeStar })
        {
            // Each view is deactivated first, so the printed activeInHierarchy reflects what its
            // Show did. Show is called through dynamic, so it binds at run time to each view's own
            // Show.
            view.gameObject.SetActive(false);
            ((dynamic)view).Show();
            Console.WriteLine(view.name + " under " + view.transform.parent.name + " at z " + view.transform.localPosition.z + ", shown: " + view.gameObject.activeInHierarchy);
        }
        Console.WriteLine("awards dialog wanted after loading: " + NetLoading.needShowAwardsDialog);
        Console.WriteLine("person picture shown before loading: " + explore.people.gameObject.activeSelf);
        EngineHost.Frames(3);
        Console.WriteLine("person picture shown: " + explore.people.gameObject.activeSelf + ", alpha " + explore.people.alpha.ToString("0.00"));
        EngineHost.Run(0.5f);
        Console.WriteLine("person picture alpha after 0.5 s: " + explore.people.alpha.ToString("0.00"));
        foreach (UITexture t in new[] { explore.people, threeStar.titleTexGo.GetComponent<UITexture>() })
            Console.WriteLine(t.name + " holds " + t.mainTexture.name + " " + t.mainTexture.width + "x" + t.mainTexture.height);
        // The same path is preloaded and then loaded. Three frames later the run prints whether
        // the loader holds it.
        TextureLoader.BeginPreloadToCache("Backgrounds/bg.png", false, null);
        TextureLoader.BeginLoad(null, "Backgrounds/bg.png", rst => Console.WriteLine("big variant loaded: " + rst.data.path), false, true);
        EngineHost.Frames(3);
        Console.WriteLine("missing file cached: " + TextureLoader.getInstance().isExisted("Backgrounds/bg.png"));
        Console.WriteLine("buffer size: " + TextureLoader.getInstance().CurBufferSize + " MB");
    }
}
