using UnityEngine;

/// <summary>
/// A tab page of the card info dialog, for the card it shows.
/// </summary>
public class RebirthCardCtrl : MonoBehaviour
{
	public UILabel cardName;

	CardInfoBehaviour _parentCtrl;
	public CardModel cm;

	public static RebirthCardCtrl ShowRebirthCard(CardInfoBehaviour parentCtrl, Transform parentTr, CardModel cm, int addDepth)
	{
		RebirthCardCtrl ctrl = Common.InstantiateUnder("ScenePrefabs/CardInfo/RebirthCard", parentTr, addDepth).GetComponent<RebirthCardCtrl>();
		ctrl._parentCtrl = parentCtrl;
		ctrl.cm = cm;
		ctrl.cardName.text = cm.name;
		return ctrl;
	}
}
