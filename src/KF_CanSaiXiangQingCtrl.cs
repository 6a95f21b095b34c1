/*
 * A paged details view. Show instantiates the view prefab, moves it 50 units left under the anchor
 * and runs Init. Init sets page 0, limit 5 and an eight-entry list, then spawns one
 * CanSaiXiangQingBigItemCtrl row under the grid. OnClickNext and OnClickPrev move mDestIndex
 * within 0 to 3, update the title and rebuild that row from the same list. getData sends a common
 * request whose name is index plus one.
 */
using UnityEngine;
using System.Collections.Generic;

public class KF_CanSaiXiangQingCtrl : MonoBehaviour {

    public GameObject Content;
    public UILabel title;
    public UIGrid parent;
    public GameObject dragpanel;


    /// <summary>
    /// Current page, kept between 0 and 3 by the click handlers.
    /// </summary>
    private int mDestIndex;
    private List<KF_PlayerItemData> datas;
    private int limitCount;
    /// <summary>
    /// This private field hides Component.transform inside this class. After Init it holds the
    /// grid's transform, not this object's own.
    /// </summary>
    private Transform transform;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    //点击事件
    public static void Show(KuaFuMainCtrl parentCtrl, Transform anchor)
    {
        GameObject go = Instantiate(Resources.Load("ScenePrefabs/KuaFu/KuaFu_CanSaiXiangQingView")) as GameObject;
        Transform node = go.transform;
        node.parent = anchor;
        Vector3 pos = new Vector3(-50, 0, 0);
        node.localPosition = pos;
        node.localScale = Vector3.one;

        KF_CanSaiXiangQingCtrl kf_canshaixiangqing = go.GetComponent<KF_CanSaiXiangQingCtrl>();
        kf_canshaixiangqing.Init();
    }

    void Init()
    {
        title.text = "0";
        mDestIndex = 0;
        limitCount = 5;

        datas = new List<KF_PlayerItemData>();
        KF_PlayerItemData data = new KF_PlayerItemData();
        data.level = 50;
        data.name = "Vitens";
        data.vipLevel = 15;
        data.personName = "king_p_1";
        datas.Add(data);
        // The same data object is added six times, and entries 3 and 6 are null; all eight are
        // passed on unchanged.
        datas.Add(data);
        datas.Add(data);
        datas.Add(null);
        datas.Add(data);
        datas.Add(data);
        datas.Add(null);
        datas.Add(data);

        transform = parent.transform;
        CanSaiXiangQingBigItemCtrl.show(transform, datas, limitCount);
        parent.Reposition();
    }

    //向服务器请求更多头像数据
    void getData(int index)
    {
        // Pages are sent 1-based, so page index 0 is requested as the string 1.
        string rstname = (index+1).ToString();
        DataHelper.GetInstance().RequestCommon(CommonReqType.RequestKFCaiSai, false, rstname, delegate(ushort m, ushort s, Dictionary<string, object> rst){
            int result = int.Parse(rst["result_out"].ToString());
        }, null, true);

    }

    void DestroyAndCreate()
    {
        // Unity's Destroy is deferred, so the old row and the new one from show coexist until the
        // frame ends.
        GameObject targetParent = parent.GetComponentInChildren<CanSaiXiangQingBigItemCtrl>().gameObject;
        if(targetParent != null){
            Destroy(targetParent);
        }

        CanSaiXiangQingBigItemCtrl.show(transform, datas, limitCount);
    }

    //点击函数
    void OnClickNext()
    {
        Debug.LogError("OnClickNext");
        // At page 3, a click raises the index to 4, which is clamped back to 3, and the method
        // returns without rebuilding. OnClickPrev does the same at page 0.
        mDestIndex++;
        if (mDestIndex > 3)
        {
            mDestIndex = 3;
            return;
        }
        title.text =  mDestIndex.ToString();

        DestroyAndCreate();
    }

    void OnClickPrev()
    {
        Debug.LogError("OnClickPrev");
        mDestIndex--;
        if (mDestIndex < 0)
        {
            mDestIndex = 0;
            return;
        }
        title.text = mDestIndex.ToString();

        DestroyAndCreate();
    }
}
