/*
 * Shows an extra-gain dialog that lists awards as a grid, as large card or debris tiles, or as a
 * box view built by FinallyBoxAwardCtrl. Show stores a static close callback; with a null or empty
 * list it calls that callback at once and opens nothing. Otherwise it opens the frame with a
 * left-to-right reveal and routes frame closing to OnFrameClose. The most recently awoken instance
 * is reachable through inst until an instance is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 屏幕中间显示物品的窗口
/// </summary>

public class AwardElseDialogCtrl : MonoBehaviour {
	public GameObject title;
	public GameObject AwardItemsAnchor;
	public UILabel desc;
	public GameObject bg;

	private static AwardElseDialogCtrl _inst;
	public static AwardElseDialogCtrl inst{
		get{
			return _inst;
		}
	}

	private static CallBackVoid _onAwardDialogClose;
	private CommonDialogFrameCtrl _frameCtrl;
	public GameObject ColorEggBox;
	/// <summary>
	/// With several instances the last Awake wins, and destroying any instance clears inst.
	/// </summary>
	void Awake(){
		_inst = this;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	void OnDestroy(){
		_inst = null;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public static void Show(List<AwardData> awards,CallBackVoid f, bool isShowBigAward = false, string desc = ""){
		// The short overload uses the ExtreGain title and 2 items per row.
		Show(awards,f,Strings._(Strings.ExtreGain,true),2, false, isShowBigAward, desc);
	}
	
	public static void Show(List<AwardData> awards,CallBackVoid f, string title_, int num, bool isBox = false, bool isShowBigAward = false, string desc = ""){
		_onAwardDialogClose = f;
		if(awards == null || awards.Count == 0){
			if(_onAwardDialogClose != null){
				_onAwardDialogClose();
			}
			return ;
		}
		CommonDialogFrameCtrl fCtrl = CommonDialogFrameCtrl.ShowFrameWithoutCommonBg("ScenePrefabs/LoginAward/AwardDialogElse",1f,380);
		fCtrl.playShowGradual(ShowGradual.enumDir.Horizon_LeftBegin, 0.2f);
		fCtrl.closeWhenClickFrame = true;
		AwardElseDialogCtrl awardDialog = fCtrl.GetComponentInChildren<AwardElseDialogCtrl>();
		fCtrl.onClose = awardDialog.OnFrameClose;
		if(!string.IsNullOrEmpty(title_)){
			awardDialog.title.GetComponent<UILabel>().text = title_;
		}else{
			awardDialog.title.GetComponent<UILabel>().text = string.Empty;
		}
		

		
		awardDialog.desc.text = desc;
		awardDialog.ShowItems(fCtrl,awards,num, isBox, isShowBigAward);
	}
	
	private void ShowItems(CommonDialogFrameCtrl frame,List<AwardData> awards,int num, bool isBox = false, bool isShowBigAward = false){
		_frameCtrl = frame;
		// isBox takes precedence, so isShowBigAward only matters when isBox is false.
		if(!isBox){
			if(isShowBigAward){
				ShowBigAward(awards,AwardItemsAnchor.transform,1.2f,210,Common.GetMaxDepthOfChilds(gameObject));
			}else {
				AwardItemUICtrl.ShowGrid(awards,
			                         AwardItemsAnchor,
			                         num,
			                         120,
			                         100,
			                         Common.GetMaxDepthOfChilds(gameObject),
			                         0.8f, true, "Default", AwardItemType.TypeDefault, true);
			}
		}else{
			ColorEggBox = FinallyBoxAwardCtrl.Show(awards,AwardItemsAnchor.transform,Vector3.zero,Common.GetMaxDepthOfChilds(bg), this);
		}
	}
	
	private void ShowBigAward(List<AwardData> awards,Transform anchor,float scale,int interX,int addDepth){
		Vector2 itemSize = new Vector2(192f, 272f);
		// The dialog itself is moved up by 60 on every call.
		transform.localPosition += new Vector3(0, 60f, 0);
		int num = awards.Count;
		// Tiles are centred on the anchor, e.g. 3 awards with interX 210 give allWidth 612 and x
		// positions -210, 0 and 210, each at y -136.
		float allWidth = itemSize.x + (num - 1) * interX;
		for(int i = 0;i < num;i++){
			Vector3 position = new Vector3((itemSize.x / 2f) + interX * i,0,0) - new Vector3(0, itemSize.y / 2f, 0); //第一个坐标 - 自身尺寸的一半
			position += new Vector3(-allWidth / 2f,0,0); //左起始坐标
			
			AwardData award = awards[i];
			GameObject awardGO = null;
			// Awards carrying a card are shown as a card, and all others as a debris tile.
			if(award.card != null){
				awardGO = LoadCard.ShowCard(null, award.card, anchor.gameObject, position, scale, addDepth, true, true, false, null, false, "Default");
			}else {
				awardGO = DebrisShopBgCtrl.Show(award, anchor, scale, addDepth, position, "Default");
			}
		}
	}
	
	public void DestroyThis(){
		// Needs ShowItems to have run first, because that is where _frameCtrl is assigned.
		_frameCtrl.DestoryDialog();
	}
	
	public bool OnFrameClose(){
		if(_onAwardDialogClose != null){
			_onAwardDialogClose();
		}
		return true;
	}
}
