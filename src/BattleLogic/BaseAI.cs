namespace BattleLogic
{
	/// <summary>
	/// A card's battle behaviour.
	/// </summary>
	public class BaseAI
	{
		public static CardFaction GetOpponentFaction(CardFaction faction)
		{
			return faction == CardFaction.Red ? CardFaction.Blue : CardFaction.Red;
		}
	}
}
