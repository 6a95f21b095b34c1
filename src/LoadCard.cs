using UnityEngine;

/// <summary>
/// A card drawn on screen, with its name and level.
/// </summary>
public class LoadCard : LoadCardBase
{
	/// <summary>
	/// The size of a card.
	/// </summary>
	public static Vector2 border = new Vector2(192f, 272f);

	public UILabel labelName;
	public UILabel labelLevel;

	public static GameObject ShowCard(CardGroupModel group, CardModel cm, GameObject anchor, Vector3 pos, float scale, int addDepth, bool isNeedShowBtn = true, bool canBeClick = true, bool playEffect = false, System.Action<GameObject> onLoaded = null, bool withCollider = true, string layer = "Default")
	{
		GameObject go = Common.InstantiateUnder("ScenePrefabs/Card/Card", anchor.transform, addDepth);
		go.transform.localPosition = pos;
		go.transform.localScale = Vector3.one * scale;
		Common.ChangeLayerTo(go.transform, layer);
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box != null)
		{
			box.enabled = withCollider && canBeClick;
		}
		LoadCard card = go.GetComponent<LoadCard>();
		card.cm = cm;
		card.group = group;
		card.GetComponent<ClickCardBehaviour>().isNeedShowBtnOK = isNeedShowBtn;
		card.GetComponent<ClickCardBehaviour>().isCardCanBeClick = canBeClick;
		card.ReLoad(group, playEffect);
		if (onLoaded != null)
		{
			onLoaded(go);
		}
		return go;
	}

	/// <summary>
	/// A card whose model was set straight on it draws itself when it starts.
	/// </summary>
	void Start()
	{
		if (cm != null)
		{
			ReLoad(group);
		}
	}

	/// <summary>
	/// Redraws the card's name and level.
	/// </summary>
	public override void ReLoad(CardGroupModel group = null, bool playEffect = false, float delayPlay = 0)
	{
		base.ReLoad(group, playEffect, delayPlay);
		labelName.text = cm.name;
		labelLevel.text = "Lv." + cm.level;
	}
}
