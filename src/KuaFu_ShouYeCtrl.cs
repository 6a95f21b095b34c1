/*
 * Runs the cross-server home page. Show instantiates it under an anchor, and Init sends the main
 * RPC. The reply's stage sets the progress checkboxes and the waiting marker. The reply's status
 * picks which sub-panel to create under dynamicContentAnchor, and that panel gets the same reply
 * dictionary and this controller.
 */
using UnityEngine;


using System.Collections.Generic;



public class KuaFu_ShouYeCtrl : MonoBehaviour

{
	#region // inspector attributes
	
	/// <summary>
	/// In Awake, the comma-separated titles fill every label except the last in order. Label index
	/// 6 always gets the waiting text, so the array needs at least 7 labels and the title string
	/// enough entries for the loop.
	/// </summary>
	public UILabel[] optionProcessLabel;

	public UICheckbox[] optionProgress;

	public Transform dynamicContentAnchor;
	

	#endregion

	#region // local enum values
	
	public enum KFShouYeType
	{
		NotBaoMing = 0,
		BaoMingSuccess =1,
		BaoMingJingPai = 2,
		WaitingFighting = 3,
		Fighting = 4
	}

	public enum KFProGress
	{
		BaoMing = 0,
		WaitingStageFirst = 1,
		StageFirst = 2,
		WaitingStageSecond = 3,
		StageSecond= 4,
		WaitingStageThird = 5,
		StageThird = 6,
		WaitingStageFour = 7,
		StageFour = 8,
		WaitingJueSai = 9,
		JueSai= 10
	}



	#endregion

	#region // controller class autowiring
	private KuaFuMainCtrl _parentCtrl;
	#endregion
	/// <summary>
	/// Local positions for the waiting marker, one per gap between the five match stages, indexed 0
	/// to 4 by SetProgress.
	/// </summary>
	private Vector3 []waitSymbolVecs = {
		new Vector3(55,0,0),
		new Vector3(165,0,0),
		new Vector3(275,0,0),
		new Vector3(380,0,0),
		new Vector3(495,0,0),
	};
	public KuaFu_ShouYeCtrl()

	{
	}

	#region Unity框架函数

    public static bool IsNeedShowJingPaiFrame = false;

    void Awake()
	{
		string[] progressTitles = Strings._(Strings.KuaFuPeocessTitles).Split (new char[]{','});
		for (int i = 0; i < optionProcessLabel.Length - 1; i++)
		{
			optionProcessLabel [i].text = progressTitles [i];
		}
		optionProcessLabel [6].text = Strings._(Strings.Waiting);
	}

	void Start()

	{
    }
    
    void Update()
	{}
	#endregion

	#region 初始化
    

	/// <summary>
	/// 显示跨服首页界面
	/// </summary>
	public static void Show(KuaFuMainCtrl parentCtrl, Transform anchor)
	{
		// The prefab's root must carry this component; Init then starts the request at once.
		GameObject goBg = Instantiate(Resources.Load("ScenePrefabs/KuaFu/KuaFu_ShouYe")) as GameObject;
		Transform bgTransForm = goBg.transform;
		bgTransForm.parent = anchor;
		bgTransForm.localPosition = Vector3.zero;
		bgTransForm.localScale = Vector3.one;
		KuaFu_ShouYeCtrl bg = goBg.GetComponent<KuaFu_ShouYeCtrl>();
		bg.Init(parentCtrl);
	}
	private void Init(KuaFuMainCtrl parentCtrl)
	{
		_parentCtrl = parentCtrl;
		requestAndInit();
	}

