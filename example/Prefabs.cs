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
}
