/*
 * Dialog for luck numbers. show opens the frame from its prefab path, finds this controller among
 * the frame's children and hands the list to KuaFu_CaiQuanCtrl.showCaiQuan, which fills the grid
 * with items raised 150 depth steps.
 */
using UnityEngine;
using System.Collections.Generic;

public class KuaFu_GetCaiQuanDialogCtrl : MonoBehaviour
{
    public UIGrid grid;
    void Start()
    {
	
    }

    void Update()
    {
	
    }
    public static void show(List<KF_CaiQuanData> datas)
    {
        CommonDialogFrameCtrl pComp = CommonDialogFrameCtrl.ShowFrameWithoutCommonBg("ScenePrefabs/KuaFu/KuaFu_GetCaiQuanDialog", 1, 100);
        KuaFu_GetCaiQuanDialogCtrl ctrl = pComp.GetComponentInChildren<KuaFu_GetCaiQuanDialogCtrl>();
        ctrl.init(datas);
    }
    private void init(List<KF_CaiQuanData> datas)
    {
        KuaFu_CaiQuanCtrl.showCaiQuan(grid, datas, 150);
    }
}
