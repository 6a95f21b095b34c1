using System.Collections.Generic;

/// <summary>
/// The lineups of the faction war, and the reinforcement cards other players lent, by pcId.
/// </summary>
public class ShiLiCardSystem
{
	public static ShiLiCardSystem inst = new ShiLiCardSystem();

	public Dictionary<int, YuanJunData> dicYuanjunToMe = new Dictionary<int, YuanJunData>();

	public bool isYuanjunToMeExpired(int pcId)
	{
		return TimeSystem.GetInstance().RemainTime(dicYuanjunToMe[pcId].endTime) <= 0;
	}

	public void ModifiedJinnang(CardGroupModel group, int slot, int jinnangId)
	{
		group.jinnangs[slot] = jinnangId;
	}
}
