using UnityEngine;

/// <summary>
/// The frame most dialogs open in: a mask, an optional common background and a close button around
/// the content prefab it loads.
/// </summary>
public class CommonDialogFrameCtrl : MonoBehaviour
{
	public GameObject mask;
	public GameObject bg;
	public GameObject btnClose;
	public GameObject content;

	/// <summary>
	/// Asked before closing; answering false keeps the dialog open.
	/// </summary>
	public delegate bool OnClose();
	public OnClose onClose;

	public bool canClose = true;
	public bool closeWhenClickFrame = true;
	public bool canClickMaskClose = true;

	void Awake()
	{
		UIEventListener.Get(mask).onClick = OnClickMask;
		UIEventListener.Get(btnClose).onClick = delegate(GameObject go) { OnClickClose(); };
	}

	public static CommonDialogFrameCtrl ShowFrame(string contentPath, float scale = 1f, int addDepth = 0, bool closeWhenClickFrame = true, float x = 0f, float y = 0f, float z = 0f)
	{
		return Show("ScenePrefabs/Common/CommonDialogFrame", contentPath, scale, addDepth, closeWhenClickFrame, new Vector3(x, y, z), true);
	}

	public static CommonDialogFrameCtrl ShowFrameWithoutCommonBg(string contentPath, float scale = 1f, int addDepth = 0)
	{
		return Show("ScenePrefabs/Common/CommonDialogFrame", contentPath, scale, addDepth, true, Vector3.zero, false);
	}

	/// <summary>
	/// Loads the frame under "Panel", puts the content inside it at the given scale and position, and
	/// raises the depth of all its widgets by addDepth.
	/// </summary>
	static CommonDialogFrameCtrl Show(string framePath, string contentPath, float scale, int addDepth, bool closeWhenClickFrame, Vector3 pos, bool showBg)
	{
		GameObject frameGo = Instantiate(Resources.Load(framePath)) as GameObject;
		frameGo.transform.parent = ObjectManage.GetBaseObject("Panel").transform;
		frameGo.transform.localPosition = Vector3.zero;
		frameGo.transform.localScale = Vector3.one;
		CommonDialogFrameCtrl frame = frameGo.GetComponent<CommonDialogFrameCtrl>();
		frame.closeWhenClickFrame = closeWhenClickFrame;
		frame.bg.SetActive(showBg);

		GameObject contentGo = Instantiate(Resources.Load(contentPath)) as GameObject;
		contentGo.transform.parent = frame.content.transform;
		contentGo.transform.localPosition = pos;
		contentGo.transform.localScale = Vector3.one * scale;
		Common.AddDepthOfChilds(frameGo, addDepth);
		return frame;
	}

	void OnClickMask(GameObject go)
	{
		if (canClickMaskClose && closeWhenClickFrame)
		{
			OnClickClose();
		}
	}

	public void OnClickClose()
	{
		if (!canClose)
		{
			return;
		}
		if (onClose != null && !onClose())
		{
			return;
		}
		DestoryDialog();
	}

	public void DestoryDialog()
	{
		Destroy(gameObject);
	}

	public void playShowGradual(ShowGradual.enumDir dir, float time = 0.3f)
	{
		ShowGradual.Play(content, dir, time);
	}

	public void playScaleShow()
	{
		Vector3 scale = content.transform.localScale;
		content.transform.localScale = scale * 0.5f;
		TweenScale.Begin(content, 0.3f, scale);
	}
}
