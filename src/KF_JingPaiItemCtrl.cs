/*
 * One bid-rank row. Show instantiates the row prefab under the anchor, names it by rank, shifts
 * the depth of its widgets by addDepth and then calls init. init writes the rank number and places
 * a face and a cost item under their anchors.
 */
using UnityEngine;

public class KF_JingPaiItemCtrl : MonoBehaviour
{
    public UILabel rankLabel;
    public GameObject faceAnchor;
    public GameObject hasCostAnchor;

# region
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    //点击函数
    public static void Show(Transform anchor, KFJPaiRankItemData data, int addDepth)
    {
        GameObject KFXJPaiRankItemCtrl = Instantiate(Resources.Load("ScenePrefabs/KuaFu/KF_JingPaiItem")) as GameObject;
        Transform KFXJPaiRankItemTrans = KFXJPaiRankItemCtrl.transform;
        KFXJPaiRankItemTrans.parent = anchor.transform;
        KFXJPaiRankItemTrans.localPosition = Vector3.zero;
        KFXJPaiRankItemTrans.localScale = Vector3.one;

        // The zero-padded name makes alphabetical order match rank order up to 9999; for example,
        // rank 7 becomes item0007.
        KFXJPaiRankItemCtrl.name = "item" + data.currRank.ToString("#0000");

        // Only widgets already in the prefab are shifted. The face and cost added later by init
        // are not included and get their own depth arguments.
        Common.AddDepthOfChilds(KFXJPaiRankItemCtrl, addDepth);

        KF_JingPaiItemCtrl KF_JingPaiRankItemCtrl = KFXJPaiRankItemCtrl.GetComponent<KF_JingPaiItemCtrl>();
        KF_JingPaiRankItemCtrl.init(data);
    }

    void init( KFJPaiRankItemData data )
    { 
        this.rankLabel.text = data.currRank.ToString();

        KuaFuFaceCtrl.Show(faceAnchor, 1f, 210, data.faceData);
        AwardItemUICtrl.Show(data.hasCost, hasCostAnchor, Vector3.zero, 200, 1f, true, "Default", AwardItemType.TypeCost, false);
    }
#endregion
}
