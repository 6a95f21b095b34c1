/// <summary>
/// The five card slots of a lineup, in slot order.
/// </summary>
public enum GroupCardEnum
{
	Card1,
	Card2,
	Card3,
	Card4,
	Card5
}
