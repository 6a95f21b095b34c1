/*
 * Builds luck-number items. showCaiQuan instantiates one prefab per data entry under the grid's
 * transform, names it, raises its child depths, writes luckNum into its label, and finally asks
 * the grid to reposition once.
 */
using UnityEngine;
using System.Collections.Generic;

public class KF_CaiQuanData
{
    public int luckNum;
    public KF_CaiQuanData( int luckNum)
    {
        this.luckNum = luckNum;
    }
}
public class KuaFu_CaiQuanCtrl : MonoBehaviour
{
    public UILabel luckNum;
    
    void Start()
    {
	
    }

    void Update()
    {
	
    }
   
    public static void showCaiQuan(UIGrid grid, List<KF_CaiQuanData> datas,int addDepth)
    {
        Transform anchor = grid.transform;
        foreach (var data in datas)
        {
            GameObject go = Instantiate(Resources.Load("ScenePrefabs/KuaFu/KuaFu_CaiQuan")) as GameObject;
        // The "0000" format pads to four digits, so 12 gives "caiquan0012"; a value of 10000 or
        // more keeps all its digits.
        go.name = "caiquan" + data.luckNum.ToString("0000");
        Transform goTrans = go.transform;

        goTrans.parent = anchor;
        goTrans.localPosition = Vector3.one;
        goTrans.localScale = Vector3.one;
        Common.AddDepthOfChilds(go, addDepth);

        go.GetComponent<KuaFu_CaiQuanCtrl>().init(data);
        }

        // The reposition flag is set once, after all items are added; with an empty list only the
        // flag is set.
        grid.repositionNow =true ;
       
  	}
	private void init(KF_CaiQuanData data)
    {
        this.luckNum.text = data.luckNum.ToString();
    }

    void OnClick()
    {
        Debug.LogError("onclick");
    }
}
