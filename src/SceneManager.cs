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
	/// The scene shown now.
	/// </summary>
	public Scenes CurSceneCmd = Scenes.Main;

	/// <summary>
	/// Shows the scene: the objects added for destruction go, and the engine loads the scene.
	/// </summary>
	public void Load(Scenes scene)
	{
		foreach (UnityEngine.GameObject go in _forwardDestroys)
		{
			if (go != null)
			{
				UnityEngine.Object.Destroy(go);
			}
		}
		_forwardDestroys.Clear();
		CurSceneCmd = scene;
		UnityEngine.Application.LoadLevel(scene.ToString());
	}

	/// <summary>
	/// Asks every handler; false when any of them answers false.
	/// </summary>
	public static bool AskWillReturnScene()
	{
		bool result = true;
		if (onWillReturnScene != null)
		{
			foreach (WillReturnScene handler in onWillReturnScene.GetInvocationList())
			{
				result &= handler();
			}
		}
		return result;
	}

	/// <summary>
	/// Asked before returning to the previous scene; a handler answering false keeps the scene.
	/// </summary>
	public delegate bool WillReturnScene();

	public static event WillReturnScene onWillReturnScene;
}
