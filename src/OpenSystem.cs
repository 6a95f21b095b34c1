using System.Collections.Generic;

/// <summary>
/// Which game systems the player has reached: each opens at the level open_system.json gives.
/// </summary>
public class OpenSystem
{
	public static OpenSystem inst = new OpenSystem();

	/// <summary>
	/// Whether the system is open; when not, showTip says so in the mini alert, with its level when
	/// showLevel is set. A system the table doesn't list is open.
	/// </summary>
	public bool HasOpen(int id, bool showTip, bool showLevel)
	{
		var table = DataService.GetData("open_system.json") as Dictionary<string, object>;
		object entry;
		if (!table.TryGetValue(id.ToString(), out entry))
		{
			return true;
		}
		var dic = entry as Dictionary<string, object>;
		int lv = int.Parse(dic["lv"].ToString());
		if (RoleData.Own().Lv >= lv)
		{
			return true;
		}
		if (showTip)
		{
			string tip = Strings.SystemNotOpen.Replace("#", dic["name"].ToString());
			AlertManager.ShowMini(showLevel ? tip + Strings.OpenAtLevel.Replace("#", lv.ToString()) : tip);
		}
		return false;
	}
}
