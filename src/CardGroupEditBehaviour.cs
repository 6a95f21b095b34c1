using UnityEngine;

/// <summary>
/// The lineup editor: shows the lineup's name.
/// </summary>
public class CardGroupEditBehaviour : MonoBehaviour
{
	public UILabel groupNameLabel;

	public void RefreshGroupName(string name)
	{
		groupNameLabel.text = name;
	}
}
