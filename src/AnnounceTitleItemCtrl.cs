/*
 * Builds one clickable title entry for the announcement list. Show instantiates the entry prefab
 * under the list, raises its widget depth, and passes it the data and the owning
 * AnnouncementNewCtrl. Checking an entry pushes its title and content into that dialog and
 * recolors the entry's label.
 */
using UnityEngine;

public class AnnounceTitleItemData
{
    public int id;
    public string title;

    public string content;

    public AnnounceTitleItemData(int id ,string title, string content)
    {
        this.id = id;
        this.title = title;
        this.content = content;
    }
}

public class AnnounceTitleItemCtrl : MonoBehaviour {

    public UILabel title;
    private AnnouncementNewCtrl _aCtrl;
    private AnnounceTitleItemData _data;
	
	// Use this for initialization
	void Start () 
    {
        // All entries under the same parent share this radio root, so checking one entry unchecks
        // its siblings.
        GetComponent<UICheckbox>().radioButtonRoot = this.gameObject.transform.parent;
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public static void Show(AnnouncementNewCtrl aCtrl, Transform parent, AnnounceTitleItemData data, int addDepth)
    {
		GameObject go = Instantiate(Resources.Load("ScenePrefabs/Common/AnnounceTitleItem")) as GameObject;
        // The "#00000000" format zero-pads the id to eight digits, so id 12 gives
        // "AnnounceTitleItem00000012" and the names sort in id order as strings.
        go.name = "AnnounceTitleItem" + data.id.ToString("#00000000");
        var tran = go.transform;
        tran.parent = parent;
        tran.localPosition = Vector3.zero;
        tran.localScale = Vector3.one;

        Common.AddDepthOfChilds(go, addDepth);

        go.GetComponent<AnnounceTitleItemCtrl>().InitData(data, aCtrl);
    }

    private void InitData(AnnounceTitleItemData data, AnnouncementNewCtrl aCtrl)
    {
        _aCtrl = aCtrl;
        _data = data;
        refreshUI();
    }

    private void refreshUI()
    {
        title.text = _data.title;

        // The entry with id 1 starts checked and gets the highlight color; every other entry keeps
        // its plain title until it is clicked.
        if (_data.id == 1)
        {
            GetComponent<UICheckbox>().isChecked = true;
            title.text = "[fefaa3]" + _data.title + "[-]";
        }
    }

    /// <summary>
    /// Receives the new check state, so the selected entry gets the highlight color and the entry
    /// losing selection gets the other color.
    /// </summary>
    public void OnClickItem(bool isChecked)
    {
        if (isChecked)
        {
            // The close callback is passed as null, so the dialog keeps the one it was shown with.
            _aCtrl.Init(_data.title, _data.content,null);
            title.text = "[fefaa3]" + _data.title + "[-]";
        }
        else
        {
            title.text = "[cba264]" + _data.title + "[-]";
        }
    }
}
