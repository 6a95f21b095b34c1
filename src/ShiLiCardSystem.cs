using System.Collections.Generic;

/// <summary>
/// The lineups of the faction war by their number, and the reinforcement cards other players lent,
/// by pcId.
/// </summary>
public class ShiLiCardSystem : GroupCardSystem
{
	public static ShiLiCardSystem inst = new ShiLiCardSystem();

	public Dictionary<int, ShiliGroupModel> dicShiliGroups = new Dictionary<int, ShiliGroupModel>();
	public Dictionary<int, YuanJunData> dicYuanjunToMe = new Dictionary<int, YuanJunData>();

	/// <summary>
	/// The own cards lent to other players as reinforcements, by pcId.
	/// </summary>
	public Dictionary<int, YuanJunData> GetYuanJunOtherDic = new Dictionary<int, YuanJunData>();

	/// <summary>
	/// Every card of the faction lineups, leads and deputies of both lineups.
	/// </summary>
	public List<CardModel> GetAllOwnGroupCards()
	{
		List<CardModel> result = new List<CardModel>();
		foreach (ShiliGroupModel group in dicShiliGroups.Values)
		{
			result.AddRange(group.groupNormal.GetCardModelListWithFujiang());
			result.AddRange(group.groupYuanjun.GetCardModelListWithFujiang());
		}
		return result;
	}

	public bool isYuanjunToMeExpired(int pcId)
	{
		return TimeSystem.GetInstance().RemainTime(dicYuanjunToMe[pcId].endTime) <= 0;
	}

	public ShiliGroupModel GetGroupByNum(int num)
	{
		return OtherPlayerHelper.GetData(dicShiliGroups, num);
	}

	/// <summary>
	/// Sends the faction lineups as they stand now to the server (8, 802), normal and reinforcement
	/// lineup joined by '%'.
	/// </summary>
	public void StructTempAndModifiedCardList()
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		foreach (KeyValuePair<int, ShiliGroupModel> pair in dicShiliGroups)
		{
			data[pair.Key.ToString()] = CardSystem.SerializeGroup(pair.Value.groupNormal) + "%" + CardSystem.SerializeGroup(pair.Value.groupYuanjun);
		}
		DataHelper.GetInstance().SendDataAsync(8, 802, data, false, null);
	}
}
