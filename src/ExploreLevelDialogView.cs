/*
 * Parents the dialog under the shared Panel object on wake, then loads a person image into people
 * and fades it in.
 */
using UnityEngine;

public class ExploreLevelDialogView :  BaseUIView {

	public UITexture people;
	
	void Awake(){
		base.Awake();
		transform.parent = ObjectManage.GetBaseObject(typeof(GlobalConfigVar.BaseObjName).GetEnumName(GlobalConfigVar.BaseObjName.Panel)).transform;
		// Negates this view type's configured Z start, so a start of 10 gives a local Z of -10.
		transform.localPosition = new Vector3(0,0,dicConfigZStart[configViewType] * -1);
		transform.localScale = Vector3.one;
	}

	// Use this for initialization
	void Start () {
		TextureLoader.BeginLoad (people.gameObject, "Persons/person_4.png", (rst) => {
			if(rst.gameObject != null){
				// Setting alpha to 0 first makes the 0.4-second tween fade in from transparent.
				TweenAlpha.Begin(rst.gameObject, 0f,0f);
				TweenAlpha.Begin(rst.gameObject, 0.4f,1f);
			}
		}, false, false, string.Empty);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Show(){
		gameObject.SetActive (true);
	}
}
