/*
 * Builds one row from a prefab. show instantiates it under the given anchor and then calls init,
 * which draws the data's two players as faces in the two face anchors and draws the cost item in
 * the return anchor. Both are drawn at a fixed size of 1 and depth 50.
 */
using UnityEngine;

public class KuaFu_JingCaiShouYiItemCtrl : MonoBehaviour {
	public UILabel fenzhuLabel;
	public GameObject faceAnchor1;
	public GameObject faceAnchor2;
	public GameObject FanHuanAnchor;
	void Start () {
	
	}
	
	void Update () {
	
	}


	public static void show(Transform anchor,KF_JingCaiShouYiItemData data){
		GameObject ctrlObj =  Instantiate (Resources.Load ("ScenePrefabs/KuaFu/KuaFu_JingCaiShouYiItem"))as GameObject;
		Transform tran = ctrlObj.transform;
		tran.parent = anchor;
		// Local position is Vector3.one, so the row sits one unit off the anchor on each axis.
		tran.localPosition = Vector3.one;
		tran.localScale = Vector3.one;

		KuaFu_JingCaiShouYiItemCtrl ctrl = ctrlObj.GetComponent<KuaFu_JingCaiShouYiItemCtrl> ();
		ctrl.init (data);
	}

	void init(KF_JingCaiShouYiItemData data){
		KuaFuFaceCtrl.Show (faceAnchor1, 1f, 50, data.player1);
		KuaFuFaceCtrl.Show (faceAnchor2, 1f, 50, data.player2);
		AwardItemUICtrl.ShowCost (data.cost, FanHuanAnchor, Vector3.zero, 50, 1f);
	}





}
