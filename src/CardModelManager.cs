using System.Collections.Generic;

/// <summary>
/// The card tables the models read.
/// </summary>
public class CardModelManager
{
	/// <summary>
	/// The passive skill table (passive_skill.json) by skill id: name, icon, trigger, exchangeable,
	/// mode, description and the affects as [id, name, duration, value per level, on self].
	/// </summary>
	public static Dictionary<string, object> DicPassiveSkills
	{
		get { return DataService.GetData("passive_skill.json") as Dictionary<string, object>; }
	}
}
