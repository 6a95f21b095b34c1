/*
 * Keeps rank rows active only while they are visible. BeginToGetDatas takes a snapshot of the
 * children of itemAnchor that carry a JingjiItemCtrl, storing each row's Bg3 sprite and GameObject
 * in two parallel lists. From then on, Update activates each row whose sprite itemPanel reports as
 * visible and deactivates the rest.
 */
using UnityEngine;
using System.Collections.Generic;

public class RefreshItemCtrl : MonoBehaviour {

    public UIPanel itemPanel;
    public Transform itemAnchor;

    private bool _beginToRefresh = false;

    private List<UISprite> _itemsW;
    private List<GameObject> _itemGo;


    private int _childCount;
	// Use this for initialization
	void Start () {
	
	}

    public void BeginToGetDatas()
    { 
        _itemsW = new List<UISprite>();
        _itemGo = new List<GameObject>();
        // Children without a JingjiItemCtrl are skipped, so both lists stay aligned index for
        // index.
        for (int i = 0; i < itemAnchor.childCount; i++)
        {
            Transform trans = itemAnchor.GetChild(i);
            JingjiItemCtrl jingjiItem = trans.GetComponent<JingjiItemCtrl>();
            if (jingjiItem == null)
            {
                continue;
            }
            _itemsW.Add(jingjiItem.Bg3);
            _itemGo.Add(trans.gameObject);
        }

        // The count is fixed by the snapshot, so rows added later are ignored until
        // BeginToGetDatas runs again.
        _childCount = _itemsW.Count;
        _beginToRefresh = true;
    }

	// Update is called once per frame
	void Update () {
        if (_beginToRefresh)
        {
            for (int i = 0; i < _childCount; i++)
            {
                UIWidget w = _itemsW[i];
                GameObject go = _itemGo[i];
                // Unity's overloaded == treats destroyed objects as null, so rows removed after
                // the snapshot are skipped instead of throwing.
                if(w != null && go != null)
                {
                    bool isVisible = itemPanel.IsVisible(w);
                    if (!isVisible)
                    {
                        go.gameObject.SetActive(false);
                    }
                    else
                    {
                        go.gameObject.SetActive(true);
                    }
                }
            }
        }
	}
}
