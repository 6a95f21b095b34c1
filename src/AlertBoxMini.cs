using UnityEngine;

/// <summary>
/// A short message that shows for a moment and hides by itself.
/// </summary>
public class AlertBoxMini : MonoBehaviour
{
	public UILabel labelContent;
	public float showTime = 2f;

	static AlertBoxMini _instance = null;

	/// <summary>
	/// Created once, hidden, under "Panel"; Show makes it visible.
	/// </summary>
	public static AlertBoxMini GetInstanceInactive()
	{
		if (_instance == null)
		{
			GameObject go = Instantiate(Resources.Load("ScenePrefabs/Common/AlertBoxMini")) as GameObject;
			go.SetActive(false);
			go.transform.parent = ObjectManage.GetBaseObject("Panel").transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			_instance = go.GetComponent<AlertBoxMini>();
		}
		return _instance;
	}

	public void Show(string msg)
	{
		gameObject.SetActive(true);
		labelContent.text = msg;
		CancelInvoke("Hide");
		Invoke("Hide", showTime);
	}

	void Hide()
	{
		gameObject.SetActive(false);
	}
}
