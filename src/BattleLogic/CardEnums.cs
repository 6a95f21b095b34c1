namespace BattleLogic
{
	public enum CardFaction
	{
		Red,
		Blue
	}

	public enum CardKindBig
	{
		Foot,
		Archer,
		Knight
	}

	public enum CardNation
	{
		Wei,
		Shu,
		Wu,
		Qun
	}
}
