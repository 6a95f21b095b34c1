using UnityEngine;

public class EndLessRankDialogView : BaseUIView {
	void Awake () {
		base.Awake ();
		// Reparenting keeps the world transform, so local position and scale are reset to the
		// panel's origin.
		transform.parent = ObjectManage.GetBaseObject("Panel").transform;
		transform.localPosition = new Vector3(0, 0, 0);
		transform.localScale = Vector3.one;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetDemoLabel(string s) {
		Debug.Log(s);
	}

	/**Show tab*/
	public void Show() {
			gameObject.SetActive(true);
	}
	
	public void RefreshData () {
	
	}
}
