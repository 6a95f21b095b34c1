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
	/// Whether the player's level opens the feature; when not, showTip says so (with the level when
	/// showLevel is set) and onClosed is called.
	/// </summary>
	public static bool needOpenByLv(int id, bool showTip = true, CallBackVoid onClosed = null, bool showLevel = true)
	{
		if (RoleData.Own().Lv >= openLv(id))
		{
			return true;
		}
		if (showTip)
		{
			string tip = Strings.SystemNotOpen.Replace("#", Entry(id)["name"].ToString());
			AlertManager.ShowMini(showLevel ? tip + Strings.OpenAtLevel.Replace("#", openLv(id).ToString()) : tip);
		}
		if (onClosed != null)
		{
			onClosed();
		}
		return false;
	}
}
