using UnityEngine;

/// <summary>
/// A tab page of the card info dialog, for the card it shows.
/// </summary>
public class RefreshSkillCardCtrl : MonoBehaviour
{
	public UILabel cardName;

	CardInfoBehaviour _parentCtrl;
	public CardModel cm;

	public static RefreshSkillCardCtrl ShowRefreshSkillCard(CardInfoBehaviour parentCtrl, Transform parentTr, CardModel cm, int addDepth)
	{
		RefreshSkillCardCtrl ctrl = Common.InstantiateUnder("ScenePrefabs/CardInfo/RefreshSkillCard", parentTr, addDepth).GetComponent<RefreshSkillCardCtrl>();
		ctrl._parentCtrl = parentCtrl;
		ctrl.cm = cm;
		ctrl.cardName.text = cm.name;
		return ctrl;
	}
}
