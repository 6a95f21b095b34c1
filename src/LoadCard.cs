using UnityEngine;

/// <summary>
/// A card drawn on screen, with its name and level.
/// </summary>
public class LoadCard : MonoBehaviour
{
	/// <summary>
	/// The size of a card.
	/// </summary>
	public static Vector2 border = new Vector2(192f, 272f);

	public UILabel labelName;
	public UILabel labelLevel;
	public CardModel cm;
	public CardGroupModel group;

	public static GameObject ShowCard(CardGroupModel group, CardModel cm, GameObject anchor, Vector3 pos, float scale, int addDepth, bool isNeedShowBtn = false, bool canBeClick = true, bool playEffect = false, System.Action<GameObject> onLoaded = null, bool withCollider = true, string layer = "Default")
	{
		GameObject go = Instantiate(Resources.Load("ScenePrefabs/Card/Card")) as GameObject;
		Transform trans = go.transform;
		trans.parent = anchor.transform;
		trans.localPosition = pos;
		trans.localScale = Vector3.one * scale;
		Common.ChangeLayerTo(trans, layer);
		Common.AddDepthOfChilds(go, addDepth);
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box != null)
		{
			box.enabled = withCollider && canBeClick;
		}
		LoadCard card = go.GetComponent<LoadCard>();
		card.cm = cm;
		card.group = group;
		card.labelName.text = cm.name;
		card.labelLevel.text = "Lv." + cm.level;
		if (onLoaded != null)
		{
			onLoaded(go);
		}
		return go;
	}
}
