using UnityEngine;

/// <summary>
/// A tab page of the card info dialog, for the card it shows.
/// </summary>
public class CardInfoTab : MonoBehaviour
{
	public UILabel cardName;

	public CardModel cm;
	protected CardInfoBehaviour _parentCtrl;

	protected static T Show<T>(string path, CardInfoBehaviour parentCtrl, Transform parentTr, CardModel cm, int addDepth) where T : CardInfoTab
	{
		T ctrl = Common.InstantiateUnder(path, parentTr, addDepth).GetComponent<T>();
		ctrl._parentCtrl = parentCtrl;
		ctrl.cm = cm;
		ctrl.cardName.text = cm.name;
		return ctrl;
	}
}
