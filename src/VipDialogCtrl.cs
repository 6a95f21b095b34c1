/*
 * Controls the VIP dialog. One frame after Start, it builds a button for each VIP level from 1 to
 * the configured "vipCount" and marks each with whether that level's gift can still be bought. It
 * then lays the buttons out in the grid and springs the panel toward the player's level. Privilege
 * data for a level arrives through GetAllPrivilegeByVipLvSuccess and goes to the model, which
 * parses it and makes the view redraw. BuyPackage checks level, purchase state and YuanBao, sends
 * the purchase, and in its reply deducts the price and updates the model, the red point and
 * currentVipBtn, which the view's RefreshTj also reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VipDialogCtrl : BaseUICtrl
{
    public GameObject vipBtn;
    public Transform vipBtnGrid;
    public UIDraggablePanel dragCtrl = null;

    public VipBtnCtroller currentVipBtn = null; 

    /// <summary>
    /// Cached by GetInstance. Unity's overloaded null check makes a destroyed component compare
    /// equal to null, so a new lookup runs once the dialog object is gone.
    /// </summary>
    private static VipDialogCtrl _instance;
   
    private VipDialogModel Model
    {
        get
        {
            return (VipDialogModel)GetModel();
        }
    }
    
    private VipDialogView View
    {
        get
        {
            return (VipDialogView)GetView();
        }
    }
    
    // Use this for initialization
    void Awake () {
        base.Awake();
        
        // The DemoStr setter passes the text to the view's SetDemoLabel, which writes it to the
        // log.
        Model.DemoStr = "MVC模板生成完毕！";
	}
    
    // Use this for initialization
    void Start () {
        base.Start();

        StartCoroutine(CreateVipBtn());
	}

    IEnumerator SetPosition()
    {
        yield return 1;
        this.vipBtnGrid.GetComponent<UICenterOnChild>().Recenter();
    }

    // Update is called once per frame
    void Update () {
	}
    
    public static VipDialogCtrl GetInstance()
    {
        if (_instance == null)
        {
            // Finds the dialog object registered under its clone name and caches its controller
            // component.
            GameObject obj = ObjectManage.GetMarkObject("VipDialog(Clone)");
            
            _instance = obj.GetComponent<VipDialogCtrl>();

        }

        return _instance;
    }

    IEnumerator CreateVipBtn() {
        // Waits one frame before building, so the buttons are created after Start has returned.
        yield return 0;
        int vipCount = int.Parse(ConfigSystem.GetInstance().GetParamByKey("vipCount"));
        for (int i = 1; i <= vipCount; ++i) {
            GameObject go = Instantiate(vipBtn);
            Transform goTrans = go.transform;
            // "#0000" pads the level to four digits, e.g. level 3 becomes "0003" and level 12
            // "0012".
            go.name = i.ToString("#0000");
            goTrans.parent = vipBtnGrid;
            goTrans.localPosition = Vector3.zero;
            goTrans.localScale = Vector3.one;
            VipBtnModel vipModel = new VipBtnModel(i, this.isVipGiftCanBuy(i));
            go.GetComponent<VipBtnCtroller>().VipModel = vipModel;
        }
        // Flags the grid to lay out its new children. The scroll below uses the grid's cellHeight
        // rather than the laid-out positions.
        vipBtnGrid.GetComponent<UIGrid>().repositionNow = true;
        
        this.ClidingToCurrentVipLv();
    }

    void ClidingToCurrentVipLv() {
        int vipLv = RoleData.Own().vip;
        float cellHeight = vipBtnGrid.GetComponent<UIGrid>().cellHeight;
        // Only levels above 8 scroll, moving the panel up by cellHeight × (vip − 7.7). With
        // cellHeight 100 and vip 10 that is 230 units, eased in by SpringPanel at strength 5.
        if (vipLv > 8) {
            float dis = cellHeight * (vipLv - 7.7f);
            Vector3 target = this.dragCtrl.transform.localPosition + new Vector3(0f, dis, 0f);
            SpringPanel.Begin(this.dragCtrl.gameObject, target, 5f);
        }
    }

    bool isVipGiftCanBuy(int vipId) {
        // vipPackageRp is a ';'-separated list of flags, one per level in order. Empty pieces are
        // dropped before indexing, so "1;;0" yields [1, 0] and level 2 reads 0. Levels outside
        // 1..count return false, and a non-numeric piece makes int.Parse throw.
        string idArrayStr = RoleData.Own().vipPackageRp;
        string[] idStrArray = idArrayStr.Split(';');
        List<int> intVal = new List<int>();
        for (int i = 0; i < idStrArray.Length; ++i) {
            if (string.IsNullOrEmpty(idStrArray[i])) {
                continue;
            }
            intVal.Add(int.Parse(idStrArray[i]));
        }
        if (vipId <= 0 || vipId > intVal.Count) {
            return false;
        }
        return intVal[vipId - 1] == 1 ? true : false;
    }

    public void GetAllPrivilegeByVipLvSuccess
        (int vip_lv, Dictionary<string, object> rst)
    {
        // The model parses the server result and then asks the view to redraw the privilege text,
        // prices and rewards.
        Model.SetPrivilegeData(vip_lv , rst);
    }
    
    void BuyPackage()
    {
        // Uses the dialog's own VipDialogModel. The checks run in this order, each showing a mini
        // alert and stopping: package level above the player's VIP, already bought, then too
        // little YuanBao for NewPrice. The level message replaces "#" with the package level.
        VipDialogModel vipModel = base.gameObject.GetComponent<VipDialogModel>();
       
        if (vipModel.VipLv > RoleData.Own().vip)
        {
            string tiShi = Strings._(Strings.vipPrivilegePackageError, true);
            AlertManager.ShowMini(tiShi.Replace("#", vipModel.VipLv.ToString()));
            return;   
        }
        
        if (vipModel.IsBuy)
        {
            string tiShi = Strings._(Strings.vipPrivilegeIsBuy, true);
            AlertManager.ShowMini(tiShi);
            return;
        }

        if (RoleData.Own().YuanBao < vipModel.NewPrice)
        {
            string _str = Strings._(Strings.MoreDaobiRequired, true);
            AlertManager.ShowMini(_str);
            return;
        }
        
        Dictionary<string, object> _params = new Dictionary<string, object>();
        
        _params.Add("vip_lv", vipModel.VipLv);

        NetLoading.needShowAwardsDialog = true;
        DataHelper.GetInstance().SendDataAsync(
        5,
        591,
        _params,false,
        delegate(ushort m,ushort n,Dictionary<string, object> rst) {
            NetLoading.needShowAwardsDialog = false;
            // If the model already reads as bought when the reply arrives, OldPrice is deducted.
            // Otherwise the model is marked bought and NewPrice is deducted. Either way RoleData's
            // YuanBao is changed locally.
            if (vipModel.IsBuy) {
                RoleData.Own().YuanBao = RoleData.Own().YuanBao - vipModel.OldPrice;
            } else {
                vipModel.IsBuy = true;
                RoleData.Own().YuanBao = RoleData.Own().YuanBao - vipModel.NewPrice;
            }
            
            // currentVipBtn must be set before the reply arrives. Its red point is destroyed and
            // its gift flag cleared, so the RefreshTj call below also removes the view's red
            // point.
            if (currentVipBtn.rp != null) {
                currentVipBtn.rp.DestoryGo();
                currentVipBtn.rp = null;
            } 
            currentVipBtn.VipModel.giftCanBuy = false;
            Model.RefreshTj(vipModel);
            string _str = Strings._(Strings.PurchaseSuccess, true);
            AlertManager.ShowMini(_str);
        }, null);
    }
    
    void ChongZhi()
    { 
        Init.GotoShopWithTag(Init.ShopTag.Recharge);
    }
}
