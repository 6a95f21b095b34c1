using UnityEngine;

/// <summary>
/// The lineup shown on a ranking row; a few of them move from row to row as the list scrolls.
/// </summary>
public class JingJiRankItemCardsCtrl : MonoBehaviour
{
	public GameObject cardsGrid;

	JingjiItemCtrl _owner;

	public static JingJiRankItemCardsCtrl Show(Transform parent, int addDepth, string layer, bool isSimple)
	{
		GameObject go = Common.InstantiateUnder("ScenePrefabs/Arena/JingJiRankItemCards", parent, addDepth);
		Common.ChangeLayerTo(go.transform, layer);
		return go.GetComponent<JingJiRankItemCardsCtrl>();
	}

	/// <summary>
	/// Moves to the row's anchor and shows the lineup's cards.
	/// </summary>
	public void RefreshUI(Transform anchor, CardGroupModel group, JingjiItemCtrl itemCtrl, UIPanel panel, CallBackVoid onDone)
	{
		_owner = itemCtrl;
		transform.parent = anchor;
		transform.localPosition = Vector3.zero;
		if (group != null)
		{
			LoadCardGrid.ShowSimpleCardGrid(group, new System.Collections.Generic.List<CardModel>(group.cm), cardsGrid, 0.5f, 0, 5, 60, 0);
		}
		if (onDone != null)
		{
			onDone();
		}
	}
}
