/*
 * Shows the panel for a player whose sign-up succeeded. Show instantiates the prefab under the
 * given anchor and passes the server reply to init. init fills the title and time range from
 * rst["common"] and starts a once-per-second countdown toward rst["selected"]["entTime"]. Awake
 * runs during Instantiate, so the localized button text and title image are set before init writes
 * the reply data.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;



public class KuaFu_SYTiaoZhengCtrl : MonoBehaviour

{
	#region // inspector attributes
	public GameObject titleTxt;

	public UILabel btnLable;

	public UILabel titleLabel;

	public UILabel duringTimeLabel;

	public UILabel endTimeTipTitleLabel;

	public UILabel endTimeTipLabel;

	#endregion

	#region // controller class autowiring
	private KuaFu_ShouYeCtrl _parentCtrl;
	#endregion

	public KuaFu_SYTiaoZhengCtrl()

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
		btnLable.text = Strings._(Strings.GroupTiaoZheng);
		TextureLoader.BeginLoad(titleTxt, "Language/kf_txt_tszds.png");
	}


	/// <summary>
	/// 显示跨服首页调整界面
	/// </summary>
	public static void Show(KuaFu_ShouYeCtrl parentctrl, Dictionary<string, object> rst, Transform anchor)
	{
		// The prefab's root must carry this component, or GetComponent returns null and the init
		// call fails.
		GameObject goBg = Instantiate(Resources.Load("ScenePrefabs/KuaFu/KuaFu_SYTiaoZheng")) as GameObject;
		Transform bgTransForm = goBg.transform;
		bgTransForm.parent = anchor;
		bgTransForm.localPosition = Vector3.zero;
		bgTransForm.localScale = Vector3.one;
		KuaFu_SYTiaoZhengCtrl bg = goBg.GetComponent<KuaFu_SYTiaoZhengCtrl>();
	
		bg.init(parentctrl, rst);
	}
	private void init(KuaFu_ShouYeCtrl parentCtrl, Dictionary<string, object> rst)
	{
		this._parentCtrl = parentCtrl;
		// Both sub-dictionaries and every key read below must be present, and entTime must parse
		// as an int; otherwise init throws before any label is set.
		Dictionary<string, object> selected = rst["selected"] as Dictionary<string, object>;
		Dictionary<string, object> common = rst["common"] as Dictionary<string, object>;
		string titleStr = common["title"].ToString();
		string duringLabelStr = common["range"].ToString();
		int endTime = int.Parse(selected["entTime"].ToString());
		titleLabel.text = titleStr;
		duringTimeLabel.text = duringLabelStr;
		endTimeTipTitleLabel.text = Strings._(Strings.EndTime);
		StartCoroutine(CountDown(endTime));
	}
	private IEnumerator CountDown(int time)
	{
		// The remaining seconds come from TimeSpacing on the end time and the server time. The
		// loop shows the value, then subtracts one each second until it has shown 0. A start of 3
		// displays 3, 2, 1, 0, and a negative start displays nothing.
		int _leftTime = TimeSystem.TimeSpacing (time, TimeSystem.GetInstance().ServerTime);
		while (_leftTime >= 0)
		{
			endTimeTipLabel.text = TimeSystem.ConvertToTime(_leftTime);
			_leftTime = _leftTime - 1;
			yield return new WaitForSeconds(1);
		}		


	}

	void OnClickCheckGroup()
	{
		App.Forward(Scenes.KuaFuCardGroupEdit);
	}
	#endregion



}
