/*
 * Spawns one grouped row prefab under a given parent and fills its UIGrid with one player item per
 * list entry. The static show loads and attaches the prefab and then calls init on the prefab's
 * own component. init passes each entry, its index and limitCount to kuafu_playerItemCtrl.show and
 * then repositions the grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class CanSaiXiangQingBigItemCtrl : MonoBehaviour {


    public UIGrid Grid;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public static void show(Transform parent, List<KF_PlayerItemData> datas,int limitCount)
    {
        GameObject KFXQItemCtrl = Instantiate(Resources.Load("ScenePrefabs/KuaFu/KuaFu_CanSaiXiangQingItem")) as GameObject;
        Transform KFXQItemTrans = KFXQItemCtrl.transform;
        // The parent is set before local position and scale, so both values are relative to the
        // new parent.
        KFXQItemTrans.parent = parent;
        KFXQItemTrans.localPosition = Vector3.zero;
        KFXQItemTrans.localScale = Vector3.one;

        KFXQItemCtrl.GetComponent<CanSaiXiangQingBigItemCtrl>().init(datas, limitCount);
    }

    void init(List<KF_PlayerItemData> datas, int limitCount)
    {
        Transform parent = Grid.transform;
        
        Debug.LogError("datas = " + datas);
        Debug.LogError("datas.count = " + datas.Count);
        for (int i = 0; i < datas.Count; i++)
        {
            // Null entries in datas are passed on unchanged.
            kuafu_playerItemCtrl.show(parent, datas[i],i, limitCount);
        }

        Grid.Reposition();
    }
}
