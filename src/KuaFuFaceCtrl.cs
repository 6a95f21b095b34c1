/*
 * Builds and drives one player card showing server, name, level, experience bar, portrait and VIP
 * badge from a KuaFuFaceData. The static Show instantiates the prefab, moves it to another layer
 * when asked, parents and scales it, raises its child depths and then calls InitInfo. InitInfo
 * keeps the data in _currData for later clicks. OnClick uses that data to open a preview of the
 * player's chosen cards, or shows a short message when the player has none.
 */
using UnityEngine;

public class KuaFuFaceCtrl : MonoBehaviour
{
    public UILabel playerName;
    public UISlider levelSlide;
    public UILabel levelLabel;
    public UISprite faceImg;
    public GameObject bgGo;
    public Transform vipAnchor;
    public GameObject vip;
    public UILabel serverName;
	public UICheckbox checkBox;
	public UILabel checkBoxLabel;
	
    private KuaFuFaceData _currData;
   
    void Start()
    {
	
    }

    void Update()
    {
	
    }

    //传入的数据座位后续一些界面可直接点击底下卡片组查看详情

    public void ShowEnable(bool isShow)
    {
        this.gameObject.SetActive(isShow);
    }


    /// <summary>
    /// The collider is only ever turned off here, never back on, so a card built with
    /// isCanClickFace false stops receiving OnClick for good.
    /// </summary>
    public void InitInfo(KuaFuFaceData data, string layer, bool isCanClickFace)
    {
        _currData = data;
        if (!isCanClickFace)
        {
            this.GetComponent<Collider>().enabled = false;
        }

        serverName.text = data.severName;
        playerName.text = data.name;
        // The float cast makes this a fractional ratio: nowExp 50 with needExp 500 gives a slider
        // value of 0.1.
        levelSlide.sliderValue = (float)data.nowExp / data.needExp;
        faceImg.spriteName = "king_hs_" + data.faceId;
        levelLabel.text = data.level + string.Empty;

        // The badge is drawn on top of the background by starting from the highest depth among
        // bgGo's children.
        VipLvCtrl.ShowVip(vipAnchor, Common.GetMaxDepthOfChilds(bgGo), false, data.vipLevel, layer);
    }


    private void OnClick()
    {
        if (_currData.cms != null)
        {
            KF_choosedCardsPreviewCtrl.Show(_currData.cms);
        }
        else
        {
            // For the local player's own card the prefix is empty, so only the no-cards text
            // shows; for anyone else the player's name comes first.
            string str = _currData.playerId == RoleData.Own().PlayerID ? string.Empty : _currData.name;
            str += Strings.KuaFu_NoChoosedCards._();
            AlertManager.ShowMini(str);
        }
    }

    #region static method
    //底下是静态方法
    public static GameObject Show(GameObject parent, float scale, int addDepth, KuaFuFaceData data, string layer = "Default", bool isCanClickFace = true)
    {
        GameObject go = Instantiate(Resources.Load("ScenePrefabs/KuaFu/KuaFuFace")) as GameObject;
        Transform goTrans = go.transform;
        // The layer is only changed when it differs from "Default", so the prefab is used with its
        // own layers in that case.
        if (layer != "Default")
        {
            Common.ChangeLayerTo(goTrans, layer);
        }
        // The "#0000" format pads the id to four digits, so id 7 gives "item0007".
        go.name = "item" + data.id.ToString("#0000");
        goTrans.parent = parent.transform;
        goTrans.localPosition = Vector3.zero;
        goTrans.localScale = Vector3.one * scale;
        Common.AddDepthOfChilds(go, addDepth);

        KuaFuFaceCtrl ctrl = go.GetComponent<KuaFuFaceCtrl>();
        ctrl.InitInfo(data, layer, isCanClickFace);
        return go;
    }

	/// <summary>
	/// When isShow is false the checkbox is hidden and the method returns early, so its checked
	/// state and label text stay as they were.
	/// </summary>
	public void SetCheckBoxInfo(bool isShow, bool isChecked, string text)
	{
		if (!isShow)
		{
			checkBox.gameObject.SetActive(false);
			return;
		}
		else
		{
			checkBox.gameObject.SetActive(true);
		}
		checkBox.isChecked = isChecked;
		checkBoxLabel.text = text;
	}
	
    #endregion
}
