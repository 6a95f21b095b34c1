/*
 * Card enums: the red or blue faction and four nations.
 */
namespace BattleLogic
{
	public enum CardFaction
	{
		Red,
		Blue
	}

	public enum CardNation
	{
		Wei,
		Shu,
		Wu,
		Qun
	}
}