	private void requestAndInit()
	{

		DataHelper.Rpc("logic_cross_main.on_main", null,(string m, Dictionary<string, object> rst)=>
		{
			// The reply must contain common, stage and status. A missing key throws inside the
			// callback, and no panel is shown.
			Dictionary<string, object> common = rst["common"] as Dictionary<string, object>;
			analysisCommonInfo(common);
			// The status the server sends picks the panel.
			KFShouYeType type = (KFShouYeType)analysisUiType(rst);

			// Status 0 to 4 maps to sign-up, signed up, bidding, waiting and fighting. Any other
			// value creates no panel.
			if (type == KFShouYeType.NotBaoMing)
			{
				KuaFu_SYBaoMinCtrl.Show(this, rst, dynamicContentAnchor);
			}else if (type == KFShouYeType.BaoMingSuccess)
			{
				KuaFu_SYTiaoZhengCtrl.Show(this, rst, dynamicContentAnchor);
            }
            else if (type == KFShouYeType.BaoMingJingPai)
            {
                KuaFu_SYJingPaiCtrl.Show(this, rst, dynamicContentAnchor);
            }
            else if (type == KFShouYeType.WaitingFighting)
            {
                KuaFu_SYWaitingFightCtrl.Show(this, rst, dynamicContentAnchor);
                    
            }
            else if(type == KFShouYeType.Fighting)
            {
                KuaFu_SYFightingCtrl.Show(this, rst, dynamicContentAnchor);

            }
	
			//跨服的界面元素太多，下面都生成界面会消耗资源。服务器 让你对应请求的协议 需要显示什么界面 有什么界面元素
		});
	}



	private void analysisCommonInfo(Dictionary<string, object> rst)
	{
		string titleStr = rst["title"].ToString();

		string duringLabelStr = rst["range"].ToString();
		Dictionary<string, object> servers = rst["servers"] as Dictionary<string, object>;
	}



	private int analysisUiType(Dictionary<string, object> rst)
	{
		int stage = int.Parse(rst["stage"].ToString());
		int status = int.Parse(rst["status"].ToString());

		// Battle stages are even: stage 2n checks box n and hides the marker, so stage 10 checks
		// box 5. Waiting stages are odd: stage 2n+1 checks box 6 and puts the marker at position
		// n, so stage 5 uses (275,0,0). An unknown stage changes nothing.
		switch((KFProGress)stage)
		{
		case KFProGress.BaoMing:
			SetProgress(0, -1);
			break;
		case KFProGress.WaitingStageFirst:
			SetProgress(6, 0);
			break;
		case KFProGress.StageFirst:
			SetProgress(1, -1);
			break;
		case KFProGress.WaitingStageSecond:
			SetProgress(6, 1);
			break;
		case KFProGress.StageSecond:
			SetProgress(2, -1);
			break;
		case KFProGress.WaitingStageThird:
			SetProgress(6, 2);
			break;
		case KFProGress.StageThird:
			SetProgress(3, -1);
			break;
		case KFProGress.WaitingStageFour:
			SetProgress(6, 3);
			break;
		case KFProGress.StageFour:
			SetProgress(4, -1);
			break;
		case KFProGress.WaitingJueSai:
			SetProgress(6, 4);
			break;
		case KFProGress.JueSai:
			SetProgress(5, -1);
			break;
		}
		return status;
	}

	/// <summary>
	/// 进度条由5个、waitingSymbol等待符号有5个，waitindSymbol绕5进度条一周
	/// </summary>
	/// <param name="checkedProgressNum">进度类型报名、赛制1~8、决赛</param>
	/// <param name="waitingSymbolPosIndex">等待符号位置类型0~4</param>
	private void SetProgress(int checkedProgressNum, int waitingSymbolPosIndex )
	{

		

		// Index -1 hides the marker; any other value must be 0 to 4 to index waitSymbolVecs.
		if (waitingSymbolPosIndex != -1)
		{
			
			optionProgress[6].gameObject.SetActive(true);
			optionProgress[6].transform.localPosition = waitSymbolVecs[waitingSymbolPosIndex];
		}else
		{
			optionProgress[6].gameObject.SetActive(false);
		}
		
		// This only checks the given box. No other box is unchecked here.
		optionProgress[checkedProgressNum].isChecked = true;
	}
	#endregion



}
