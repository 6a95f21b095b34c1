using UnityEngine;

/// <summary>
/// The option chosen on the card enhancement screen; optionTag_copyForMark keeps it for the card
/// marked there.
/// </summary>
public class CardEnhanceOptionBehavior : MonoBehaviour
{
	public static OptionTag optionTag = OptionTag.None;
	public static OptionTag optionTag_copyForMark = OptionTag.None;

	/// <summary>
	/// Cards kept out of melting, set by the endless maze screen.
	/// </summary>
	public static System.Collections.Generic.List<CardModel> MeltExceptEndLessList = null;
}
