using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lineup shown in the lineup editor: its cards in order, its fight and its red points.
/// </summary>
public class LoadCardGroup : MonoBehaviour
{
	public UILabel costLabel;
	public UILabel teamAddLabel;
	public GameObject[] rpSlots;

	protected RedPointDialogCtrl[] _rps = new RedPointDialogCtrl[5];

	protected virtual CardGroupModel Group
	{
		get { return CardSystem.GetInstance().CurrentCardList; }
	}

	/// <summary>
	/// Gives each card shown the cards before it and itself, for paging in the card info.
	/// </summary>
	public void RefreshCardInfoList()
	{
		List<LoadCardBase> cards = new List<LoadCardBase>();
		foreach (LoadCardBase card in GetComponentsInChildren<LoadCardBase>())
		{
			cards.Add(card);
			card.GetComponent<ClickCardBehaviour>().willShowInfoWithScripts(cards);
		}
	}

	public void SetTempCostLabel()
	{
		costLabel.text = Group.CalculateSumFight().ToString();
	}

	public void RefreshTeamAdd()
	{
		List<string> names = Group.GetTeamAdditions().ConvertAll(b => b.teamName);
		teamAddLabel.text = names.Count > 0 ? string.Join(", ", names.ToArray()) : Strings._(Strings.HasNoAdd);
	}

	/// <summary>
	/// Shows the slot's red point when asked, or when its card can be developed or its skill raised.
	/// </summary>
	public void RefreshRedPoint(int slotIndex, bool showSlotRp, CardModel cm)
	{
		int lv = RoleData.Own().Lv;
		bool show = showSlotRp || (cm != null && (CardSystem.IsCardCanBeDevelop(cm, lv, LevelOpenSystem.openLv(BattleUILogicType.JingDuAdd)) || CardSystem.IsCardCanBeUpSKill(cm, lv, LevelOpenSystem.openLv(BattleUILogicType.SkillAdd))));
		if (show && _rps[slotIndex] == null)
		{
			_rps[slotIndex] = RedPointDialogCtrl.Show(rpSlots[slotIndex], 0, 30);
		}
		else if (!show && _rps[slotIndex] != null)
		{
			_rps[slotIndex].DestoryGo();
			_rps[slotIndex] = null;
		}
	}

	public void RefreshCurrGroupAllRedpoint()
	{
		CardModel[] cms = Group.cm;
		for (int i = 0; i < cms.Length && i < rpSlots.Length; i++)
		{
			RefreshRedPoint(i, cms[i] == null, cms[i]);
		}
	}

	public void RefreshRedPointAfterGrowCard(CardModel grown)
	{
		CardModel[] cms = Group.cm;
		for (int i = 0; i < cms.Length && i < rpSlots.Length; i++)
		{
			if (cms[i] != null && cms[i].pcId == grown.pcId)
			{
				RefreshRedPoint(i, false, cms[i]);
			}
		}
	}
}
