using UnityEngine;

/// <summary>
/// The deputies tab of the card info dialog: the deputies the card has in its lineup.
/// </summary>
public class FujiangCtrl : MonoBehaviour
{
	public UILabel[] fujiangNames;

	public GroupModelType groupType;
	public CardGroupModel group;
	CardInfoBehaviour _parentCtrl;
	public CardModel cm;

	public static FujiangCtrl ShowFujiang(GroupModelType groupType, CardGroupModel group, CardInfoBehaviour parentCtrl, Transform parentTr, CardModel cm, int addDepth)
	{
		FujiangCtrl ctrl = Common.InstantiateUnder("ScenePrefabs/CardInfo/Fujiang", parentTr, addDepth).GetComponent<FujiangCtrl>();
		ctrl.groupType = groupType;
		ctrl.group = group;
		ctrl._parentCtrl = parentCtrl;
		ctrl.cm = cm;
		CardModel[] fujiangs = group.GetFujiangs(cm.pcId) ?? new CardModel[0];
		for (int i = 0; i < ctrl.fujiangNames.Length; i++)
		{
			ctrl.fujiangNames[i].text = i < fujiangs.Length && fujiangs[i] != null ? fujiangs[i].name : string.Empty;
		}
		return ctrl;
	}
}
