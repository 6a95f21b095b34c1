using UnityEngine;

/// <summary>
/// Lets a card be dragged; with needJudgeDragDirection a drag across the bar scrolls it instead.
/// </summary>
public class CardDragBehaviour : MonoBehaviour
{
	public bool needJudgeDragDirection = true;
}
