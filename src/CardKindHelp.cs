using UnityEngine;

/// <summary>
/// The troop kind help page of a card.
/// </summary>
public class CardKindHelp : MonoBehaviour
{
	public UILabel kindName;

	public static CardKindHelp inst = null;

	void Awake()
	{
		inst = this;
	}

	void OnDestroy()
	{
		inst = null;
	}

	public void InitCard(CardGroupModel group, CardModel cm)
	{
		kindName.text = Common.GetCampDataWithoutLv(cm.card_kind_small).name;
	}
}
