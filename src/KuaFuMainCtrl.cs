/*
 * Main cross-server screen. On Awake it fills the option button titles from a comma-separated
 * string and starts loading the background texture. When a left-side option is checked,
 * RefreshUIWhenChecked restyles every option, clears the content anchor and then shows the panel
 * that matches the option's type under that anchor.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class KuaFuMainCtrl : MonoBehaviour
{
    public List<KuaFuOptionBtnItemCtrl> optionItemCtrls;
    public UILabel[] optionBtnTitles;
    public GameObject bg;
    public Transform contentAnchor;

    void Awake()
    {
        // The split must give at least as many titles as there are labels: three titles for four
        // labels throws an index error at the fourth label.
        string[] btnTitles = Strings.KuaFuBtnTitles._().Split(',');
        for (int i = 0; i < optionBtnTitles.Length; i++)
        {
            optionBtnTitles[i].text = btnTitles[i];
        }

        TextureLoader.BeginLoad(bg, "KuaFu/kg_bg.jpg");
    }

    void Start()
    {
    }

    void Update()
    {

    }
    //切换标签回调

    private void OnClickGuize()
    {
        KuaFu_GuiZeCtrl.Show(this, contentAnchor);
    }
    private void OnClickShouYe()
    {
		KuaFu_ShouYeCtrl.Show(this, contentAnchor);	
    }

    private void OnClickXiangQing()
    {
        KF_CanSaiXiangQingCtrl.Show(this, contentAnchor);
    }
    private void OnClickSaiCheng()
    {

    }
    /// <summary>
    /// 点击左侧按钮时。外部调用该方法来改变ui
    /// </summary>
    /// <param name="checkedOne"></param>
    public void RefreshUIWhenChecked(KuaFuOptionBtnItemCtrl checkedOne)
    {
        if (optionItemCtrls == null)
        {
            Debug.LogError("optionItemCtrls == null");
            return;
        }
        for (int i = 0; i < optionItemCtrls.Count; i++)
        {
            // Each option is told whether it is the checked one by comparing references.
            optionItemCtrls[i].RefreshUI(checkedOne == optionItemCtrls[i]);
        }
        //先简洁的做个处理  实际每个按钮为checkbox时 加text的xxxUI自带切换状态
        Common.ClearAllOldContents(contentAnchor.transform);
        switch (checkedOne.type)
        {
            case KFCurrCheckType.GuiZe:
                OnClickGuize();
                break;
            case KFCurrCheckType.ShouYe:
                OnClickShouYe();
                break;
            case KFCurrCheckType.XiangQing:
                OnClickXiangQing();
                break;
            case KFCurrCheckType.SaiCheng:
                OnClickSaiCheng();
                break;
        }
    }
}
