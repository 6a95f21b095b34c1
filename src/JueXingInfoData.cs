using System.Collections.Generic;

/// <summary>
/// One awakening of a card: the skill before and after, which awakening it is, and what it costs.
/// </summary>
public class JueXingInfoData
{
	public int cardId;
	public int beforeSkillId;
	public int jueXingTime;
	public int currJueXingSkillId;
	public List<AwardData> jueXingCost;

	public JueXingInfoData(int cardId, int beforeSkillId, int jueXingTime, int afterSkillId, List<AwardData> cost)
	{
		this.cardId = cardId;
		this.beforeSkillId = beforeSkillId;
		this.jueXingTime = jueXingTime;
		currJueXingSkillId = afterSkillId;
		jueXingCost = cost;
	}
}
