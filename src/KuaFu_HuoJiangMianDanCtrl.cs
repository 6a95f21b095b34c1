/*
 * Winner list dialog. show opens the frame, stores it in _frameCtrl so OnClickClose can destroy
 * it, and then calls init. init builds one sample record: a player with 20 library cards, a 5000
 * Yuanbao award and one luck number. It adds ten rows of that record to the grid and then asks the
 * grid to reposition.
 */
using UnityEngine;
using System.Collections.Generic;

public class KuaFu_HuoJiangMianDanCtrl : MonoBehaviour
{
    public UIGrid grid;
    public UILabel title;
    private CommonDialogFrameCtrl _frameCtrl;
    void Start()
    {
	
    }

    void Update()
    {
	
    }

    public static void show()
    {
        CommonDialogFrameCtrl pComp = CommonDialogFrameCtrl.ShowFrameWithoutCommonBg("ScenePrefabs/KuaFu/KuaFu_HuoJiangMingDan", 1, 100);
        KuaFu_HuoJiangMianDanCtrl ctrl = pComp.GetComponentInChildren<KuaFu_HuoJiangMianDanCtrl>();
        // This has to be set before anything calls OnClickClose, or closing does nothing.
        ctrl._frameCtrl = pComp;
        ctrl.init();
    }

    public void init()
    {
        KuaFu_HJMDItemData testdata = new KuaFu_HJMDItemData();
        List<CardModel> testList = new List<CardModel>();
        for (int j = 0; j < 20; j++)
        {
            testList.Add(new CardModel().InitLibCard(j + 1, 0));
        }
        testdata.faceData = new KuaFuFaceData(1, 1, "TestPlayer", 10, 1, 2, 3, 4, "3区", testList);
        testdata.award = new AwardData(AwardType.Yuanbao, 5000, 0);
        testdata.luckNum = new List<KF_CaiQuanData>();
        testdata.luckNum.Add(new KF_CaiQuanData(1354));


        for (int j = 0; j < 10; j++)
        {
            KuaFu_HuoJiangMianDanItemCtrl.show(grid.transform, testdata);
        }
        grid.repositionNow = true;
    }

    public void OnClickClose()
    {
        // If the component was not opened through show, _frameCtrl is null and the click has no
        // effect.
        if (_frameCtrl)
        {
            _frameCtrl.DestoryDialog();
        }
    }

}

/// <summary>
/// Data for one winner row: the player's face data, their luck numbers and the award.
/// </summary>
public class KuaFu_HJMDItemData
{
    public KuaFuFaceData faceData;
    public List<KF_CaiQuanData> luckNum;
    public AwardData award;
}
