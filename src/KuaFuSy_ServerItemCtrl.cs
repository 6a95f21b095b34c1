/*
 * Data and view for one server entry in a list. Show instantiates the prefab under the anchor,
 * names it from the id with four-digit padding (id 12 gives "ServerItem0012") and then calls Init.
 * Init sets the title and tints it when the entry is the player's own server.
 */
using UnityEngine;

public class KFSerVerItemData
{
    public int id;
    public string name;
    public bool isSelfServer;
    public KFSerVerItemData(int id, string name, bool isselfServer)
    {
        this.id = id;
        this.name = name;
        this.isSelfServer = isselfServer;
    }
}
public class KuaFuSy_ServerItemCtrl : MonoBehaviour
{
    public UILabel title;
    public UISprite bg; 

    void Start()
    {

    }

    void Update()
    {

    }
    public static void Show(KFSerVerItemData data, Transform anchor)
    {
	GameObject go = Instantiate(Resources.Load("ScenePrefabs/KuaFu/KuaFuSy_ServerItem")) as GameObject;
	Transform goTrans = go.transform;
    go.name = "ServerItem" + data.id.ToString("#0000");
	goTrans.parent = anchor;
	goTrans.localPosition = Vector3.zero;
	goTrans.localScale = Vector3.one;
    KuaFuSy_ServerItemCtrl ctrl = go.GetComponent<KuaFuSy_ServerItemCtrl>();
    ctrl.Init(data);
    }
    private void Init(KFSerVerItemData data)
    {
        title.text = data.name;
        // Other servers keep the prefab's default label colour, because nothing else sets it here.
        if (data.isSelfServer)
        {
            title.color = new Color(251 / 255f, 215 / 255f, 167 / 255f);
        }
    }
}
