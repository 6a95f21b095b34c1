/*
 * Shows one competitor entry, either own or enemy, and rotates its card strips. show spawns the
 * prefab and, for enemies, raises the draw depth more the higher the entry sits in the list. init
 * fills either the left or the right labels, places and mirrors the portrait, and spawns card
 * strips. OnClickChange cycles strips through front, middle and back by tweening alpha, position
 * and card scale over 0.5 seconds and shifting depths, storing the state in each strip's
 * _leftIndex or _rightIndex. Own entries keep three strips under one grid, while enemy entries
 * each hold one strip inside scene panels named Anchor1 to Anchor3.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class KuaFu_KaiZhanItemCtrl : MonoBehaviour {
	public UILabel lv;
	public UILabel name;
	public UILabel GroupRank;
	public UILabel Vlabel;

	public UILabel startLabel;
	public UILabel TimeLabel;
	public GameObject person;

	public UIGrid LeftCardAnchor;
	public GameObject RightCardAnchor;

	public UILabel lvRight;
	public UILabel nameRight;
	public UILabel GroupRankRight;
	public UILabel VlabelRight;
	
	public UILabel startLabelRight;
	public UILabel TimeLabelRight;
	public UILabel QuLabel;

	public GameObject leftinfo;
	public GameObject rightinfo;
	public bool _isEnemy;
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public static void show(Transform parent,KF_KZItemData data,int index=0){
		GameObject ctrlObj =  Instantiate (Resources.Load ("ScenePrefabs/KuaFu/kuaFu_KaiZhanItem"))as GameObject;
		Transform tran = ctrlObj.transform;
		tran.parent = parent;
		tran.localPosition = Vector3.one;
		tran.localScale = Vector3.one;
		if (data.isEnemy) {
			// Index 0 adds 300, 1 adds 200 and 2 adds 100, so the first opponent draws on top.
			Common.AddDepthOfChilds (ctrlObj,(3-index)*100);
		}
		KuaFu_KaiZhanItemCtrl ctrl = ctrlObj.GetComponent<KuaFu_KaiZhanItemCtrl> ();
		ctrl.init (data,index);
	}
	
	void init(KF_KZItemData data,int index){
		_isEnemy = data.isEnemy;
		if (data.isEnemy) {
			leftinfo.SetActive(false);
			// Only the first opponent starts with its info block visible. OnClickChange later
			// shows it only on whichever strip is in front.
			if(index == 0){
				rightinfo.SetActive(true);
			}else{
				rightinfo.SetActive(false);
			}
			lvRight.text = data.lv.ToString ();
			nameRight.text = data.name.ToString ();
			GroupRankRight.text = Strings._ (Strings.KF_GroupRank, true).Replace ("#", data.GroupRank.ToString ());
			VlabelRight.text = data.VictorCount.ToString ();
			startLabelRight.text = data.StartCount.ToString ();
			TimeLabelRight.text = data.TimeUsed.ToString ();
			QuLabel.text = data.qu.ToString()+"区";
			person.transform.localPosition = new Vector3 (50, 0, 0);
			// Enemy portraits sit at x 50 and are mirrored only for these two texture names. Own
			// portraits use x -30 and a different list.
			if(data.PersonTexName == "king_p_3"||data.PersonTexName == "king_p_4"){
				Vector3 ev = person.transform.localEulerAngles;
				ev.y = 180;
				person.transform.localEulerAngles = ev;
			}
			TextureLoader.BeginLoad (person, "Persons/" + data.PersonTexName, null, false, false, string.Empty);
			// Alpha is 0.3+(2-index)*0.35: index 0 gives about 1, index 1 gives 0.65 and index 2
			// gives 0.3, the three steps OnClickChange cycles through.
			KuaFu_KaiZhanCardItemCtrl.show(RightCardAnchor,data.cms,data.isEnemy,0.3f+(2-index)*0.35f,index);
		}else{
			rightinfo.SetActive(false);
			leftinfo.SetActive(true);
			lv.text = data.lv.ToString ();
			name.text = data.name.ToString ();
			GroupRank.text = Strings._ (Strings.KF_GroupRank, true).Replace ("#", data.GroupRank.ToString ());
			Vlabel.text = data.VictorCount.ToString ();
			startLabel.text = data.StartCount.ToString ();
			TimeLabel.text = data.TimeUsed.ToString ();
			person.transform.localPosition = new Vector3 (-30, 0, 0);
			if(data.PersonTexName == "king_p_1"||data.PersonTexName == "king_p_2"||data.PersonTexName == "king_p_5"||data.PersonTexName == "king_p_6"	){
				Vector3 ev = person.transform.localEulerAngles;
				ev.y = 180;
				person.transform.localEulerAngles = ev;
			}
			TextureLoader.BeginLoad (person, "Persons/" + data.PersonTexName, null, false, false, string.Empty);
			float scale =0f;
			// The three strips share one card list. i=0 gives alpha 1, scale 0.5 and cards 0-4;
			// i=1 gives 0.65, 0.43 and cards 5-9; i=2 gives 0.3, 0.38 and cards 10-14.
			for(int i=0;i<3;i++){
				scale= (float)(1- 0.35*i);
				KuaFu_KaiZhanCardItemCtrl.show(LeftCardAnchor.gameObject,data.cms,data.isEnemy,scale,0,i);
			}
			// Makes the grid lay the three strips out again on its next update.
			LeftCardAnchor.repositionNow = true;
		}
	}
	public void OnClickChange(){
		// On the own side, each strip moves one step: front goes to back (0 to 2), back goes to
		// middle (2 to 1) and middle goes to front (1 to 0). Depth changes of -200, +100 and +100
		// sum to zero, so after three clicks each strip is back at its starting depth.
		if (_isEnemy == false) {
			KuaFu_KaiZhanCardItemCtrl[] panels = LeftCardAnchor.GetComponentsInChildren<KuaFu_KaiZhanCardItemCtrl> ();
			for(int i=0;i<panels.Length;i++){
				// The front strip fades to 0.3, its cards shrink to 0.38 and it drops 200 in
				// depth.
				if(panels[i]._leftIndex%3==0){
					TweenAlpha.Begin(panels[i].panel.gameObject,0.5f,0.3f);
					TweenPosition.Begin(panels[i].gameObject,0.5f,Vector3.one); 
					LoadSimpleCard[] lscs = panels[i].gameObject.GetComponentsInChildren<LoadSimpleCard>();
					for(int j=0;j<lscs.Length;j++){
						TweenScale.Begin(lscs[j].gameObject,0.5f,new Vector3(0.38f,0.38f,0.38f));
						Common.AddDepthOfChilds(lscs[j].gameObject,-200);
					}
					panels[i]._leftIndex = 2;
					
				}else if(panels[i]._leftIndex%3==1){
					TweenAlpha.Begin(panels[i].panel.gameObject,0.5f,1f);
					TweenPosition.Begin(panels[i].gameObject,0.5f,new Vector3(60,0,0)); 
					LoadSimpleCard[] lscs = panels[i].gameObject.GetComponentsInChildren<LoadSimpleCard>();
					for(int j=0;j<lscs.Length;j++){
						TweenScale.Begin(lscs[j].gameObject,0.5f,new Vector3(0.5f,0.5f,0.5f));
						Common.AddDepthOfChilds(lscs[j].gameObject,100);
					}
					panels[i]._leftIndex = 0;
				}else{
					TweenAlpha.Begin(panels[i].panel.gameObject,0.5f,0.65f);
					TweenPosition.Begin(panels[i].gameObject,0.5f,new Vector3(30,0,0)); 
					LoadSimpleCard[] lscs = panels[i].gameObject.GetComponentsInChildren<LoadSimpleCard>();
					for(int j=0;j<lscs.Length;j++){
						TweenScale.Begin(lscs[j].gameObject,0.5f,new Vector3(0.43f,0.43f,0.43f));
						Common.AddDepthOfChilds(lscs[j].gameObject,100);
					}
					panels[i]._leftIndex = 1;
				}
			}
		}else{

			GameObject anchor1 = this.gameObject.transform.parent.parent.gameObject;
			List<UIPanel> pls = new List<UIPanel>();
			List<UIPanel> bgs = new List<UIPanel>();
			// On the enemy side, a click on any enemy entry rotates all three opponents together.
			// Scene objects named Anchor1 to Anchor3 must exist, and each must carry a UIPanel.
			for(int i=0;i<3;i++){
				pls.Add(GameObject.Find("Anchor"+(i+1)).GetComponent<UIPanel>());
			}
				
			List<KuaFu_KaiZhanCardItemCtrl> ctrls = new List<KuaFu_KaiZhanCardItemCtrl>();
			List<KuaFu_KaiZhanItemCtrl> taitoucrtls = new List<KuaFu_KaiZhanItemCtrl>();
			for(int i=0;i<pls.Count;i++){
			 // Takes the first card strip and the first entry found under each panel. bgs then
			 // holds the first UIPanel found on or under each strip.
			 ctrls.Add(pls[i].GetComponentInChildren<KuaFu_KaiZhanCardItemCtrl>());
				taitoucrtls.Add(pls[i].GetComponentInChildren<KuaFu_KaiZhanItemCtrl>());
			}
			foreach(KuaFu_KaiZhanCardItemCtrl k in ctrls){
				bgs.Add(k.GetComponentInChildren<UIPanel>());
			}

			for(int i=0;i<pls.Count;i++){
				// Mirrors the own-side cycle, but it moves the outer panel: front goes to x -30 at
				// 0.3, middle goes to x 0 at full alpha, back goes to x 30 at 0.65. Card depths
				// change by -220, +110, +110 and the entry by -200, +100, +100, both netting zero
				// over three clicks. rightinfo shows only at the front.
				if(ctrls[i]._rightIndex%3==0){
					LoadSimpleCard[] lscs = ctrls[i].gameObject.GetComponentsInChildren<LoadSimpleCard>();
					TweenAlpha.Begin(pls[i].gameObject,0.5f,0.3f);	
					TweenAlpha.Begin(bgs[i].gameObject,0.5f,0.3f);	
					TweenPosition.Begin(pls[i].gameObject,0.5f,new Vector3(-30,0,0)); 
					for(int k=0;k<lscs.Length;k++){
						TweenScale.Begin(lscs[k].gameObject,0.5f,new Vector3(0.38f,0.38f,0.38f));
						Common.AddDepthOfChilds(lscs[k].gameObject,-220);
					}
					Common.AddDepthOfChilds(taitoucrtls[i].gameObject,-200);
					taitoucrtls[i].rightinfo.SetActive(false);
					ctrls[i]._rightIndex = 2;
				}else if(ctrls[i]._rightIndex%3==1){
					LoadSimpleCard[] lscs = ctrls[i].gameObject.GetComponentsInChildren<LoadSimpleCard>();
					TweenAlpha.Begin(pls[i].gameObject,0.5f,1f);	
					TweenAlpha.Begin(bgs[i].gameObject,0.5f,1f);	
					TweenPosition.Begin(pls[i].gameObject,0.5f,new Vector3(0,0,0)); 
					for(int k=0;k<lscs.Length;k++){
						TweenScale.Begin(lscs[k].gameObject,0.5f,new Vector3(0.5f,0.5f,0.5f));
						Common.AddDepthOfChilds(lscs[k].gameObject,110);
					}
					Common.AddDepthOfChilds(taitoucrtls[i].gameObject,100);
					taitoucrtls[i].rightinfo.SetActive(true);
					ctrls[i]._rightIndex = 0;
				}else{
					LoadSimpleCard[] lscs = ctrls[i].gameObject.GetComponentsInChildren<LoadSimpleCard>();
					TweenAlpha.Begin(pls[i].gameObject,0.5f,0.65f);
					TweenAlpha.Begin(bgs[i].gameObject,0.5f,0.65f);	
					TweenPosition.Begin(pls[i].gameObject,0.5f,new Vector3(30,0,0)); 
					for(int k=0;k<lscs.Length;k++){
						TweenScale.Begin(lscs[k].gameObject,0.5f,new Vector3(0.43f,0.43f,0.43f));
						Common.AddDepthOfChilds(lscs[k].gameObject,110);
					}
					Common.AddDepthOfChilds(taitoucrtls[i].gameObject,100);
					taitoucrtls[i].rightinfo.SetActive(false);
					ctrls[i]._rightIndex = 1;
				}
			}


		}
	}
}

/// <summary>
/// Plain holder for one entry. cms is stored by reference, so entries built from one list share it.
/// </summary>
public class KF_KZItemData
{
public	int lv;
public	string name;
public	int  GroupRank;   ////分组名次
public	int VictorCount;  ////胜利次数
public	int StartCount;  ////卡星
public	int TimeUsed;   ////用时
public string PersonTexName;
public bool isEnemy;
/// <summary>
/// Shown with a suffix, and only on the enemy layout.
/// </summary>
public int qu;
	public List<CardModel> cms;
public KF_KZItemData(int lv ,string name,int groupRank,int VictorCount,int startCount ,int TimeUsed ,string person,List<CardModel> cms,bool isEnemy,int qu){
	this.lv = lv;this.name = name;GroupRank = groupRank;this.VictorCount = VictorCount;StartCount = startCount;this.TimeUsed = TimeUsed;
	PersonTexName = person;
	this.cms = cms;
	this.isEnemy = isEnemy;
	this.qu = qu;
}
}
