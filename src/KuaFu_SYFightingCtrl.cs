/*
 * In-progress panel with one layout for entrants and one for viewers. Awake sets the button texts
 * and loads both title textures during Instantiate, before Show calls init. init reads the
 * "common" and "fighting" parts of the reply, picks the layout, sets the title and starts the
 * per-second countdown to entTime. The battle button forwards to the battle scene, and the status
 * button only logs.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class KuaFu_SYFightingCtrl : MonoBehaviour {
	public UILabel titleLabel;
	public UILabel endTimeTipTitleLabel;
	public UILabel endTimeTipLabel;


	public UILabel btnSaikuangLabel;
	public UILabel btnBattleLabel;
	public Transform btnSaikuang;
	public UILabel fenzu;

	public GameObject titleTxt_P;
	public GameObject contentForPlayer;
	public UILabel duringTimeLabel_P;

	public GameObject titleTxt_V;
	public GameObject contentForViewer;
	public UILabel duringTimeLabel_v;
	KuaFu_ShouYeCtrl _parentCtrl;
	void Awake(){
		initAwake ();
	}

	void Start () {
		
	}
	
	void Update () {
	
	}

	void initAwake(){
		btnSaikuangLabel.text = Strings._ (Strings.CheckSaiKuang, true);
		btnBattleLabel.text = Strings._ (Strings.fight, true);
		endTimeTipTitleLabel.text = Strings._ (Strings.EndTime, true);
		TextureLoader.BeginLoad (titleTxt_P, "Language/kf_txt_tszds.png", null, false, false, string.Empty);
		TextureLoader.BeginLoad (titleTxt_V, "Language/kf_txt_tszds.png", null, false, false, string.Empty);
	}
	
	public static void Show(KuaFu_ShouYeCtrl parentctrl,Dictionary<string,object> rst, Transform anchor){
		GameObject scriptObj = (GameObject)GameObject.Instantiate (Resources.Load ("ScenePrefabs/KuaFu/KuaFu_SYFighting"));
		Transform tran = scriptObj.transform;
		tran.parent = anchor;
		tran.localPosition = Vector3.zero;
		tran.localScale = Vector3.one;
		KuaFu_SYFightingCtrl ctrl = scriptObj.GetComponent<KuaFu_SYFightingCtrl>();
		ctrl.init (parentctrl,rst);
	}

	void init(KuaFu_ShouYeCtrl parentCtrl,Dictionary<string,object> rst){
		_parentCtrl = parentCtrl;
		// Missing keys throw KeyNotFoundException, and a non-numeric entTime makes int.Parse
		// throw.
		Dictionary<string,object> fightingRst = (Dictionary<string,object>) rst ["fighting"];
		Dictionary<string,object> commonRst = (Dictionary<string,object>) rst ["common"];
		string titleStr = commonRst ["title"].ToString ();
		string duringTimeStr = commonRst ["range"].ToString ();
		int entTime = int.Parse(fightingRst ["entTime"].ToString ());
		string groupDesc = fightingRst ["groupDesc"].ToString ();
		// Only the string "1" selects the entrant layout. Any other value, such as "0" or "true",
		// gives the viewer layout.
		bool isPlayer =  fightingRst ["isPlayer"].ToString ()=="1";
		if (isPlayer) {
			setPlayerContent (groupDesc,duringTimeStr);
		} else {
			setViewerContent (duringTimeStr);

		}
		titleLabel.text = titleStr;
		endTimeTipTitleLabel.text = Strings._ (Strings.EndTime, true);
		StartCoroutine (CountDown (entTime));
	}

	/// <summary>
	/// Shows the entrant content, moves the status button to x -233 and fills the group label.
	/// </summary>
	void setPlayerContent(string groupDesc,string duringTime){
		contentForPlayer.SetActive (true);
		contentForViewer.SetActive (false);
		btnSaikuang.localPosition = new Vector3 (-233, 0, 0);
		fenzu.text = groupDesc;
		duringTimeLabel_P.text = duringTime;
	}

	/// <summary>
	/// Shows the viewer content, puts the status button back at the origin and clears the group
	/// label so no earlier text remains.
	/// </summary>
	void setViewerContent(string duringTime){
		contentForPlayer.SetActive (false);
		contentForViewer.SetActive (true);
		btnSaikuang.localPosition = Vector3.zero;
		fenzu.text = string.Empty;
		duringTimeLabel_v.text = duringTime;
	}

	IEnumerator CountDown(int time){
		// Computed once from server time, then decremented by one each second. The label last
		// shows 0, and a negative start leaves it unchanged.
		int _leftTime = TimeSystem.TimeSpacing (time, TimeSystem.GetInstance ().ServerTime);
		while (_leftTime >= 0) {
			endTimeTipLabel.text =TimeSystem.ConvertToTime(_leftTime);
			_leftTime--;
			yield return new WaitForSeconds(1);
		}
		
	}

	void OnClickCheckSaiKuang(){
		Debug.LogError ("查看赛况");
	}

	void OnClickBattle(){
		App.Forward (Scenes.KuaFuBeginbattle);
	}
}
