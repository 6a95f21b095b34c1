/*
 * Draws the VIP dialog. On Start it sets localized captions, saves the bought tag's starting pose,
 * and fills the header with the current and next VIP level, the YuanBao still needed and a
 * progress bar. When the model calls SetPrivilegeData, it copies the model's privilege text and
 * prices into labels, rebuilds the reward icons and updates the bought state. RefreshTj switches
 * the bought look and keeps one red point in step with the controller's currentVipBtn. The model
 * and controller are read as components of this same GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class VipDialogView : BaseUIView
{
    public GameObject p_content;
    public GameObject yuanbaoLJ;
    public GameObject OldPrice;
    public GameObject NewPrice;

    public Transform vip1Anchor;
    public Transform vip2Anchor;
    
    public UILabel yuanbao_cost;

    public GameObject tj;
    
    public UILabel btnBuy;

    public GameObject rpBg;
    public GameObject rpAnchor;
    /// <summary>
    /// The red point created by RefreshTj, kept so only one is made and it can be destroyed later.
    /// </summary>
    private RedPointDialogCtrl _rp = null;
    
    public UISlider slidebar;
   
    public GameObject awardAnchor;
    public GameObject awardBg;
    public UIDraggablePanel awardDragPanel;
    public GameObject btnBygBgGray;
    public GameObject nowLvGo;
    public GameObject nextLvGo;
    
     #region 翻译

    public UILabel currentLevel;
    public UILabel againRecharge;
    public UILabel lvUpTo;
    public UILabel recharge;
    public UILabel honorablePrivalege;
    public UILabel privalegeGift;
    public UILabel needToAccumulate;
    public UILabel theOriginalPrice;
    public UILabel buy;
    
    #endregion
    
    /// <summary>
    /// Starting local pose of tj, saved in Start and restored by RefreshTj for a level not yet
    /// bought. Before Start runs they hold default values.
    /// </summary>
    Vector3 vec_;
    Quaternion qua_;
    
	// Use this for initialization
	void Awake () {
        base.Awake();
    }
    
	// Use this for initialization
	void Start () {
        honorablePrivalege.text = "【"+Strings._(Strings.HonorablePrivalege, true)+"】" ;
        privalegeGift.text = "【"+Strings._(Strings.PrivalegeGift, true)+"】";
        needToAccumulate.text=Strings._(Strings.NeedToAccumulate, true);
        theOriginalPrice.text = Strings._(Strings.TheOriginalPrice, true);
        buy.text = Strings._(Strings.Buy, true);
        currentLevel.text = Strings._(Strings.CurrentLv, true);
        againRecharge.text = Strings._(Strings.AgainRechrge, true);
        lvUpTo.text = Strings._(Strings.LevelUpTo, true);
        recharge.text = Strings._(Strings.Recharge, true);

        vec_ = tj.transform.localPosition;
        qua_ = tj.transform.localRotation;
        this.Init();
	}
    
	// Update is called once per frame
	void Update () {
	}
    
    /// <summary>
    /// 设置Demo的label文字
    /// </summary>
    /// <param name="str"></param>
    public void SetDemoLabel (string str) {
        Debug.Log(str);
    }

    void Init() {
        int vip = RoleData.Own().vip;
        int maxLvl = int.Parse(ConfigSystem.GetInstance().GetParamByKey("vipCount"));
        
        // At or above the configured VIP count there is no next level, so its panel is hidden and
        // the current-level panel moves to x = 240.
        if (vip >= maxLvl)
        {
            nextLvGo.SetActive(false);
            nowLvGo.transform.localPosition = new Vector3(240, 0, 0);
        }else{
            nextLvGo.SetActive(true);
            nowLvGo.transform.localPosition = Vector3.zero;
        }
        
        VipLvCtrl.ShowVip2(vip1Anchor, 23, false, vip, "3DUI");
        VipLvCtrl.ShowVip2(vip2Anchor, 23, false, vip + 1, "3DUI");

        RoleData r_data = RoleData.Own() ;

        int yunbao = VipDialogModel.GetYunbao(r_data.vip + 1);

        // YuanBao still needed for the next level, clamped at 0 once total recharge passes it.
        int cha = yunbao - r_data.totalRechargeNum;
        if (cha < 0)
        {
            cha = 0;
        }
        
        yuanbao_cost.text = cha.ToString();

        int curr = VipDialogModel.GetYunbao(RoleData.Own().vip);
        
        int cha_yuanbao = yunbao - curr;
        
        // The bar fills from the current level's threshold to the next one's. Example: thresholds
        // 100 and 300 with 250 recharged give a cost of 50 and a value of 150 / 200 = 0.75. If the
        // next level has no row, GetYunbao returns 0, the gap is not positive and the bar is full.
        int add = RoleData.Own().totalRechargeNum - curr;
        if(cha_yuanbao<=0){
            slidebar.sliderValue = 1f;
        }else {
            slidebar.sliderValue = add / (float)cha_yuanbao;
        }
    }
    
    public void SetPrivilegeData()
    {
        // Reads the VipDialogModel on this GameObject, so it relies on GetModel having already
        // filled the prices and rewards.
        VipDialogModel vipModel  = gameObject.GetComponent<VipDialogModel>();
        
        p_content.GetComponent<UILabel>().text = vipModel.PrivalegeContent;
        
        yuanbaoLJ.GetComponent<UILabel>().text = vipModel.YuanBao.ToString();
        
        OldPrice.GetComponent<UILabel>().text = vipModel.OldPrice.ToString();
        
        NewPrice.GetComponent<UILabel>().text = vipModel.NewPrice.ToString();
        vipSaleBag(vipModel);
        RefreshTj(vipModel);
    }
    private void vipSaleBag(VipDialogModel data) {
        // Old award items are cleared and the panel is moved back to its start, so a new level's
        // icons replace the previous ones.
        Common.ClearAllOldContents(awardAnchor.transform, false);
        awardDragPanel.ResetPosition();
        
        List<AwardData> actList = new List<AwardData>();
        
        int _liangcao = data.liangcao_out;
        int _tongqian = data.tongqian_out;
        int _soul = data.soul_out;
        int _baoshi = data.baoshi_out;
        int _debris = data.debris_id_out;
        int _debris_num = data.debris_num_out;
        int _cardId = data.card_id_out;
        int _army = data.army_point;

        // Each reward is added only when nonzero, in this fixed order. Fragments need both an id
        // and a count. A card always counts as one, with its id passed as the third argument.
        if(_tongqian!=0){
            actList.Add(new AwardData(AwardType.Tongqian, _tongqian,0));
        }
        if(_soul!=0){
            actList.Add(new AwardData(AwardType.Soul, _soul,0));
        }
        if(_liangcao!=0){
            actList.Add(new AwardData(AwardType.Liangcao, _liangcao,0));
        }
        if(_baoshi!=0){
            actList.Add(new AwardData(AwardType.Baoshi, _baoshi,0));
        }
        if(_debris!=0 && _debris_num!=0){
            actList.Add(new AwardData(AwardType.Debris, _debris_num,_debris));
        }
        if(_cardId!=0){
            actList.Add(new AwardData(AwardType.Card,1 , _cardId));
        }
        if (_army != 0)
        {
            actList.Add(new AwardData(AwardType.ArmyPoint, _army, 0));
        }
       
        for(int i=0; i<actList.Count; i++){
            // Each icon is drawn 10 above the deepest child of awardBg, at scale 0.8, and the grid
            // is flagged for layout after each one.
            AwardItemUICtrl.Show(actList [i], awardAnchor, Vector3.zero, Common.GetMaxDepthOfChilds(awardBg)+10,0.8f, false, "3DUI");
            awardAnchor.GetComponent<UIGrid>().repositionNow = true;
        }
    }

    void SetVipLv(GameObject lv1_, GameObject lv2_, int vipLv)
    {
        string VipNamePrefix = "n_vip_";
        
        // Two-digit levels use one sprite per digit, so 12 gives "n_vip_1" and a shown "n_vip_2".
        // Levels up to 9 hide the second sprite.
        if (vipLv > 9)
        {
            int lv1 = vipLv / 10;
            int lv2 = vipLv % 10;
            
            lv1_.GetComponent<UISprite>().spriteName = VipNamePrefix + lv1.ToString();
            
            lv2_.GetComponent<UISprite>().spriteName = VipNamePrefix + lv2.ToString();
            
            lv2_.SetActive(true);
            
        } else {
            
            lv2_.SetActive(false);
            
            lv1_.GetComponent<UISprite>().spriteName = VipNamePrefix + vipLv.ToString();

        }
    }
    
    public void RefreshTj(VipDialogModel vip)
    {
        //已购买
        if (vip.IsBuy){
            // When bought, the tag moves to x = 64 and tilts −45° about z, the button shows the
            // bought text and the gray cover appears. Otherwise the saved pose and the buy text
            // return.
            tj.transform.localPosition = new Vector3(64,0,0);
            Quaternion _q = Quaternion.Euler(new Vector3(0, 0, -45));
            tj.transform.localRotation = _q;
            btnBuy.text = Strings._(Strings.HasBuy, true);
            btnBygBgGray.SetActive(true);
        }else {
            tj.transform.localPosition = vec_;
            tj.transform.localRotation = qua_;
            btnBuy.text = Strings._(Strings.Buy, true);
            btnBygBgGray.SetActive(false);
        }
        
        // When the controller is present, its currentVipBtn must already be set, because its
        // VipModel is read directly.
        VipDialogCtrl ctrler = base.GetComponent<VipDialogCtrl>();
        if (ctrler != null) {
            VipBtnModel vipBtnModel = ctrler.currentVipBtn.VipModel;
            if (vipBtnModel != null) {
                // A red point is created once while the gift can be bought and destroyed once it
                // can't, so repeated refreshes keep at most one.
                if (vipBtnModel.giftCanBuy) {
                    if (_rp == null) {
                        _rp = RedPointDialogCtrl.Show(rpAnchor, 0, 15, false, "3DUI");
                    }
                }else if (_rp != null) {
                    _rp.DestoryGo();
                    _rp = null;
                }
            }
        }
    }
}
