/*
 * Shows one shared pop-up dialog with a title, a message, and either an OK/Cancel pair or a second
 * two-button row with custom labels. GetInstance builds the dialog from a prefab under the "Panel"
 * object on first use. Show fills the labels, stores the callbacks and plays a bounce-in. Each
 * button click deactivates the dialog before it runs the callback stored by the latest Show. The
 * background mask closes the dialog only when it was shown as non-modal.
 */
using UnityEngine;

public class AlertBox : MonoBehaviour 
{
	#region FindChildrens
	public GameObject Mask;
	public GameObject BtnOk;
	public GameObject BtnCancel;
	public GameObject TopBarBg;
	
	public UILabel title;
	public UILabel labelTitle;
	public UILabel labelContent;
	public UILabel labelBtn;
	#endregion
	
	#region my variables
	// 回调
	public OnOk onOk;
	/// <summary>
	/// Run by Hide, so it fires for the Cancel button and for a mask click on a non-modal dialog,
	/// but not for OK.
	/// </summary>
	public OnCancel onCancel;
	/// <summary>
	/// Run only by the No button of the type 2 row, and Show replaces it only when type is 2.
	/// </summary>
	public OnCancel onOkCancelType2;
	
 	public delegate void OnOk();
	public delegate void OnCancel();
	/// <summary>
	/// When true, mask clicks are ignored, so only the buttons can close the dialog.
	/// </summary>
	private bool _isModal = true;
	
	public GameObject btnType1Go;
	public GameObject btnType2Go;
	public GameObject btnType2Certain;
	public GameObject btnType2Cancel;
	
	public UILabel btnType2CertainLabel;
	public UILabel btnType2CancelLabel;
	#endregion

	#region Singleton
	static AlertBox _instance = null;
	#endregion
	#region unity functions
	void Awake()
	{
		title.text = Strings.Tip;
		// Handlers are wired once here. The type 2 confirm button shares OnBtnClickOk, so both OK
		// buttons run onOk.
		UIEventListener.Get(BtnOk).onClick = OnBtnClickOk;
		UIEventListener.Get(BtnCancel).onClick = OnBtnClickCancel;
		UIEventListener.Get(btnType2Certain).onClick = OnBtnClickOk;
		UIEventListener.Get(btnType2Cancel).onClick = OnBtnClickNo;
		UIEventListener.Get(Mask).onClick = OnBtnClickMask;
		labelBtn.text = Strings.topOkBtnLable;
	}
	void Update () {
	
	}
	#endregion
	
	#region public utilization 
	public static AlertBox GetInstance()
	{
		// Created lazily and kept, so later calls reuse the same object even while it is inactive,
		// and Show reactivates it.
		if ( _instance == null )
		{
			GameObject go = Instantiate(Resources.Load("ScenePrefabs/Common/AlertBox") ) as GameObject;
			Transform goTrans = go.transform;
			goTrans.parent = ObjectManage.GetBaseObject("Panel").transform;
			goTrans.localPosition = Vector3.zero;
			goTrans.localScale = Vector3.one;
			
			_instance = go.GetComponent<AlertBox>();
		}
		return _instance;
	}
	
	// show the alert window
	public void Show(string msg, string title, bool showOk, bool showCancel, bool isModal, OnOk fOnOk, OnCancel fOnCancel,string layer = "Default",int type=1,string btnOkLabel="",string btnCancelLabel="",OnCancel fOnCancelType2 =null,bool isShowTop = true)
	{
		this.gameObject.SetActive(true);
		
		onOk = fOnOk;
		onCancel = fOnCancel;
		this.labelTitle.text = title;
		this.labelContent.text = msg;
		BtnOk.SetActive(showOk);
		BtnCancel.SetActive(showCancel);
		_isModal = isModal;
		
		this.TopBarBg.SetActive(isShowTop);
		RemoveOldAlert();
        PlayeAnim();
		try
		{
			// Text holding a newline after wrapping is left-aligned, while single-line text is
			// centered. If reading processedText throws, the error is logged and the pivot is left
			// as it was.
			if (labelContent.processedText.Contains("\n"))
			{
				labelContent.pivot = UIWidget.Pivot.Left;
			}
			else
			{
				labelContent.pivot = UIWidget.Pivot.Center;
			}
		}
		catch(System.Exception ex)
		{
			Debug.LogError("接入泰奇SDK时，发现processedText内部报空！");
			Debug.LogError(ex.StackTrace);
		}
		
		// The layer is changed only for a non-default layer name.
		if(layer != "Default")
		{
			Common.ChangeLayerTo(this.transform,layer);
		}
		
		// Any type other than 1 or 2 leaves both button rows as they were.
		if(type == 1)
		{
			btnType1Go.SetActive(true);
			btnType2Go.SetActive(false);
		}
		else if(type == 2)
		{
			btnType1Go.SetActive(false);
			btnType2Go.SetActive(true);
			
			btnType2CertainLabel.text = btnOkLabel;
			btnType2CancelLabel.text = btnCancelLabel;
			
			onOkCancelType2 = fOnCancelType2;
		}
	}
    #endregion

    #region 动画
    void PlayeAnim()
    {
        // Halves the current scale and then tweens back to one over 0.3 seconds with a bounce; for
        // example, a 1x dialog starts at 0.5x.
        transform.localScale *= 0.5f;
        TweenScale templete = TweenScale.Begin(this.gameObject, 0.3f, Vector3.one);
        templete.method = UITweener.Method.BounceIn;
        templete.style = UITweener.Style.Once;
    }
    #endregion
	private void RemoveOldAlert()
	{
		// Clears the contents of the object marked "Dialog", if there is one, before the new alert
		// appears.
		GameObject go = ObjectManage.GetMarkObject("Dialog");
		if ( go != null )
		{
			Common.ClearAllOldContents(go.transform);
		}
	}
	// close the alert window
	public void Hide()
	{
		// Deactivates first and then runs onCancel, so a callback that calls Show again can
		// reactivate the dialog.
		this.gameObject.SetActive(false);
		if ( onCancel != null )
		{
			onCancel();
		}
	}
	// ===========================click events===========================
	void OnBtnClickOk(GameObject go)
	{
		this.gameObject.SetActive(false);
		if ( onOk != null )
		{
			onOk();
		}
	}
	
	void OnBtnClickNo(GameObject go)
	{
		this.gameObject.SetActive(false);
		if ( onOkCancelType2 != null )
		{
			onOkCancelType2();
		}
	}
	
	void OnBtnClickCancel(GameObject go)
	{
		this.Hide();
	}
	
	void OnBtnClickMask(GameObject go)
	{
		
		if(_isModal)
		{
			return;
		}
		this.Hide();
	}
}
