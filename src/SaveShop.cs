/*
 * While enabled, subscribes to the scene-return event, answers true every time and unsubscribes on
 * disable.
 */
using UnityEngine;
public class SaveShop : MonoBehaviour {
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable()
	{
		SceneManager.onWillReturnScene +=OnWillReturnScene;
	}
	
	void OnDisable()
	{
		SceneManager.onWillReturnScene -=OnWillReturnScene;
	}
	
	bool OnWillReturnScene()
	{		
		return true;
	}
}
