/*
 * Shows a detail popup for a single award. ShowAwardDesc opens the dialog frame and keeps it for
 * closing, and InitUI looks up the award's resource description before SetUI fills the icon, name
 * and text. SetUI chooses a short or a tall layout depending on whether the award has jump
 * targets, and creates one jump item for each usable target. It fills the progress label from a
 * server request for debris, or from the local role's resource counts for other non-card types. A
 * card-view button appears when the award's param parses to a non-zero card id.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AwardDescCtrl : MonoBehaviour {
	delegate void GetAwardElseInfoSuccess(string rst);

	public UILabel getWay; //当前拥有
	public UILabel descLabel; //文本
	public GameObject contentWithJump;//带跳转组件的部分
	public GameObject bgframe; //背景
	public GameObject itemAnchor; //前往item的父物体
	public GameObject awardAnchor; //图标的父物体一
	public GameObject frameBg; //感叹号父物体
	public GameObject frame; //窗体
	public UILabel name; //类型名字
	public UILabel clickForDetial; //文本
	public Transform contentGo; //整个内容的父物体，用于控制带或者不带跳转的偏移
	private CommonDialogFrameCtrl _frameCtrl;
	public GameObject btnViewDesc;
	private AwardData _currAward;
	public UILabel progress;
	
	void Awake(){
		btnViewDesc.SetActive(false);
	}

	// Use this for initialization
	void Start () {
		clickForDetial.text = Strings._(Strings.ClickForDetial,true);
		getWay.text = Strings._(Strings.GetWay,true);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void getAwardElseInfo(AwardData data, GetAwardElseInfoSuccess getSuccess){
		// The request key is the numeric type and the id joined by a comma, e.g. type 5 and id
		// 1001 give "5,1001"; the reply's return_msg entry is passed to getSuccess as a string,
		// and nothing more happens when getSuccess is null.
		string reqKey = ((int)(data.type) + "," + data.id);
		DataHelper.GetInstance().RequestCommon(CommonReqType.GetAwardElseInfo, false, reqKey,
		                                  delegate(ushort m, ushort s, Dictionary<string, object> rst) {
			//处理返回数据
			string ElseInfoRst = rst["return_msg"].ToString();
			if(getSuccess != null){
				getSuccess(ElseInfoRst);
			}
			return;
		});
	}
	
	/// <summary>
	/// 由代码调用
	/// </summary>
	/// <param name="data"></param>
	/// <param name="addDepth"></param>
	public static AwardDescCtrl ShowAwardDesc(AwardData data,int addDepth,float frameScale = 1){
		CommonDialogFrameCtrl fCtrl = CommonDialogFrameCtrl.ShowFrameWithoutCommonBg("ScenePrefabs/LoginAward/AwardDesc",frameScale,addDepth);
		AwardDescCtrl awardDescCtrl = fCtrl.GetComponentInChildren<AwardDescCtrl>();
		// _frameCtrl must be assigned before InitUI runs, because OnCloseFrame and the close
		// button go through it.
		awardDescCtrl._frameCtrl = fCtrl;
		awardDescCtrl.InitUI(data);
		return awardDescCtrl;
	}
	
	void SetUI(AwardData award,string desc){
		_currAward = award;
		setCommonUI(award, desc);
		int cardId = cardIdWhenDebrisYellow(award);
		btnViewDesc.SetActive(cardId != 0);
		contentWithJump.SetActive(false);
		// The trimmed text is used only to decide whether jump targets exist; it is cleared when
		// isAwardShowJumpInfo is false so the short layout is used; setJumpItems later splits the
		// untrimmed forward string.
		string fowards = award.forward.Trim();
		if (!award.isAwardShowJumpInfo)
		{
			fowards = string.Empty;
		}
		if(!string.IsNullOrEmpty(fowards)){
			setJumpUI();
			setJumpItems(award);
		}else{
			setNoJumpUI();
		}

		if(award.type == AwardType.Debris){ //碎片
			getAwardElseInfo(award, delegate(string rst) {
				// The reply is read as "current,needed", e.g. "3,10" gives red 3 and the label
				// CurrOwn plus "([FF0000]3[-]/10)"; "0,10" keeps the default colour, "12,10" turns
				// green, and "0,0" is also green because 0 >= 0.
				string[] currAndNeedNum = rst.Split(',');
				int currNum = int.Parse(currAndNeedNum[0]);
				int needNum = int.Parse(currAndNeedNum[1]);
				//为0时保持默认颜色，不足所需数量用红色，达到则用绿色
				if( currNum != 0 && currNum < needNum){
					currAndNeedNum[0] = "[FF0000]" + currAndNeedNum[0] + "[-]";
				}
				else if( currNum >= needNum){
					currAndNeedNum[0] = "[00ff00]" + currAndNeedNum[0] + "[-]";
				}
				progress.text = Strings._(Strings.CurrOwn,true) + "(#/@)".Replace("#",currAndNeedNum[0]).Replace("@",currAndNeedNum[1]);
			});
		}else if(award.type != AwardType.Card){
			// Types below ArmyPoint are read through the old resource lookup and the rest through
			// GetResource.
			if(award.type < AwardType.ArmyPoint){
				progress.text = Strings._(Strings.CurrOwn,true) + "(" + RoleData.Own().GetOldReourcesByType(award.type,award.id).ToString() + ")";
			}else{
				progress.text = Strings._(Strings.CurrOwn,true) + "(" + RoleData.Own().GetResource(award.type,award.id).ToString() + ")";
			}
		}
	}

	/// <summary>
	/// 用于判断卡牌碎片是否为黄卡
	/// </summary>
	/// <param name="data"></param>
	/// <returns></returns>
	private int cardIdWhenDebrisYellow(AwardData data){
		// An empty param means no card and returns 0, which hides the view button; any other value
		// goes through int.Parse, which throws FormatException on non-numeric text.
		if (string.IsNullOrEmpty(data.param))
		{
			return 0;
		}
		return int.Parse(data.param);
	}

	private void setCommonUI(AwardData award, string desc){
		// The icon is placed two depth steps above the deepest child of bgframe so it draws over
		// the background; its collider is disabled so it ignores taps, and its count label is
		// hidden.
		GameObject icon = AwardItemUICtrl.Show(award,awardAnchor,Vector3.zero,
		                                       Common.GetMaxDepthOfChilds(bgframe) + 2,0.8f,false,"Default");
		icon.GetComponent<BoxCollider>().enabled = false;
		icon.GetComponent<AwardItemUICtrl>().labelNum.gameObject.SetActive(false);
		name.text = award.name;
		descLabel.text = desc;
	}

	private void setNoJumpUI(){
		contentGo.localPosition = Vector3.zero;
		// Frame sizes are set through localScale: 350x269 for the short layout, against 350x499
		// with the content raised by 60 in setJumpUI.
		frame.transform.localScale = new Vector3(350, 269, 0);
		frameBg.transform.localScale = new Vector3(350, 270, 0);
	}

	private void setJumpUI(){
		contentGo.localPosition = new Vector3(0, 60, 0);
		frame.transform.localScale = new Vector3(350, 499, 0);
		frameBg.transform.localScale = new Vector3(350, 500, 0);
		contentWithJump.SetActive(true);
	}

	private void setJumpItems(AwardData award){
		string[] fowards = award.forward.Split(';');
		string[] fowardDescs = award.forwardDesc.Split(';');
		// Targets and their descriptions are paired by index after splitting on ';'; entries that
		// are empty or "0" are skipped, and the grid is repositioned after each item is added.
		for(int i = 0;i < fowards.Length;i++){
			string frd = fowards[i];
			string desc = string.Empty;
			if(!string.IsNullOrEmpty(frd) && frd != "0"){
				desc = fowardDescs[i];
				AwardJumpItemCtrl.ShowItem(this,itemAnchor.transform,frd,desc,Common.GetMaxDepthOfChilds(bgframe));
				itemAnchor.GetComponent<UIGrid>().Reposition();
			}
		}
	}
	
	public void OnCloseFrame(){
		_frameCtrl.DestoryDialog();
	}
	
	void InitUI(AwardData data){
		ResourceData rd = DataService.GetResourcesData(data.type,data.id);
		string desc = rd.desc;
		SetUI(data,desc);
	}

	void OnClickViewDesc()
	{
		int id = cardIdWhenDebrisYellow(_currAward);
		if (id == 0)
		{
			Debug.LogError("err: 无此卡牌ID");
			return;
		}
		// The card id comes from the same param parse as the button's visibility; a LoadCardBase
		// is added to the button if it has none, and then receives the card model before the card
		// info view is shown.
		CardModel cm = new CardModel().InitLibCard(id, 0);
		if (cm == null)
		{
			Debug.LogError("err: 无此卡牌");
			return;
		}
		LoadCardBase loadCard = btnViewDesc.GetComponent<LoadCardBase>();
		if (loadCard == null)
		{
			loadCard = btnViewDesc.AddComponent<LoadCardBase>();
		}
		ClickCardBehaviour clickCard = btnViewDesc.GetComponent<ClickCardBehaviour>();
		clickCard.isNeedShowBtnOK = false;
		clickCard.addDepthElse = 179; //需要置顶显示
		loadCard.cm = cm;
		CardInfoBehaviour.ShowWithSingleCard(loadCard, DataDef.CardInfoCommonAddDepth);
	}
	
	void OnDestory(){
	}
	
	void OnClickFoward(){
		Debug.LogError("前往");

	}
	
	void OnClickClose(){
		OnCloseFrame();
	}
}
