using UnityEngine;

/// <summary>
/// A tab page of the card info dialog, for the card it shows.
/// </summary>
public class CardArmyCtrl : MonoBehaviour
{
	public UILabel cardName;

	CardInfoBehaviour _parentCtrl;
	public CardModel cm;

	public static CardArmyCtrl ShowArmy(CardInfoBehaviour parentCtrl, Transform parentTr, CardModel cm, int addDepth)
	{
		CardArmyCtrl ctrl = Common.InstantiateUnder("ScenePrefabs/CardInfo/CardArmy", parentTr, addDepth).GetComponent<CardArmyCtrl>();
		ctrl._parentCtrl = parentCtrl;
		ctrl.cm = cm;
		ctrl.cardName.text = cm.name;
		return ctrl;
	}
}
