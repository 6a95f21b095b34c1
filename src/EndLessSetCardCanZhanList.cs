using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cards set to fight in the endless maze; a card dropped on the list joins it.
/// </summary>
public class EndLessSetCardCanZhanList : MonoBehaviour
{
	public List<CardModel> cards = new List<CardModel>();

	public void InsertCard(CardModel cm)
	{
		if (!cards.Contains(cm))
		{
			cards.Add(cm);
		}
	}

	void OnDrop(GameObject dropped)
	{
		CardDragDelegate.GetInstance().OnSetAsEndLessSetCard(dropped.transform);
	}
}
