using UnityEngine;

/// <summary>
/// The bar at the top of the screens, with the return button.
/// </summary>
public class HeadFrameBehaviour : MonoBehaviour
{
	public GameObject goReturn;

	static HeadFrameBehaviour _inst = null;

	public static HeadFrameBehaviour GetInstance()
	{
		if (_inst == null)
		{
			_inst = Common.InstantiateUnder("ScenePrefabs/Common/HeadFrame", ObjectManage.GetBaseObject("Panel").transform, 0).GetComponent<HeadFrameBehaviour>();
		}
		return _inst;
	}
}
