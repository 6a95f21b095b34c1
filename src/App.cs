using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves between scenes, keeping the way back.
/// </summary>
public class App
{
	static Stack<Scenes> _history = new Stack<Scenes>();

	/// <summary>
	/// Goes to the scene; the scene left is remembered for ReturnScene.
	/// </summary>
	public static void Forward(Scenes scene)
	{
		SceneManager manager = SceneManager.GetInstance();
		_history.Push(manager.CurSceneCmd);
		manager.Load(scene);
	}

	/// <summary>
	/// Goes back to the previous scene, unless a handler of onWillReturnScene answers false.
	/// </summary>
	public static void ReturnScene()
	{
		if (!SceneManager.AskWillReturnScene() || _history.Count == 0)
		{
			return;
		}
		SceneManager.GetInstance().Load(_history.Pop());
	}
}
