using UnityEngine;

/// <summary>
/// A tab page of the card info dialog, for the card it shows.
/// </summary>
public class DevelopCardCtrl : MonoBehaviour
{
	public UILabel cardName;

	CardInfoBehaviour _parentCtrl;
	public CardModel cm;

	public static DevelopCardCtrl ShowDevelopCard(CardInfoBehaviour parentCtrl, Transform parentTr, CardModel cm, int addDepth)
	{
		DevelopCardCtrl ctrl = Common.InstantiateUnder("ScenePrefabs/CardInfo/DevelopCard", parentTr, addDepth).GetComponent<DevelopCardCtrl>();
		ctrl._parentCtrl = parentCtrl;
		ctrl.cm = cm;
		ctrl.cardName.text = cm.name;
		return ctrl;
	}
}
