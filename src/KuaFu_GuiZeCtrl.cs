/*
 * Rules panel. KFGuizeData holds an introduction and a content string. Show instantiates the panel
 * under the given anchor, and Init keeps the parent controller and starts loading the title image
 * into titleTxt.
 */
using UnityEngine;

public class KFGuizeData
{
    public string introduce;
    public string content;
    public KFGuizeData(string introduce, string content)
    {
        this.introduce = introduce;
        this.content = content;
    }
}
public class KuaFu_GuiZeCtrl : MonoBehaviour
{
    public UILabel introduceLabel;
    public UILabel content;
    public GameObject titleTxt;
    private KuaFuMainCtrl _parentCtrl;

    void Start()
    {
	
    }

    void Update()
    {
	
    }
    public static void Show(KuaFuMainCtrl parentCtrl,Transform anchor)
    {
	GameObject go = Instantiate(Resources.Load("ScenePrefabs/KuaFu/KuaFu_GuiZe")) as GameObject;
	Transform goTrans = go.transform;

    goTrans.parent = anchor;
	goTrans.localPosition = Vector3.zero;
	goTrans.localScale = Vector3.one;

    KuaFu_GuiZeCtrl ctrl = go.GetComponent<KuaFu_GuiZeCtrl>();
    ctrl.Init(parentCtrl);

    }
    private void Init(KuaFuMainCtrl parentCtrl)
    {
        // The parent controller is only stored here.
        _parentCtrl = parentCtrl;
        TextureLoader.BeginLoad(titleTxt, "Language/kf_txt_bsgz.png");
    }
}
