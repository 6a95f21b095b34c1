using System.Collections.Generic;

/// <summary>
/// One row of the arena ranking: the player, its rank, its awards and its lineup (simpleRole).
/// </summary>
public class StJingJiItem
{
	public int playerId;
	public int rankV;
	public List<AwardData> awards;
	public RoleData simpleRole;
	public List<AwardData> bestLvAwards;
	public int maxRankShow;

	public StJingJiItem(int playerId, int rankV, List<AwardData> awards, RoleData simpleRole, List<AwardData> bestLvAwards, int maxRankShow)
	{
		this.playerId = playerId;
		this.rankV = rankV;
		this.awards = awards;
		this.simpleRole = simpleRole;
		this.bestLvAwards = bestLvAwards;
		this.maxRankShow = maxRankShow;
	}
}
