using System.Collections;
using UnityEngine;

/// <summary>
/// A row of the arena ranking: rank, player name and level, and the anchor its lineup is shown on.
/// </summary>
public class JingjiItemCtrl : MonoBehaviour
{
	public UISprite Bg3;
	public UILabel rankLabel;
	public UILabel nameLabel;
	public UILabel lvLabel;
	public GameObject myMark;
	public Transform cardsAnchorTrans;

	StJingJiItem _data;

	public StJingJiItem GetCurrData
	{
		get { return _data; }
	}

	/// <summary>
	/// A row named by its rank, zero-padded, so the grid keeps the rank order; the own row is marked.
	/// </summary>
	public static JingjiItemCtrl createItem2(Transform parent, int rankV, bool isMy)
	{
		GameObject go = Common.InstantiateUnder("ScenePrefabs/Arena/JingjiItem", parent, 0);
		go.name = "rank" + rankV.ToString("00000");
		JingjiItemCtrl item = go.GetComponent<JingjiItemCtrl>();
		item.rankLabel.text = rankV.ToString();
		item.myMark.SetActive(isMy);
		return item;
	}

	/// <summary>
	/// Fills the row a frame later, above the given depth.
	/// </summary>
	public IEnumerator Init(StJingJiItem data, int addDepth)
	{
		_data = data;
		yield return 0;
		Common.AddDepthOfChilds(gameObject, addDepth);
		if (data.simpleRole != null)
		{
			nameLabel.text = data.simpleRole.name;
			lvLabel.text = "Lv." + data.simpleRole.Lv;
		}
	}
}
