/*
 * Shows a titled list of text lines. Show instantiates the panel under the given parent, and
 * InitContent adds one label prefab per string to the content grid. An empty list leaves the grid
 * empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class YuanfenContentCtrl : MonoBehaviour {

	
	public GameObject contentAnchor;
    public UILabel title;

	// Use this for initialization
	void Start () {
        title.text = Strings._(Strings.YuanFen, true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static void Show(Transform parent, List<string> contents)
	{
		GameObject goNew = Instantiate(Resources.Load("ScenePrefabs/CardInfo/Yuanfen")) as GameObject;
		var tr = goNew.transform;
		tr.parent = parent;
		tr.localScale = Vector3.one;
		tr.localPosition = Vector3.zero;

		goNew.GetComponent<YuanfenContentCtrl>().InitContent(contents);
	}

	private void InitContent(List<string> contents)
	{
		// Each string gets its own label instance, placed at the origin of the content anchor
		// before the grid lays it out.
		for (int i = 0; i < contents.Count; ++i)
		{
			GameObject go = Instantiate(Resources.Load("ScenePrefabs/CardInfo/YuanfenLabel")) as GameObject;
			var label = go.GetComponent<UILabel>();
			label.transform.parent = contentAnchor.transform;
			label.transform.localPosition = Vector3.zero;
			label.transform.localScale = new Vector3(20, 20, 1);
			label.text = contents[i];
			// Reposition runs after each label is added, so the grid is laid out once per string,
			// and never for an empty list.
			contentAnchor.GetComponent<UIGrid>().Reposition();
		}
	}
}
