/*
 * Runs an activation-code dialog with a text input, a get button and an activate button, inside a
 * CommonDialogFrameCtrl frame that GetInstance creates. Show fills the texts and stores the
 * callbacks. The activate button passes the input on only after a number-or-letter check. Closing
 * the frame runs the stored close callback, and DestroyThis removes the frame.
 */
using UnityEngine;

public class activeAlert : MonoBehaviour
{
	#region FindChildrens
	public UIImageButton getBtn;
	public UILabel title;
	public UILabel ActiveReceive;
	public UILabel ActiveActivation;
	public UIImageButton activeBtn;
	public UIInput input;
	public UILabel hint;
	public UILabel hinttitle;
	
	#endregion
	
	#region my variables
	public delegate void OnGet();
	public OnGet onGet;
	public delegate void OnActive(string sInput);
	public OnActive onActive;
	private CallBackVoid _onClose;
	private CommonDialogFrameCtrl _frameCtrl;
	#endregion

	#region Singleton
	
	static activeAlert _instance = null;
	
	public static activeAlert inst{
		get{
			return _instance;	
		}
	}
	#endregion
	#region unity functions
	/// <summary>
	/// Runs on the first frame the object is active, so labels and click handlers are set after
	/// GetInstance has created and shown the frame.
	/// </summary>
	void Start ()
	{
		ActiveReceive.text = Strings._(Strings.ActiveReceive);
		ActiveActivation.text = Strings._(Strings.ActiveActivation);
		
		UIEventListener.Get(getBtn.gameObject).onClick = OnBtnClickGet;
		UIEventListener.Get(activeBtn.gameObject).onClick = OnBtnClickActive;
	}
	#endregion
	#region  public methods
	
	public static activeAlert GetInstance()
	{
		// Unity's bool check also treats a destroyed instance as missing, so a new frame is built
		// after DestroyThis.
		if(!_instance)
		{
			CommonDialogFrameCtrl frame = CommonDialogFrameCtrl.ShowFrame("ScenePrefabs/Common/activateAlert",0.5f,700,false,0.0f,0.0f,0.0f);
			frame.closeWhenClickFrame = false;
			frame.canClose = true;
			frame.onClose = OnBtnClickClose;
			frame.playShowGradual(ShowGradual.enumDir.Vertical_TopBegin,0.3f);
			_instance = frame.GetComponentInChildren<activeAlert>();
			_instance._frameCtrl = frame;
		}
		return _instance;
	}
	
	public void Show(string titleValue,string reminder, string remianderUpInput,OnGet onget , OnActive onactive,CallBackVoid onClose)
	{
		this.gameObject.SetActive(true);
		hinttitle.text = remianderUpInput;
		title.text = titleValue;
		hint.text = reminder;
		
		
		
		onGet = onget;
		onActive = onactive;
		_onClose = onClose;
	}
	#endregion

	#region events
	void OnBtnClickActive(GameObject go)
	{
		// Invalid input shows a mini alert, and the activate callback is skipped.
		if(!Common.JudgeNumberAndChar(input.text))
		{
			AlertManager.ShowMini(Strings._(Strings.InputOnlyNumberOrChar));
			return;
		}
		
		if(onActive != null)
		{
			onActive(input.text);
		}
	}	

	void OnBtnClickGet(GameObject go)
	{
		if(onGet != null)
		{
			onGet();
		}
	}
	
	static private bool OnBtnClickClose()
	{
		GetInstance().CloseDialog();
		return true;
	}

	/// <summary>
	/// Only runs the close callback; DestroyThis is what removes the frame.
	/// </summary>
	public void CloseDialog()
	{
		if(_onClose != null)
		{
			_onClose();
		}
	}

	public void DestroyThis()
	{
		_frameCtrl.DestoryDialog();
	}
	#endregion
	// Update is called once per frame
	void Update () 
	{
	
	}
}
