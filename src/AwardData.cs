using UnityEngine;

/// <summary>
/// One award: its kind, id and count, with its name and where to get more read from the resource
/// table; a card award carries the card. constructError marks an award the tables don't know.
/// </summary>
public class AwardData
{
	public AwardType type;
	public int id;
	public int num;
	public string name = string.Empty;
	public CardModel card;
	public bool constructError;
	public string forward = string.Empty;
	public string forwardDesc = string.Empty;
	public string param = string.Empty;
	public bool isAwardShowJumpInfo = true;

	public AwardData(CardModel card)
	{
		type = AwardType.Card;
		num = 1;
		this.card = card;
		constructError = card == null;
		if (card != null)
		{
			id = card.cardId;
			name = card.name;
		}
	}

	/// <summary>
	/// A card award of a card id carries that card from the card table at level 1.
	/// </summary>
	public AwardData(AwardType type, int num = 0, int id = 0)
	{
		this.type = type;
		this.num = num;
		this.id = id;
		if (type == AwardType.Card)
		{
			card = new CardModel().InitLibCard(id, 1);
			constructError = card == null;
			name = card == null ? string.Empty : card.name;
			return;
		}
		ResourceData rd = DataService.GetResourcesData(type, id);
		if (rd == null)
		{
			Debug.LogError("no resource " + type + " " + id);
			constructError = true;
			return;
		}
		name = rd.name;
		forward = rd.forward;
		forwardDesc = rd.forwardDesc;
		param = rd.param;
	}
}
