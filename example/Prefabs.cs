// The host's prefabs: what the engine would deserialize from the project's prefab files, registered under
// the paths the code loads. Tests register the same ones.
using UnityEngine;

public static class Prefabs
{
    /// <summary>The base objects the code looks up: the UI root "Panel" under a camera.</summary>
    public static GameObject Scene()
    {
        var root = new GameObject("UI Root");
        root.AddComponent<Camera>().tag = "MainCamera";
        var panel = new GameObject("Panel");
        panel.transform.parent = root.transform;
        return panel;
    }

    static void Under(Component child, Component parent) { child.transform.parent = parent.transform; }
    static void Under(GameObject child, GameObject parent) { child.transform.parent = parent.transform; }

    public static void Dialogs()
    {
        EngineHost.Prefab<AlertBox>("ScenePrefabs/Common/AlertBox", 1, box =>
        {
            Under(box.BtnOk, box.btnType1Go);
            Under(box.BtnCancel, box.btnType1Go);
            Under(box.btnType2Certain, box.btnType2Go);
            Under(box.btnType2Cancel, box.btnType2Go);
            Under(box.btnType2CertainLabel.gameObject, box.btnType2Certain);
            Under(box.btnType2CancelLabel.gameObject, box.btnType2Cancel);
            Under(box.labelBtn.gameObject, box.TopBarBg);
        });
        EngineHost.Prefab<AlertBoxMini>("ScenePrefabs/Common/AlertBoxMini");
        EngineHost.Prefab<AlertLoadingBox>("ScenePrefabs/Common/AlertLoadingBox");
        EngineHost.Prefab<CommonDialogFrameCtrl>("ScenePrefabs/Common/CommonDialogFrame");
        EngineHost.Prefab<activeAlert>("ScenePrefabs/Common/activateAlert");
        EngineHost.Prefab<AlertDownload>("ScenePrefabs/Common/AlertDownload");
    }

    /// <summary>Drops a child the generic helper made for a field that the code fills itself.</summary>
    public static T None<T>(T field) where T : Component
    {
        Object.DestroyImmediate(field.gameObject);
        return null;
    }

    /// <summary>A child button that sends functionName to the target when clicked.</summary>
    public static GameObject Button(GameObject target, string name, string functionName)
    {
        var button = new GameObject(name);
        button.transform.parent = target.transform;
        UIButtonMessage message = button.AddComponent<UIButtonMessage>();
        message.target = target;
        message.functionName = functionName;
        return button;
    }

    /// <summary>A click on the object sends functionName to it.</summary>
    public static void Clicks(GameObject go, string functionName)
    {
        UIButtonMessage message = go.AddComponent<UIButtonMessage>();
        message.target = go;
        message.functionName = functionName;
    }

    public static void Server()
    {
        EngineHost.Prefab<AnnouncementCtrl>("ScenePrefabs/Common/Announcement", 1, c =>
        {
            c.frameCtrl = None(c.frameCtrl);
            Under(c.btnlabel.gameObject, Button(c.gameObject, "BtnConfirm", "OnClickConfirm"));
        });
        EngineHost.Prefab<AnnouncementNewCtrl>("ScenePrefabs/Common/AnnouncementNew", 1, c =>
        {
            c.frameCtrl = None(c.frameCtrl);
            Button(c.gameObject, "BtnClose", "OnClickClose");
        });
        EngineHost.Prefab<AnnounceTitleItemCtrl>("ScenePrefabs/Common/AnnounceTitleItem", 1, c =>
        {
            UICheckbox check = c.gameObject.AddComponent<UICheckbox>();
            check.eventReceiver = c.gameObject;
            check.functionName = "OnClickItem";
        });
    }

    public static void Textures()
    {
        EngineHost.Prefab<TextureLoader>("ScenePrefabs/Common/纹理加载器");
        EngineHost.Prefab<EndLessRankDialogView>("ScenePrefabs/Dialogs/EndLessRankDialog");
        EngineHost.Prefab<ExploreLevelDialogView>("ScenePrefabs/Dialogs/ExploreLevelDialog");
        EngineHost.Prefab<MoraleBonusDialogView>("ScenePrefabs/Dialogs/MoraleBonusDialog");
        EngineHost.Prefab<ThreeStarDialogView>("ScenePrefabs/Dialogs/ThreeStarDialog", 1, v => v.titleTexGo.AddComponent<UITexture>());
    }

    /// <summary>Creates a copy of the prefab at the path, as a scene that holds it would.</summary>
    public static T Open<T>(string path) where T : Component
    {
        return ((GameObject)Object.Instantiate(Resources.Load(path))).GetComponent<T>();
    }

    public static void Awards()
    {
        foreach (string path in new[] { "AwardDialogPreview", "AwardDialog", "AwardDialogPreviewDrag" })
            EngineHost.Prefab<AwardDialogCtrl>("ScenePrefabs/LoginAward/" + path, 1, c =>
            {
                c.title.AddComponent<UILabel>();
                c.awardEffect.AddComponent<EffectController>();
            });
        EngineHost.Prefab<AwardElseDialogCtrl>("ScenePrefabs/LoginAward/AwardDialogElse", 1, c => c.title.AddComponent<UILabel>());
        EngineHost.Prefab<AwardItemUICtrl>("ScenePrefabs/LoginAward/AwardItem", 1, c => c.gameObject.AddComponent<BoxCollider>());
        EngineHost.Prefab<LoadCard>("ScenePrefabs/Card/Card", 1, c => c.gameObject.AddComponent<BoxCollider>());
        EngineHost.Prefab<DebrisShopBgCtrl>("ScenePrefabs/Shop/DebrisShopBg");
        EngineHost.Prefab<FinallyBoxAwardCtrl>("ScenePrefabs/LoginAward/FinallyBoxAward");
        EngineHost.Prefab<ArenaAwardPreviewItemCtrl>("ScenePrefabs/Arena/ArenaAwardPreviewItem");
        EngineHost.Prefab<ArenaAwardPreviewCtrl>("ScenePrefabs/Arena/ArenaAwardPreview", 1, c =>
        {
            UIGrid grid = c.anchor.AddComponent<UIGrid>();
            grid.arrangement = UIGrid.Arrangement.Vertical;
            grid.cellHeight = 120;
        });
    }

    public static void Lineups()
    {
        EngineHost.Prefab<HelpCtrl>("ScenePrefabs/Common/Help");
        EngineHost.Prefab<TipBagCtrl>("ScenePrefabs/TipsBag/TipBag", 1, c => Clicks(c.gameObject, "OnClickTipBag"));
        EngineHost.Prefab<TipsBagFrameCtrl>("ScenePrefabs/TipsBag/TipBagFrame", 1, c =>
        {
            c.itemAnchor.AddComponent<UIGrid>();
            Button(c.gameObject, "BtnHelp", "OnClickHelp");
        });
        EngineHost.Prefab<TipBagItemCtrl>("ScenePrefabs/TipsBag/TipBagItem", 1, c =>
        {
            Clicks(c.gameObject, "OnClickTipBag");
            Under(c.numLabel.gameObject, c.num);
            Under(c.numBg.gameObject, c.num);
        });
    }
}
