/*
 * Sign-up panel. Show spawns the prefab under an anchor, and init reads the "common" and
 * "notApply" parts of the reply to fill the title, time range and last arena rank, then starts a
 * countdown to entTime. Start runs after init, because Show calls init before the first frame. It
 * fills the server grid from a locally built list and loads the title texture. The button forwards
 * to the card-choosing scene.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class KuaFu_SYBaoMinCtrl : MonoBehaviour {

	public GameObject titleTxt;
	public UIGrid serverGrid;
	public UILabel lastArenaRankLabel;
	public UILabel titleLabel;
	public UILabel duringTimeLabel;
	public UILabel btnLabel;
	public UILabel endTimeTipTitleLabel;
	public UILabel endTimeTipLabel;
	KuaFu_ShouYeCtrl _parentCtrl;
	void Start () {
		requestAndInit ();
		TextureLoader.BeginLoad (titleTxt, "Language/kf_txt_tszds.png", null, false, false, string.Empty);
	}
	
	void Update () {
	
	}

	void requestAndInit(){
		List<KFSerVerItemData> datas = new List<KFSerVerItemData> ();
		// Four entries numbered 1 to 4; only the third, where i == 2, gets true for the flag.
		for (int i = 0; i < 4; i++) {
			datas.Add (new KFSerVerItemData (i+1, "testServer"+i+1,i==2));
		}
		initServerInfo (datas);
	}

	public static void Show(KuaFu_ShouYeCtrl parentctrl,Dictionary<string,object> rst, Transform anchor){
		GameObject scriptObj = (GameObject)GameObject.Instantiate (Resources.Load ("ScenePrefabs/KuaFu/KuaFu_SYBaoMing"));
		Transform tran = scriptObj.transform;
		tran.parent = anchor;
		tran.localPosition = Vector3.zero;
		tran.localScale = Vector3.one;
		KuaFu_SYBaoMinCtrl ctrl = scriptObj.GetComponent<KuaFu_SYBaoMinCtrl>();
		ctrl.init (parentctrl,rst);
	}

	void init(KuaFu_ShouYeCtrl parentCtrl,Dictionary<string,object> rst){
		_parentCtrl = parentCtrl;
		// Every key must be present and the casts must hold. A missing key throws
		// KeyNotFoundException, and a non-numeric entTime or applyMaxArenaRank makes int.Parse
		// throw.
		Dictionary<string,object> notApplyRst = (Dictionary<string,object>) rst ["notApply"];
		Dictionary<string,object> commonRst = (Dictionary<string,object>) rst ["common"];
		string titleStr = commonRst ["title"].ToString ();
		string rangeStr = commonRst ["range"].ToString ();
		string lastArenaRankStr = notApplyRst ["lastArenaRank"].ToString ();
		int entTime = int.Parse (notApplyRst ["entTime"].ToString ());
		int applyMaxArenaRank = int.Parse (notApplyRst ["applyMaxArenaRank"].ToString ());
		titleLabel.text = titleStr;
		duringTimeLabel.text = rangeStr;
		lastArenaRankLabel.text = Strings._ (Strings.LastArenaRank, true).Replace ("#", lastArenaRankStr);
		btnLabel.text = Strings._ (Strings.GetCanSaiZige,true);

		endTimeTipTitleLabel.text = Strings._ (Strings.EndTime, true);
		StartCoroutine (CountDown (entTime));
	}
	IEnumerator CountDown(int time){
		// Seconds left are computed once from server time and then counted down locally, one per
		// WaitForSeconds(1). The label last shows 0 and the loop then ends. A negative start never
		// writes the label.
		int _leftTime = TimeSystem.TimeSpacing (time, TimeSystem.GetInstance ().ServerTime);
		while (_leftTime >= 0) {
			endTimeTipLabel.text =TimeSystem.ConvertToTime(_leftTime);
			_leftTime--;
			yield return new WaitForSeconds(1);
		}

	}

	void initServerInfo(List<KFSerVerItemData> datas){
		Transform serverTran = serverGrid.transform;
		for (int i = 0; i < datas.Count; i++) {
			KuaFuSy_ServerItemCtrl.Show(datas[i],serverTran);
		}
		// Makes the grid lay out the new server items on its next update.
		serverGrid.repositionNow = true;
	}
	void OnClickGetCanSaiZiGe(){
		App.Forward (Scenes.KuaFuChooseCards);
	}
}
