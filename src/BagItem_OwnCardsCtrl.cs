/*
 * Shows one owned card as a bag row: a small card view plus name, hp, force, intellect and fight
 * labels. BagCtrl keeps these rows in a pool and refills them through the SetItemData setter.
 * While enabled, a row listens to CardInfoBehaviour.onNeedReload and refreshes its stats only when
 * the reloaded card is the one it shows.
 */
using DataResource;
using System;
using UnityEngine;

public class BagItem_OwnCardsCtrl : MonoBehaviour
{
    public GameObject cardAnchor;       // 卡牌模型背包
    public UILabel name;                // 武将名字
    public UILabel hp;
    public UILabel wuli;
    public UILabel zhili;
    public UILabel fight;
    public GameObject bg;


    SetBagItemData _currData;                       // 当前数据
    CardModel _curCm;
    LoadSimpleCard _simpleCardScript;            // 小卡牌基本信息

    private void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable means hidden pooled rows receive
        // no reload calls.
        CardInfoBehaviour.onNeedReload += RefreshInfo;
    }
    private void OnDisable()
    {
        CardInfoBehaviour.onNeedReload -= RefreshInfo;
    }
    void Start()
    {

    }

    void Update()
    {

    }

    // 展示
    public static GameObject ShowItem(Transform parent, SetBagItemData data, int addDepth)
    {
        GameObject go = BagItem_OwnCardsCtrl.Instantiate(Resources.Load("ScenePrefabs/TipsBag/BagItem_OwnCards")) as GameObject;
        Transform currTrans = go.transform;

        currTrans.parent = parent;
        currTrans.localScale = Vector3.one;
        Common.AddDepthOfChilds(go, addDepth);

        go.GetComponent<BagItem_OwnCardsCtrl>().SetItemData = data;

        return go;
    }

    // 初始化卡牌的属性
    public SetBagItemData SetItemData
    {
        set
        {
            _currData = value;
            InitData(_currData);
        }
    }
    void InitData(SetBagItemData data)
    {
        // On missing card data the row logs an error and keeps whatever it showed before.
        if (data.awardData == null || data.awardData.card == null)
        {
            Debug.LogError("awardData  为null 或者card为null");
            return;
        }
        CardModel cm = data.awardData.card;
        _curCm = cm;
        // The card view is created on the first fill and only refreshed on later fills, so a
        // reused row keeps a single card view.
        if (_simpleCardScript == null)
        {
            _simpleCardScript = LoadSimpleCard.ShowSimpleCard(null, cm, cardAnchor,
                   new Vector3(0f, 0, -5), 0.7f, Common.GetMaxDepthOfChilds(bg), true, true, true);
        }
        else
        {
            _simpleCardScript.RefreshAwardItemByData(null, cm, true, true, false);
        }
        name.text = cm.name;
        RefreshInfo(cm);
    }

    void RefreshInfo(CardModel cm)
    {
        // Reference comparison, so reloads for any other card are ignored.
        if ((cm != _curCm))
        {
            return; ;
        }
        wuli.text = Strings._(Strings.Force).Replace("#", cm.force.ToString());
        zhili.text = Strings._(Strings.Intell).Replace("#", cm.intell.ToString());
        hp.text = Strings._(Strings.Hp).Replace("#", cm.hp.ToString());
        fight.text = Strings._(Strings.Fight).Replace("#", cm.fightWithoutGroup.ToString());
    }
}
