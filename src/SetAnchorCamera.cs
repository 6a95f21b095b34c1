using UnityEngine;


/// <summary>
/// Also runs in the editor, so the anchor camera and position are set outside play mode too.
/// </summary>
[ExecuteInEditMode]
public class SetAnchorCamera : MonoBehaviour {
	public Vector3 position;
	// Use this for initialization
	void Awake () {
		GetComponent<UIAnchor> ().uiCamera = Camera.mainCamera;
		// The fixed local position set here replaces whatever the prefab had.
		transform.localPosition = position;
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
