/// <summary>
/// Scene switching.
/// </summary>
public class SceneManager
{
	static SceneManager _instance = null;

	/// <summary>
	/// Objects destroyed when the scene changes.
	/// </summary>
	System.Collections.Generic.List<UnityEngine.GameObject> _forwardDestroys = new System.Collections.Generic.List<UnityEngine.GameObject>();

	public static SceneManager GetInstance()
	{
		if (_instance == null)
		{
			_instance = new SceneManager();
		}
		return _instance;
	}

	public void AddForwardDestroy(UnityEngine.GameObject go)
	{
		_forwardDestroys.Add(go);
	}

	/// <summary>
	/// Asked before returning to the previous scene; a handler answering false keeps the scene.
	/// </summary>
	public delegate bool WillReturnScene();

	public static event WillReturnScene onWillReturnScene;
}
