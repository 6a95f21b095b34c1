/*
 * Builds one generic bag row from the Bag_Item prefab under a given parent and fills its name,
 * description, count and award icon from SetBagItemData. It stores the item type so the use button
 * can forward to the matching scene. BagCtrl creates these rows for props, tip bags and debris.
 */
using DataResource;
using UnityEngine;

public class BagItemCtrl : MonoBehaviour
{
    BagItemType _itemType;
    public UISprite spriteGo;
    public GameObject textureGo;
    public UILabel countLabel;
    public UILabel name;
    public UILabel describe;
    public GameObject starGo;
    public GameObject[] starsLight;
    public GameObject[] starsGray;
    int maxStarCount;
    public GameObject awardAnchor;
    public GameObject leftGo;
    public UILabel use;


    void Start()
    {
        use.text = Strings._(Strings.Use);
    }

    void Update()
    {

    }

    public static GameObject ShowBagItem(Transform parent, SetBagItemData data, int addDepth)
    {
        GameObject go = BagItemCtrl.Instantiate(Resources.Load("ScenePrefabs/TipsBag/Bag_Item")) as GameObject;
        Transform currTrans = go.transform;

        currTrans.parent = parent;
        currTrans.localScale = Vector3.one;
        Common.AddDepthOfChilds(go, addDepth);
        go.GetComponent<BagItemCtrl>().InitData(data);
        return go;
    }

    void InitData(SetBagItemData data)
    {
        _itemType = data.itemType;
        name.text = data.name;
        describe.text = data.describe;
        AwardItemUICtrl awarCtrl = AwardItemUICtrl.Show(data.awardData,
            awardAnchor, Vector3.zero, Common.GetMaxDepthOfChilds(leftGo), 1f).GetComponent<AwardItemUICtrl>();
        // The icon's own number is hidden, because the row shows the count in countLabel.
        awarCtrl.labelNum.gameObject.SetActive(false);

        string countString = data.count.ToString();
        countLabel.text = countString;
    }
    void OnClickUse()
    {
        // Props and tip bags forward to CardGroupEdit and debris to Compound. Every other type
        // does nothing.
        switch (_itemType)
        {
            case BagItemType.None:
                break;
            case BagItemType.Prop:
                App.Forward(Scenes.CardGroupEdit);
                break;
            case BagItemType.TipsBag:
                App.Forward(Scenes.CardGroupEdit);
                break;
            case BagItemType.Debris:
                App.Forward(Scenes.Compound);
                break;
            case BagItemType.OwnCards:
                break;
            case BagItemType.MaterialCards:
                break;
            default:
                break;
        }
    }
}
