/*
 * Popup listing the tip bags that can go into one slot. ShowTipBagFrame stops the battlefield
 * gesture service, builds one TipBagItemCtrl per entry under Panel and signals onTipBagShow(true).
 * DestroySelf restarts the service and signals false before destroying the frame. Awake registers
 * the frame with SceneManager so it is destroyed on scene forward.
 */
using DataResource;
using System.Collections.Generic;
using UnityEngine;

public class TipsBagFrameCtrl : MonoBehaviour
{
    public static CallBackBool onTipBagShow;
    public UILabel cardName;            // 该武将名称
    public GameObject itemAnchor;       // 锦囊展示

    #region 主要代码
    void Awake()
    {
        SceneManager.GetInstance().AddForwardDestroy(this.gameObject);      // 添加到切换界面的摧毁数组
    }
    void Start()
    {

    }

    void Update()
    {

    }

    public static void ShowTipBagFrame(string cardName, int addDepth, TipBagCtrl bagBtnCtrl)
    {
        BattleFieldGestureBehaviour.StopService();
        GameObject go = TipsBagFrameCtrl.Instantiate(Resources.Load("ScenePrefabs/TipsBag/TipBagFrame")) as GameObject;
        Transform currTrans = go.transform;

        currTrans.parent = ObjectManage.GetBaseObject("Panel").transform;
        // The frame is moved by -addDepth on z, and its items get 10 more depth than the frame.
        currTrans.localPosition = new Vector3(0, 0, -addDepth);
        currTrans.localScale = Vector3.one;
        Common.AddDepthOfChilds(go, addDepth);

        TipsBagFrameCtrl script = go.GetComponent<TipsBagFrameCtrl>();
        script.cardName.text = cardName;
        List<TipBagData> dataSource = new List<TipBagData>();

        List<TipBagData> lstTipBagNotUsed = RoleData.Own().tipBagsNotUse;
        dataSource.AddRange(lstTipBagNotUsed);

        TipBagData zeroData = new TipBagData(0, 0);
        // Entry 0 is always an empty bag with id 0, which lets the player clear the slot; unused
        // bags follow it.
        dataSource.Insert(0, zeroData);

        for (int i = 0; i < dataSource.Count; i++)
        {
            TipBagItemCtrl currItem = TipBagItemCtrl.ShowTipBagItem
                (script.itemAnchor.transform, dataSource[i], script, addDepth + 10, bagBtnCtrl);
            // Each name is the id padded to four digits: id 12 gives "0012" and id 0 gives "0000".
            currItem.gameObject.name = dataSource[i].id.ToString("#0000");
        }
        script.itemAnchor.GetComponent<UIGrid>().repositionNow = true;        // 重新归整Grid
        // 隐藏Top菜单

        if (onTipBagShow != null)
        {
            onTipBagShow(true);
        }
    }

    public void DestroySelf()
    {

        BattleFieldGestureBehaviour.StartService();
        if (onTipBagShow != null)
        {
            onTipBagShow(false);
        }
        Destroy(this.gameObject);
    }

    void OnClickHelp()
    {
        HelpCtrl.GetInstance(false, string.Empty, 9, 1.0f, true);
    }

    #endregion
}
