/*
 * Builds one strip of five cards from a prefab. show parents it and, for the enemy side, turns it
 * 180 degrees about y. init then picks the card scale and draw depth from panelAlpha. _leftIndex
 * and _rightIndex record where the strip stands in a three-step rotation, which
 * KuaFu_KaiZhanItemCtrl.OnClickChange reads and advances.
 */
using System.Collections.Generic;
using UnityEngine;

public class KuaFu_KaiZhanCardItemCtrl : MonoBehaviour {
	public UIPanel panel;
	public GameObject cardAnchor1;
	public GameObject cardAnchor2;
	public GameObject cardAnchor3;
	public GameObject cardAnchor4;
	public GameObject cardAnchor5;
	public int _leftIndex;
	public int _rightIndex;
	void Start () {
	
	}
	
	void Update () {
	
	}
	public static void show(GameObject parent,List<CardModel> cms,bool isEnemy,float panelAlpha,int index=0,int leftIndex = 0){
		GameObject ctrlObj =  Instantiate (Resources.Load ("ScenePrefabs/KuaFu/kuafu_kaiZhanCardItem"))as GameObject;
		Transform tran = ctrlObj.transform;
		tran.parent = parent.transform;
		tran.localPosition = Vector3.one;
		tran.localScale = Vector3.one;
		if (isEnemy) {
			Vector3 angle = tran.localEulerAngles;
			angle.y = 180;
			tran.localEulerAngles = angle;
		}
		KuaFu_KaiZhanCardItemCtrl ctrl = ctrlObj.GetComponent<KuaFu_KaiZhanCardItemCtrl> ();
		ctrl.init (cms,isEnemy,panelAlpha,index,leftIndex);





	}

	void init(List<CardModel> cms,bool isEnemy,float panelAlpha,int rightIndex,int leftIndex){
		_leftIndex = leftIndex;
		_rightIndex = rightIndex;
		panel.alpha = panelAlpha;
		// Depth follows alpha: 1 gives 300, 0.65 gives 195 and 0.3 gives 90.
		int depth = (int)(panelAlpha*300);
	
		float cardScale=1f;
		// An alpha of exactly 1 gives scale 0.5, an alpha above 0.5 gives 0.43, and anything else
		// gives 0.38.
		if (panelAlpha == 1) {
			cardScale = 0.5f;
		}else if(panelAlpha>0.5){
			cardScale = 0.43f;
		}else{
			cardScale = 0.38f;
		}
		List<GameObject> cardAnchors =new  List<GameObject>();
		cardAnchors.Add (cardAnchor1);
		cardAnchors.Add (cardAnchor2);
		cardAnchors.Add (cardAnchor3);
		cardAnchors.Add (cardAnchor4);
		cardAnchors.Add (cardAnchor5);
		// Assumes five anchors. The list passed in needs at least five cards, and for own strips
		// it needs leftIndex*5+5.
		for (int i = 0; i < 5; i++) {
			if (isEnemy) {
				
				// Enemy cards ignore cardScale and depth and take both from rightIndex. Index 0
				// gives scale 0.5 and depth 330, and index 2 gives 0.3 and 110.
				LoadSimpleCard lsc = LoadSimpleCard.ShowSimpleCard (null,cms[i],cardAnchors [i], Vector3.zero, 0.3f+(2-rightIndex)*0.1f,(3-rightIndex)*110,false,false, true);
			}else{
				// Own strips read the list in blocks of five, so leftIndex 2 uses entries 10 to
				// 14.
				LoadSimpleCard lsc = LoadSimpleCard.ShowSimpleCard (null,cms[leftIndex*5+i],cardAnchors [i], Vector3.zero,cardScale,depth,false,false, true);

			}
		}



	}
}
