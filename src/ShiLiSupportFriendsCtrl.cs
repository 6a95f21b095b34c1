using UnityEngine;

/// <summary>
/// The friends' cards helping in a faction trial; a card dropped here joins them and the awards are
/// counted again.
/// </summary>
public class ShiLiSupportFriendsCtrl : MonoBehaviour
{
	public GameObject cardAnchor;
	public UILabel awardCount;

	/// <summary>
	/// One award share for each helping card.
	/// </summary>
	public void RefreshAllAwardDatas()
	{
		awardCount.text = cardAnchor.GetComponentsInChildren<LoadCardBase>().Length.ToString();
	}

	void OnDrop(GameObject dropped)
	{
		dropped.transform.parent = cardAnchor.transform;
		CardDragDelegate.GetInstance().OnRefreshShiLiSupportFriendCardData(dropped.transform);
	}
}
