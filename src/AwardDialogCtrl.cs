/// <summary>
/// 屏幕中间显示物品的窗口
/// </summary>
using UnityEngine;
using System.Collections.Generic;

public class AwardDialogCtrl : MonoBehaviour {
	
	public delegate void OnAwardDialogClose();

	public GameObject title;
	public GameObject AwardItemsAnchor;
	public GameObject awardEffect;
	public GameObject effectBehind;
	public UILabel previewLabel;
	public UILabel descLabel;
	private static OnAwardDialogClose _onAwardDialogClose;

	void Awake(){

	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// With forDrag the drag-preview overload is used with maxCount as the row width; otherwise the
	/// standard preview is shown with 4 per row.
	/// </summary>
	public static void ShowPreview(List<AwardData> awards, bool forDrag = false, int maxCount = 5)
	{
		if (forDrag)
		{
			ShowPreview(awards, null, true, Strings._(Strings.AwardPreview, true), 4, maxCount);
		}
		else
		{
			ShowPreview(awards, null, Strings._(Strings.AwardPreview, true), 4);
		}
	}

	public static void ShowPreview(List<AwardData> awards, OnAwardDialogClose f, string title_, int xCount = 4)
	{
		// The close callback is static, so every Show or ShowPreview call replaces the one stored
		// by the previous call; with a null or empty list it fires at once and no dialog is
		// opened.
		_onAwardDialogClose = f;
		if (awards == null || awards.Count == 0)
		{
			if (_onAwardDialogClose != null){
				_onAwardDialogClose();
			}
			return;
		}
		// The preview frame does not close on a frame click and plays no effect; items are laid
		// out 4 per row with 110 spacing.
		CommonDialogFrameCtrl fCtrl = CommonDialogFrameCtrl.ShowFrame("ScenePrefabs/LoginAward/AwardDialogPreview", 0.6f, 600);
		fCtrl.closeWhenClickFrame = false;
		AwardDialogCtrl awardDialog = fCtrl.GetComponentInChildren<AwardDialogCtrl>();
		fCtrl.onClose = awardDialog.OnFrameClose;
		if (!string.IsNullOrEmpty(title_))
		{
			awardDialog.previewLabel.text = title_;
		}
		awardDialog.ShowItems(awards, xCount, false, 4, 110);
	}

	public static void Show(List<AwardData> awards,OnAwardDialogClose f, string title_, int xCount = 4, string desc = ""){
		_onAwardDialogClose = f;
		if(awards == null || awards.Count == 0){
			if(_onAwardDialogClose != null){
				_onAwardDialogClose();
			}
			return ;
		}
		CommonDialogFrameCtrl fCtrl = CommonDialogFrameCtrl.ShowFrameWithoutCommonBg("ScenePrefabs/LoginAward/AwardDialog",1f,600);
		// Unlike the previews, this dialog closes on a frame click, plays the scale-in animation
		// and plays the award effect, with xCount items per row.
		fCtrl.closeWhenClickFrame = true;
		AwardDialogCtrl awardDialog = fCtrl.GetComponentInChildren<AwardDialogCtrl>();
		fCtrl.onClose = awardDialog.OnFrameClose;

		fCtrl.playScaleShow();
		awardDialog.descLabel.text = desc;
		awardDialog.ShowItems(awards,xCount,true,xCount);
	}

	/// <summary>
	/// 拖动完成拼图后显示
	/// </summary>
	/// <param name="awards"></param>
	/// <param name="f"></param>
	/// <param name="forDrag"></param>
	/// <param name="title_"></param>
	/// <param name="xCount"></param>
	public static void ShowPreview(List<AwardData> awards, OnAwardDialogClose f, bool forDrag, string title_, int xCount = 4, int maxCount = 4)
	{
		_onAwardDialogClose = f;
		// xCount is replaced by maxCount here, so the row width always comes from maxCount.
		xCount = maxCount;
		if (awards == null || awards.Count == 0)
		{
			if (_onAwardDialogClose != null){
				_onAwardDialogClose();
			}
			return;
		}
		CommonDialogFrameCtrl fCtrl = CommonDialogFrameCtrl.ShowFrame("ScenePrefabs/LoginAward/AwardDialogPreviewDrag", 0.6f, 600);
		fCtrl.closeWhenClickFrame = false;
		AwardDialogCtrl awardDialog = fCtrl.GetComponentInChildren<AwardDialogCtrl>();
		fCtrl.onClose = awardDialog.OnFrameClose;
		if (!string.IsNullOrEmpty(title_))
		{
			awardDialog.previewLabel.text = title_;
		}
		awardDialog.ShowItems(awards, xCount, false, xCount, 110);
	}
	
	private void ShowItems(List<AwardData> awards,int xCount,
	                       bool isPlayEffect = true, int maxPerLine = 5, int interX = 120){
		int interY = 120;
		float scale = 1f;
		// Items shrink to 0.8 only when they overflow one row, e.g. 6 awards with maxPerLine 4
		// give scale 0.8, while 4 awards stay at 1.
		if(awards.Count <= maxPerLine){
			scale = 1f;
		}else if(awards.Count > maxPerLine){
			scale = 0.8f;
		}
		int addDepth = Common.GetMaxDepthOfChilds(gameObject);
		AwardItemUICtrl.ShowGrid(awards,
		                         AwardItemsAnchor,
		                         maxPerLine,
		                         interX,
		                         interY,
		                         addDepth,
		                         scale, true, "Default");

		if(isPlayEffect){
			EffectController ec = awardEffect.GetComponent<EffectController>();
			if (ec != null)
			{
				ec.Play();
			}
		}
	}

	/// <summary>
	/// Registered as the frame's onClose, so the stored callback runs whenever the dialog closes.
	/// </summary>
	public bool OnFrameClose(){
		if(_onAwardDialogClose != null){
			_onAwardDialogClose();
		}
		return true;
	}
}
