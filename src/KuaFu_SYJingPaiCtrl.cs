/*
 * Bidding panel. Show spawns the prefab, and init fills it from the "common" and "jingpai" parts
 * of the reply: title, time range, current bidding rank and the cost. The cost is parsed from the
 * hasCost string into award previews, and only the first is shown. Start then sets the two button
 * labels and loads the title texture. A coroutine counts down to entTime each second, and the
 * buttons open the bidding description or forward to the card-group editor.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class KuaFu_SYJingPaiCtrl : MonoBehaviour {
	public GameObject titleTxt;

	public UILabel btnTiaoZhengLable;
	public UILabel btnJingPaiLabel;
	public UILabel titleLabel;
	public UILabel duringTimeLabel;
	public UILabel endTimeTipTitleLabel;
	public UILabel endTimeTipLabel;
	public UILabel costTitle;
	public GameObject costAnchor;

	public UILabel jingpaiRank;
	KuaFu_ShouYeCtrl _parentCtrl;
	void Start () {
		initAwake ();
	}

	void Update () {
	
	}

	void initAwake(){
		btnTiaoZhengLable.text = Strings._ (Strings.GroupTiaoZheng, true);
		btnJingPaiLabel.text = Strings._ (Strings.CheckJingPaiDesc, true);
		TextureLoader.BeginLoad (titleTxt, "Language/kf_txt_tszds.png", null, false, false, string.Empty);
	}
	
	public static void Show(KuaFu_ShouYeCtrl parentctrl,Dictionary<string,object> rst, Transform anchor){
		GameObject scriptObj = (GameObject)GameObject.Instantiate (Resources.Load ("ScenePrefabs/KuaFu/KuaFu_SYJingPai"));
		Transform tran = scriptObj.transform;
		tran.parent = anchor;
		tran.localPosition = Vector3.zero;
		tran.localScale = Vector3.one;
		KuaFu_SYJingPaiCtrl ctrl = scriptObj.GetComponent<KuaFu_SYJingPaiCtrl>();
		ctrl.init (parentctrl,rst);
	}

	void init(KuaFu_ShouYeCtrl parentCtrl,Dictionary<string,object> rst){
		_parentCtrl = parentCtrl;
		Dictionary<string,object> jingpaiRst = (Dictionary<string,object>) rst ["jingpai"];
		Dictionary<string,object> commonRst = (Dictionary<string,object>) rst ["common"];
		string titleStr = commonRst ["title"].ToString ();
		string duringTimeStr = commonRst ["range"].ToString ();
		int entTime = int.Parse(jingpaiRst ["entTime"].ToString ());
		List<AwardData> awds = AwardSystem.PreviewAwardsByNetString(jingpaiRst["hasCost"].ToString(),false);
		AwardData awd = null;
		// A null or empty preview list leaves awd null, so no cost item is drawn and the cost
		// title gets an empty name in place of "#".
		if (awds != null&&awds.Count>0) {
			awd = awds [0];
		}
		string currJingPairank = jingpaiRst ["currRank"].ToString ();
		string name = string.Empty;
		if (awd != null) {
			// Negative counts are shown as 0, and this changes the preview object itself.
			if(awd.num<=0){
				awd.num = 0;
			}
			AwardItemUICtrl.ShowCost(awd,costAnchor,Vector3.zero,5,0.8f,true,"3DUI");
			name = awd.name;
		}
		// The "#" in the localized text is replaced by the award name, or by an empty string when
		// there is no award.
		costTitle.text = Strings._ (Strings.CostForJingPai, true).Replace("#",name);
		jingpaiRank.text = Strings._ (Strings.JingPairank, true).Replace ("#", currJingPairank);

		titleLabel.text = titleStr;
		duringTimeLabel.text = duringTimeStr;
		endTimeTipTitleLabel.text = Strings._ (Strings.EndTime, true);
		StartCoroutine (CountDown (entTime));
	}
	
	IEnumerator CountDown(int time){
		// Same countdown as the other panels: computed once, decremented locally, ending after the
		// label shows 0.
		int _leftTime = TimeSystem.TimeSpacing (time, TimeSystem.GetInstance ().ServerTime);
		while (_leftTime >= 0) {
			endTimeTipLabel.text =TimeSystem.ConvertToTime(_leftTime);
			_leftTime--;
			yield return new WaitForSeconds(1);
		}
		
	}

	void OnClickCheckJingPaiDesc(){
		KF_JingPaiDescCtrl.Show ();
	}

	void OnClickCheckGroup(){
		App.Forward (Scenes.KuaFuCardGroupEdit);
	}
}
