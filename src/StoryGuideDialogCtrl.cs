using UnityEngine;

/// <summary>
/// The tutorial's pointer. The guide calls do nothing while no guide dialog is open.
/// </summary>
public class StoryGuideDialogCtrl : MonoBehaviour
{
	public class GuideData
	{
		public int guideId;
		public int step;
		public bool isDrag;
		public GameObject target;
	}

	static StoryGuideDialogCtrl _inst = null;

	public GuideData CurData = new GuideData();

	void Awake()
	{
		_inst = this;
	}

	void OnDestroy()
	{
		_inst = null;
	}

	public static StoryGuideDialogCtrl GetExistInstance()
	{
		return _inst;
	}

	/// <summary>
	/// When the open guide is at the step before this one, points at the target for this step.
	/// </summary>
	public static void JudgeAndShowNext(int guideId, int step, GameObject target, CallBackVoid onDone = null, bool isDrag = false)
	{
		if (_inst == null || _inst.CurData.guideId != guideId || _inst.CurData.step != step - 1)
		{
			return;
		}
		_inst.CurData.step = step;
		_inst.CurData.target = target;
		_inst.CurData.isDrag = isDrag;
	}

	public static void JudgeAndShowNextWithSide(int guideId, int step, GameObject target, UIAnchor.Side side, CallBackVoid onDone = null, bool isDrag = false)
	{
		JudgeAndShowNext(guideId, step, target, onDone, isDrag);
	}

	/// <summary>
	/// Ends the open guide.
	/// </summary>
	public static void JudgeAndInterruptGuide()
	{
		if (_inst != null)
		{
			Destroy(_inst.gameObject);
		}
	}
}
