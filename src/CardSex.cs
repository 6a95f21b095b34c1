/// <summary>
/// Enum for a card's sex: man or woman.
/// </summary>
public enum CardSex
{
	Man,
	Woman
}
