/// <summary>
/// A player: the own player is Own(), others come with their lineups.
/// </summary>
public class RoleData
{
	public int PlayerID;
	public string name = string.Empty;
	public int Lv = 1;
	public int vip;
	public int totalRechargeNum;
	public CardGroupModel otherPlayerGroup;

	static RoleOwnSelfInfo _own = null;

	public static RoleOwnSelfInfo Own()
	{
		if (_own == null)
		{
			_own = new RoleOwnSelfInfo();
		}
		return _own;
	}

	/// <summary>
	/// A value of the player growth table (role_grow.json) at a level: the row of the highest level
	/// not above it.
	/// </summary>
	public static float GetGrowAttri(int lv, string key)
	{
		var table = DataService.GetData("role_grow.json") as System.Collections.Generic.Dictionary<string, object>;
		int best = -1;
		float value = 0f;
		foreach (System.Collections.Generic.KeyValuePair<string, object> row in table)
		{
			int rowLv = int.Parse(row.Key);
			if (rowLv <= lv && rowLv > best)
			{
				best = rowLv;
				value = float.Parse((row.Value as System.Collections.Generic.Dictionary<string, object>)[key].ToString());
			}
		}
		return value;
	}
}
