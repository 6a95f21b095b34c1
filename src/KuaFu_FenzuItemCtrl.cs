/*
 * One group row. Show instantiates it under the anchor and calls init. init sets the title and
 * button text, and adds one face card per player under faceAnchor on the "3DUI" layer with an
 * unchecked checkbox. It then picks between the button and a tip depending on whether the row id
 * equals selfId, and finally shows the cost.
 */
using UnityEngine;
using System.Collections.Generic;
public class KuaFuFenZuItemData
{
   public  string name;
   public int id;
   public List<KuaFuFaceData> players;
   public AwardData cost;
   public int selfId;
}

public class KuaFu_FenzuItemCtrl : MonoBehaviour
{
    public UILabel title;
    public GameObject costAnchor;
    public UIGrid faceAnchor;
    public UILabel btnLabel;
    public GameObject btnGo;
    public GameObject cantJingCaiTipGo;
    private KuaFuFenZuItemData _currData;
    void Start()
    {

    }

    void Update()
    {

    }
    public static void Show(Transform anchor, KuaFuFenZuItemData data)
    {
	GameObject go = Instantiate(Resources.Load("ScenePrefabs/KuaFu/KuaFu_FenzuItem")) as GameObject;
	Transform goTrans = go.transform;
    goTrans.parent = anchor;
	goTrans.localPosition = Vector3.zero;
	goTrans.localScale = Vector3.one;
    go.name =  "item" + data.id.ToString("#0000");
    KuaFu_FenzuItemCtrl ctrl = go.GetComponent<KuaFu_FenzuItemCtrl>();
    ctrl.init(data);
    }
    private void init(KuaFuFenZuItemData data)
    {
        _currData = data;
        this.title.text = _currData.name;
        this.btnLabel.text = Strings.JingCai._();
        // With a null player list no faces are added, but the button and cost are still set up.
        if (_currData.players != null)
        {
            GameObject parent = faceAnchor.gameObject; 
            List<KuaFuFaceData> datatemp = _currData.players;
            for (int i = 0; i < datatemp.Count; i++)
            {
                // Each face is raised 10 depth steps and uses the "3DUI" layer, with clicks left
                // enabled.
                GameObject play = KuaFuFaceCtrl.Show(parent, 1f, 10, datatemp[i], "3DUI");

                (play.GetComponent<KuaFuFaceCtrl>()).SetCheckBoxInfo(true, false, Strings.KuaFuJingCaitip._());
                faceAnchor.repositionNow = true;
            }
        }
      

        // When the row's id equals selfId the button is hidden and cantJingCaiTipGo is shown; both
        // objects are set in each branch, so the prefab's defaults never decide.
        if (_currData.id == _currData.selfId)
        {
            btnGo.SetActive(false);
            cantJingCaiTipGo.SetActive(true);
        }
        else
        {
            cantJingCaiTipGo.SetActive(false );
            btnGo.SetActive(true);
        }

        // The cost is shown on the "3DUI" layer as a cost-type award item, 10 depth steps up.
        AwardItemUICtrl.Show(_currData.cost, costAnchor, Vector3.zero, 10, 1f, true, "3DUI", AwardItemType.TypeCost, false);
    }

    #region click event

    private void OnClickJingCai()
    {
    }

    #endregion 
}
