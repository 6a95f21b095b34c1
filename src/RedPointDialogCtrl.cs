using UnityEngine;

/// <summary>
/// The red point that marks something the player can do; with a count above 0 it shows the count.
/// </summary>
public class RedPointDialogCtrl : MonoBehaviour
{
	public UILabel countLabel;

	public static RedPointDialogCtrl Show(GameObject anchor, int count, int addDepth, bool changeLayer = false, string layer = "Default")
	{
		GameObject go = Common.InstantiateUnder("ScenePrefabs/Common/RedPoint", anchor.transform, addDepth);
		if (changeLayer)
		{
			Common.ChangeLayerTo(go.transform, layer);
		}
		RedPointDialogCtrl rp = go.GetComponent<RedPointDialogCtrl>();
		rp.countLabel.text = count > 0 ? count.ToString() : string.Empty;
		return rp;
	}

	public void DestoryGo()
	{
		Destroy(gameObject);
	}
}
