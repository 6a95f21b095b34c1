/*
 * Start builds one own entry and a list of opponents, then show spawns an item under left for the
 * own entry. It also spawns one item under anchor1 to anchor3 for each opponent, passing its list
 * position, which sets that opponent's depth and alpha. The rule button opens a dialog prefab, and
 * the return button calls App.ReturnScene.
 */
using System.Collections.Generic;
using UnityEngine;
public class KuaFu_KaiZhanCtrl : MonoBehaviour {
	public GameObject left;
	public GameObject right;
	public GameObject anchor1;
	public GameObject anchor2;
	public GameObject anchor3;

	public UILabel fight;
	public UILabel group;
	public UILabel desc;
	KF_KZItemData dataLeft;
	List<KF_KZItemData> dataRight;
	void Start () {
		getData ();
		show ();
	}
	
	void Update () {
	}

	void getData(){
		List<CardModel> cms = new List<CardModel> ();
		// Fifteen cards make three blocks of five, one block for each of the three strips the own
		// entry shows.
		for(int i=0;i<15;i++){
			cms.Add(new CardModel().InitLibCard(i+1,0));
		}
		dataLeft = new KF_KZItemData (55, "Vitens", 2, 3, 4, 200, "king_p_1", cms,false,3);
		dataRight = new List<KF_KZItemData> (); 
			dataRight.Add(new KF_KZItemData (44, "hh", 3, 4, 5, 100, "king_p_4", cms,true,4));
			dataRight.Add(new KF_KZItemData (22, "test1", 1, 3, 2, 1220, "king_p_1", cms,true,1));
		dataRight.Add(new KF_KZItemData (11, "test12", 4, 4, 5, 120, "king_p_2", cms,true,2));

	}

	void show(){
		KuaFu_KaiZhanItemCtrl.show (left.transform, dataLeft,0);

		List<GameObject> anchors = new List<GameObject>();
		anchors.Add (anchor1);
		anchors.Add (anchor2);
		anchors.Add (anchor3);
		// Only three anchors exist, so a fourth opponent would index past the list.
		for (int i = 0; i < dataRight.Count; i++) {
			KuaFu_KaiZhanItemCtrl.show (anchors [i].transform, dataRight [i],i);
		}
	}
	public void OnClickFight(){
		Debug.LogError ("onClickFight");
	}

	public void OnClickRule(){
		Debug.LogError ("OnCLickRule");

		CommonDialogFrameCtrl ctrl = CommonDialogFrameCtrl.ShowFrameWithoutCommonBg ("ScenePrefabs/KuaFu/KuaFu_GuiZe",1f,550);
	}
	public void OnClickReturn(){
		Debug.LogError ("onClickReturn");
		App.ReturnScene ();
	}

}
