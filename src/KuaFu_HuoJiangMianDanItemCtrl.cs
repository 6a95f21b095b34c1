/*
 * One winner row. show instantiates it under the anchor at local position Vector3.one and calls
 * init. init fills three anchors: a player face card, the award shown as a cost, and the
 * luck-number items, each raised 150 depth steps.
 */
using UnityEngine;

public class KuaFu_HuoJiangMianDanItemCtrl : MonoBehaviour
{
    public GameObject faceAnchor;
    //有人数的菜花
    public UIGrid luckNumAnchor;
    public  GameObject awardAnchor;
    void Start()
    {
    }
    
    void Update()
    {

    }
    public static void show(Transform anchor, KuaFu_HJMDItemData data)
    {
        GameObject go = Instantiate(Resources.Load("ScenePrefabs/KuaFu/KuaFu_HuoJiangMingDanItem")) as GameObject;
        Transform goTrasform = go.transform;
        goTrasform.parent = anchor;
        goTrasform.localPosition = Vector3.one;
        goTrasform.localScale = Vector3.one;
        KuaFu_HuoJiangMianDanItemCtrl ctrl = go.GetComponent<KuaFu_HuoJiangMianDanItemCtrl>();
        ctrl.init(data);
    }
    private void init(KuaFu_HJMDItemData data)
    {
        // The face uses the default layer and stays clickable, so clicking it opens that player's
        // card preview.
        KuaFuFaceCtrl.Show(faceAnchor, 1f, 150, data.faceData);
        //奖金
        AwardItemUICtrl.ShowCost(data.award, awardAnchor, Vector3.zero, 150, 1f, true);
        //幸运号
        KuaFu_CaiQuanCtrl.showCaiQuan(luckNumAnchor, data.luckNum, 150);
    }
}
