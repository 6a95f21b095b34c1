/*
 * Shows the waiting-for-the-match panel. Show instantiates the prefab under the given anchor and
 * hands the server reply to init. init reads the title and range from rst["common"], and the end
 * time, group text and player flag from rst["waitingFight"]. The player flag chooses between the
 * player layout and the viewer layout, then a countdown runs to the end time. Both buttons only
 * forward to another scene. Awake sets the localized texts first, because it runs inside
 * Instantiate before init.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;



public class KuaFu_SYWaitingFightCtrl : MonoBehaviour

{
	#region // inspector attributes
    public UILabel titleLabel;

    public UILabel duringTimeLabel;

    public UILabel endTimeTipTitleLabel;

    public UILabel endTimeTipLabel;

	public UILabel btnFenZuLabel;

	public UILabel btnTiaoZhengLable;

	public Transform btnFenZu;

	public UILabel fenzu;
	
	public GameObject titleTxt_P;

	public GameObject contentForPlayer;

	public GameObject titleTxt_V;

	public GameObject contentForViewer;






	#endregion

	#region // controller class autowiring
	private KuaFu_ShouYeCtrl _parentCtrl;
	#endregion

	public KuaFu_SYWaitingFightCtrl()

	{
	}

	#region Unity框架函数
	void Awake()
	{
		initAwake();
	}

	void Start()

	{
	}

	void Update()
	{
	}
	#endregion

	#region 初始化
    
	private void initAwake()
	{
		btnTiaoZhengLable.text = Strings._(Strings.GroupTiaoZheng);

		
		btnFenZuLabel.text = Strings._(Strings.CheckFenzu);
		endTimeTipTitleLabel.text = Strings._(Strings.EndTime);
		TextureLoader.BeginLoad(titleTxt_P, "Language/kf_txt_tszds.png");
		TextureLoader.BeginLoad(titleTxt_V, "Language/kf_txt_tszds.png");
	}


	/// <summary>
	/// 显示跨服首页等待比赛界面
	/// </summary>
	public static void Show(KuaFu_ShouYeCtrl parentctrl, Dictionary<string, object> rst, Transform anchor)
	{
		GameObject goBg = Instantiate(Resources.Load("ScenePrefabs/KuaFu/KuaFu_SYWaitingFight")) as GameObject;
		Transform bgTransForm = goBg.transform;
		bgTransForm.parent = anchor;
		bgTransForm.localPosition = Vector3.zero;
		bgTransForm.localScale = Vector3.one;
		// init needs this component on the prefab root; without it the call below throws.
		KuaFu_SYWaitingFightCtrl bg = goBg.GetComponent<KuaFu_SYWaitingFightCtrl>();
	
		bg.init(parentctrl, rst);
	}
	private void init(KuaFu_ShouYeCtrl parentCtrl, Dictionary<string, object> rst)
	{
		this._parentCtrl = parentCtrl;
		Dictionary<string, object> waitingFight = rst["waitingFight"] as Dictionary<string, object>;
		Dictionary<string, object> common = rst["common"] as Dictionary<string, object>;
		string titleStr = common["title"].ToString();
		string duringLabelStr = common["range"].ToString();
		// Every key read here is required: a missing key or a non-integer entTime throws, and the
		// countdown then never starts.
		int endTime = int.Parse(waitingFight["entTime"].ToString());


		string groupDesc = (waitingFight["groupDesc"].ToString());
		// Only the exact string "1" marks a player. Any other value, such as "true" or "0",
		// selects the viewer layout.
		bool isPlayer = waitingFight["isPlayer"].ToString() == "1";

		if (isPlayer)
		{
			setPlayerContent(groupDesc);
		}else
		{
			setViewerContent();

		}



		titleLabel.text = titleStr;
        duringTimeLabel.text = duringLabelStr;
        endTimeTipTitleLabel.text = Strings._(Strings.EndTime);
		StartCoroutine(CountDown(endTime));
	}

	/// <summary>
	/// The player layout shifts the group button to x=220 to sit beside the shown group
	/// description.
	/// </summary>
	private void setPlayerContent(string groupDesc)
	{
		contentForPlayer.SetActive(true);
		contentForViewer.SetActive(false);

		btnFenZu.localPosition = new Vector3(220f,0f,0f);
		fenzu.text = groupDesc;



	}
	/// <summary>
	/// The viewer layout centers the group button at the local origin and clears the group text,
	/// since viewers have no group.
	/// </summary>
	private void setViewerContent()
	{
		contentForPlayer.SetActive(false);
		contentForViewer.SetActive(true);

		btnFenZu.localPosition = Vector3.zero;
		fenzu.text = string.Empty;
	}


	private IEnumerator CountDown(int time)
	{
		// This countdown is the same as in the adjustment panel: it shows the remaining seconds,
		// then one less each second, down to 0, and a negative start shows nothing.
		int _leftTime = TimeSystem.TimeSpacing (time, TimeSystem.GetInstance().ServerTime);
		while (_leftTime >= 0)
		{
			endTimeTipLabel.text = TimeSystem.ConvertToTime(_leftTime);
			_leftTime = _leftTime - 1;
			yield return new WaitForSeconds(1);
		}		


	}

	void OnClickTiaoZheng()
	{
		App.Forward(Scenes.KuaFuCardGroupEdit);
	}

	void OnClickFenzu()
	{
		App.Forward(Scenes.KuaFuFenzu);
	}
	#endregion



}
