using System.Collections.Generic;

/// <summary>
/// The player level at which each feature opens (level_open.json).
/// </summary>
public class LevelOpenSystem
{
	static Dictionary<string, object> Entry(int id)
	{
		var table = DataService.GetData("level_open.json") as Dictionary<string, object>;
		return table[id.ToString()] as Dictionary<string, object>;
	}

	public static int openLv(int id)
	{
		return int.Parse(Entry(id)["lv"].ToString());
	}

	public static int openLv(BattleUILogicType type)
	{
		return openLv((int)type);
	}

	/// <summary>
	/// Whether the player's level opens the feature; when not, showTip says at which level it opens.
	/// </summary>
	public static bool needOpenByLv(int id, bool showTip)
	{
		if (RoleData.Own().Lv >= openLv(id))
		{
			return true;
		}
		if (showTip)
		{
			AlertManager.ShowMini(Strings.SystemNotOpen.Replace("#", Entry(id)["name"].ToString()) + Strings.OpenAtLevel.Replace("#", openLv(id).ToString()));
		}
		return false;
	}
}
