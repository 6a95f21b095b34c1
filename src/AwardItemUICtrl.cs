using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An award icon: its picture, name and count. A cost shows the bare count, a gain "x" and the count.
/// </summary>
public class AwardItemUICtrl : MonoBehaviour
{
	public UISprite icon;
	public UILabel labelNum;
	public UILabel labelName;

	public AwardData data;

	public static GameObject Show(AwardData data, GameObject anchor, Vector3 pos, int addDepth, float scale, bool canClick = true, string layer = "Default", AwardItemType itemType = AwardItemType.TypeDefault, bool showName = true)
	{
		GameObject go = Common.InstantiateUnder("ScenePrefabs/LoginAward/AwardItem", anchor.transform, addDepth);
		go.transform.localPosition = pos;
		go.transform.localScale = Vector3.one * scale;
		Common.ChangeLayerTo(go.transform, layer);
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box != null)
		{
			box.enabled = canClick;
		}
		AwardItemUICtrl ctrl = go.GetComponent<AwardItemUICtrl>();
		ctrl.data = data;
		ctrl.icon.spriteName = data.card != null ? "card_" + data.card.cardId : IconOf(data);
		ctrl.labelName.text = data.name;
		ctrl.labelName.gameObject.SetActive(showName);
		ctrl.labelNum.text = itemType == AwardItemType.TypeCost ? data.num.ToString() : "x" + data.num;
		return go;
	}

	static string IconOf(AwardData data)
	{
		ResourceData rd = DataService.GetResourcesData(data.type, data.id);
		return rd == null ? string.Empty : rd.img;
	}

	/// <summary>
	/// A click shows the award's details.
	/// </summary>
	void OnClick()
	{
		AwardDescCtrl.ShowAwardDesc(data, DataDef.CardInfoCommonAddDepth);
	}

	public static GameObject ShowCost(AwardData data, GameObject anchor, Vector3 pos, int addDepth, float scale, bool canClick = false, string layer = "Default")
	{
		return Show(data, anchor, pos, addDepth, scale, canClick, layer, AwardItemType.TypeCost);
	}

	/// <summary>
	/// Lays the icons out maxPerLine to a row, interX and interY apart, rows centred on the anchor.
	/// </summary>
	public static List<GameObject> ShowGrid(List<AwardData> awards, GameObject anchor, int maxPerLine, int interX, int interY, int addDepth, float scale, bool canClick = true, string layer = "Default", AwardItemType itemType = AwardItemType.TypeDefault, bool showName = true)
	{
		List<GameObject> items = new List<GameObject>();
		for (int i = 0; i < awards.Count; i++)
		{
			int row = i / maxPerLine;
			int inRow = Mathf.Min(maxPerLine, awards.Count - row * maxPerLine);
			Vector3 pos = new Vector3((i % maxPerLine - (inRow - 1) / 2f) * interX, -row * interY, 0f);
			items.Add(Show(awards[i], anchor, pos, addDepth, scale, canClick, layer, itemType, showName));
		}
		return items;
	}
}
