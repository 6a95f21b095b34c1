/*
 * Creates a small card from its prefab under an anchor, then places, scales and relayers it. It is
 * filled through RefreshAwardItemByData, which also shows a different card on an existing one.
 */
using UnityEngine;

/// <summary>
/// A small card: the card's name and level on a small frame.
/// </summary>
public class LoadSimpleCard : LoadCardBase
{
	public UILabel labelName;
	public UILabel labelLevel;

	public static LoadSimpleCard ShowSimpleCard(CardGroupModel group, CardModel cm, GameObject anchor, Vector3 pos, float scale, int addDepth, bool isNeedShowBtn = false, bool canBeClick = true, bool isNeedLoadBigTexture = false, string layer = "Default", bool playEffect = false, bool isShowJueXingEffect = false)
	{
		GameObject go = Common.InstantiateUnder("ScenePrefabs/Card/SimpleCard", anchor.transform, addDepth);
		go.transform.localPosition = pos;
		go.transform.localScale = Vector3.one * scale;
		Common.ChangeLayerTo(go.transform, layer);
		LoadSimpleCard card = go.GetComponent<LoadSimpleCard>();
		card.RefreshAwardItemByData(group, cm, isNeedShowBtn, canBeClick, playEffect);
		return card;
	}

	/// <summary>
	/// Shows another card on this one.
	/// </summary>
	public void RefreshAwardItemByData(CardGroupModel group, CardModel cm, bool isNeedShowBtn, bool canBeClick, bool playEffect)
	{
		this.cm = cm;
		// The prefab must carry a ClickCardBehaviour; without one, the next line throws.
		ClickCardBehaviour click = GetComponent<ClickCardBehaviour>();
		click.isNeedShowBtnOK = isNeedShowBtn;
		click.isCardCanBeClick = canBeClick;
		ReLoad(group, playEffect);
		// The labels are written after ReLoad from the same card; a null cm makes them throw.
		labelName.text = cm.name;
		labelLevel.text = "Lv." + cm.level;
	}
}
