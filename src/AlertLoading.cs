/*
 * Keeps one shared loading box, created from its prefab on the first Show under the base Panel
 * object. Later Show and Hide calls only toggle it.
 */
using UnityEngine;

/// <summary>
/// The loading box shown while waiting, over the AlertLoadingBox prefab.
/// </summary>
public class AlertLoading
{
	static AlertLoading _instance = null;
	GameObject _box;

	public static AlertLoading GetInstance()
	{
		if (_instance == null)
		{
			_instance = new AlertLoading();
		}
		return _instance;
	}

	GameObject Box
	{
		get
		{
			if (_box == null)
			{
				_box = Object.Instantiate(Resources.Load("ScenePrefabs/Common/AlertLoadingBox")) as GameObject;
				_box.transform.parent = ObjectManage.GetBaseObject("Panel").transform;
				_box.transform.localPosition = Vector3.zero;
				_box.transform.localScale = Vector3.one;
			}
			return _box;
		}
	}

	public void Show()
	{
		Box.SetActive(true);
	}

	public void Hide()
	{
		// Hide reads the field, not Box, so calling it before any Show creates nothing.
		if (_box != null)
		{
			_box.SetActive(false);
		}
	}
}
