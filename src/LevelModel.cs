using System.Collections.Generic;

/// <summary>
/// The level being fought; CurrentLevel is null outside a battle.
/// </summary>
public class LevelModel
{
	public static LevelModel CurrentLevel = null;

	public List<BattleCardInfo> cards = new List<BattleCardInfo>();

	public BattleCardInfo GetCardInformationByPcid(int pcId)
	{
		return cards.Find(c => c.pcId == pcId);
	}
}
