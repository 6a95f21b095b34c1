using UnityEngine;

/// <summary>
/// The sorting and filter buttons over a card bar; each sets the filter box and filters again.
/// </summary>
public class ResortCardList : MonoBehaviour
{
	public static ResortCardList ShowCardFilter(Transform anchor, Vector3 pos, float scale, string layer, bool resetFilter = false)
	{
		if (resetFilter)
		{
			MiniBoxCardFilter.GetInstance().nowFilter = MiniBoxCardFilter.NowFilter.None;
		}
		GameObject go = Common.InstantiateUnder("ScenePrefabs/CardFilter/ResortCardList", anchor, 0);
		go.transform.localPosition = pos;
		go.transform.localScale = Vector3.one * scale;
		Common.ChangeLayerTo(go.transform, layer);
		return go.GetComponent<ResortCardList>();
	}

	/// <summary>
	/// Sorts by the order the button's name ends with (Power, Hp, At or It).
	/// </summary>
	void OnClickSort(GameObject btn)
	{
		MiniBoxCardFilter filter = MiniBoxCardFilter.GetInstance();
		filter.sortWay = (SORTWAY)System.Enum.Parse(typeof(SORTWAY), btn.name.Substring(btn.name.LastIndexOf('_') + 1));
		filter.FilterResult(btn);
	}
}
