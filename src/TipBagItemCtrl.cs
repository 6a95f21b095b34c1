/*
 * One choice in the tip bag picker. It shows the bag's config name, icon and count and highlights
 * on hover. On click it asks the slot it was created for to take this bag, and closes the picker
 * when ChangeData accepts.
 */
using DataResource;
using UnityEngine;

public class TipBagItemCtrl : MonoBehaviour
{
    public GameObject num;
    public UILabel numLabel;
    public Transform numBg;
    public UILabel tipName;

    TipBagData _data;
    public GameObject hoverGo;
    TipsBagFrameCtrl _manageCtrl;
    public UISprite symbolGo;       // 部件精灵
    public GameObject symbolGoParent;       // 部件精灵
    TipBagCtrl _bagBtnCtrl;

    void Start()
    {

    }

    void Update()
    {

    }

    public static TipBagItemCtrl ShowTipBagItem(Transform parent, TipBagData data, TipsBagFrameCtrl manageCtrl, int addDepth, TipBagCtrl bagBtnCtrl)
    {
        GameObject go = TipBagItemCtrl.Instantiate(Resources.Load("ScenePrefabs/TipsBag/TipBagItem")) as GameObject;
        Transform currTrans = go.transform;

        currTrans.parent = parent;
        currTrans.localScale = Vector3.one;
        currTrans.localPosition = Vector3.zero;
        Common.AddDepthOfChilds(go, addDepth);

        TipBagItemCtrl script = go.GetComponent<TipBagItemCtrl>();
        script.InitData(manageCtrl, data, bagBtnCtrl);
        return script;
    }

    void InitData(TipsBagFrameCtrl manageCtrl, TipBagData data, TipBagCtrl bagBtnCtrl)
    {
        _bagBtnCtrl = bagBtnCtrl;
        _manageCtrl = manageCtrl;
        ResourceData tipBag = DataService.GetResourcesData(AwardType.Jinnang, data.id);
        tipName.text = tipBag.name;
        _data = data;

        if (data.id == 0)     // 当是空锦囊的时候
        {
            // The empty entry shows no count badge.
            num.SetActive(false);
        }
        numLabel.text = data.num.ToString();
        symbolGo.spriteName = tipBag.img;       // 替换图片

        // 还要调整数量的放大// 调整数量区域
        int numberCount = data.num.ToString().Length;
        // Badge width is 48 for up to three digits, otherwise 16 per digit: 1000 gives 64 and
        // 12345 gives 80.
        float scale = 48;           // 默认值
        if (numberCount > 3)
        {
            scale = 16 * numberCount;
        }
        numBg.localScale = new Vector3(scale, numBg.localScale.y, numBg.localScale.z);
    }

    void OnHover(bool state)
    {
        hoverGo.SetActive(state);
    }
    void OnClickTipBag()
    {
        // A false result, meaning the bag is already in the slot, keeps the picker open.
        bool isChanged = _bagBtnCtrl.ChangeData(_data);
        if (isChanged)
        {
            _manageCtrl.DestroySelf();
        }

    }
}
