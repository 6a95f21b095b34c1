using UnityEngine;

/// <summary>
/// Lets a card be dragged; with needJudgeDragDirection a drag across the bar scrolls it instead. The
/// Move methods drop the card where a tap sends it.
/// </summary>
public class CardDragBehaviour : MonoBehaviour
{
	public bool needJudgeDragDirection = true;

	/// <summary>
	/// Puts the card in the develop slot.
	/// </summary>
	public void MoveSlideCardAsDevelopCard()
	{
		MoveTo("develop_card");
		CardDragDelegate.GetInstance().OnInsertDevelopCard(gameObject);
	}

	public void MoveToRebirthBar()
	{
		MoveTo("rebirth_card1");
	}

	public void MoveToMeltSlideBar()
	{
		ObjectManage.GetMarkObject("MeltSlideBar").SendMessage("OnDrop", gameObject);
	}

	void MoveTo(string markName)
	{
		transform.parent = ObjectManage.GetMarkObject(markName).transform;
		transform.localPosition = Vector3.zero;
	}
}
