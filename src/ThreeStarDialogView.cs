/*
 * Dialog view that, on Awake, moves itself under the "Panel" object at a depth chosen by its view
 * type, then loads a title texture onto titleTexGo and activates itself when asked.
 */
using UnityEngine;

public class ThreeStarDialogView : BaseUIView
{
    public GameObject titleTexGo;

    private void Awake()
    {
        base.Awake();
        base.transform.parent = ObjectManage.GetBaseObject("Panel").transform;
        // The configured start value is negated, so an entry of 5 puts the view at z = -5.
        base.transform.localPosition = new Vector3(0, 0, -1 * dicConfigZStart[this.configViewType]);
        base.transform.localScale = Vector3.one;
    }

	// Use this for initialization
	void Start () {
	}

    // Update is called once per frame
    void Update()
    {
    
    }

    public void SetDemoLabel(string s)
    {
        Debug.Log(s);
    }

    public void SetTitle(string titleTexName)
    {
        // The path gets a "Language/" prefix, so "Title" loads "Language/Title".
        TextureLoader.BeginLoad(titleTexGo, "Language/" + titleTexName, null);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
}
