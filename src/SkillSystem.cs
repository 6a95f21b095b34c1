using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the skill tables and words the skills' descriptions.
/// </summary>
public class SkillSystem
{
	/// <summary>
	/// Text colours: the closing tag, then white, green and red.
	/// </summary>
	public static readonly string[] kColors = { "[-]", "[ffffff]", "[00ff00]", "[ff0000]" };

	static SkillSystem _instance = null;

	public static SkillSystem GetInstance()
	{
		if (_instance == null)
		{
			_instance = new SkillSystem();
		}
		return _instance;
	}

	/// <summary>
	/// The active skill at a level of skill.json; null for an unknown skill or a level past its last.
	/// </summary>
	public SkillInfo querySkill(int id, int lv)
	{
		var table = DataService.GetData("skill.json") as Dictionary<string, object>;
		object entry;
		if (!table.TryGetValue(id.ToString(), out entry))
		{
			return null;
		}
		var dic = entry as Dictionary<string, object>;
		if (lv < 1 || lv > int.Parse(dic["max_lv"].ToString()))
		{
			return null;
		}
		SkillInfo info = new SkillInfo();
		info.Lv = lv;
		info.stat = dic["stat"].ToString();
		info.baseValue = float.Parse(dic["base"].ToString());
		info.ratio = float.Parse(dic["ratio"].ToString());
		info.skBase = new SkillBase();
		info.skBase.Id = id;
		info.skBase.Lv = lv;
		info.skBase.NameWithoutLv = dic["name"].ToString();
		info.skBase.Name = info.skBase.NameWithoutLv + " Lv." + lv;
		info.skBase.sIcon = dic["icon"].ToString();
		info.skBase.MaxCoolDownTime = float.Parse(dic["cd"].ToString());
		info.skBase.Description = dic["desc"].ToString();
		return info;
	}

	/// <summary>
	/// The skill's text with "@" the card's name and "#" its value: the base times the level plus the
	/// ratio times the stat the skill uses.
	/// </summary>
	public static string CompoundSkillDescription(string cardName, int hp, int force, int intell, SkillInfo info)
	{
		int stat = info.stat == "hp" ? hp : info.stat == "intell" ? intell : force;
		int value = Mathf.RoundToInt(info.baseValue * info.Lv + info.ratio * stat);
		return info.skBase.Description.Replace("@", cardName).Replace("#", value.ToString());
	}

	/// <summary>
	/// A passive skill's level from its table row, with its trigger, exchangeable flag and mode.
	/// </summary>
	public static SkillBase getSkillBasePassive(int id, int lv, List<object> row, ref string exchangeable, ref string trigger, ref string mode)
	{
		SkillBase sb = new SkillBase();
		sb.Id = id;
		sb.Lv = lv;
		sb.NameWithoutLv = row[0].ToString();
		sb.Name = sb.NameWithoutLv;
		sb.sIcon = row[1].ToString();
		trigger = row[2].ToString();
		exchangeable = row[3].ToString();
		mode = row[4].ToString();
		sb.Description = row[5].ToString();
		foreach (object o in row[6] as List<object>)
		{
			List<object> a = o as List<object>;
			NewSkillAffect affect = new NewSkillAffect();
			affect.id = int.Parse(a[0].ToString());
			affect.name = a[1].ToString();
			affect.duration = float.Parse(a[2].ToString());
			affect.value = float.Parse(a[3].ToString()) * Mathf.Max(lv, 1);
			affect.isSelf = a[4].ToString() == "1";
			sb.affects.Add(affect);
		}
		return sb;
	}

	/// <summary>
	/// The skill's affects on itself (self) or on its target.
	/// </summary>
	public List<NewSkillAffect> getNewSkillAffects(SkillBase sb, bool self)
	{
		return sb.affects.FindAll(a => a.isSelf == self);
	}

	/// <summary>
	/// The passive skill's text with "#" the value of its first affect.
	/// </summary>
	public static string CompoundPassiveSkillDescription(SkillBase sb, List<NewSkillAffect> targetAffects, List<NewSkillAffect> selfAffects)
	{
		List<NewSkillAffect> all = new List<NewSkillAffect>(targetAffects);
		all.AddRange(selfAffects);
		return all.Count == 0 ? sb.Description : sb.Description.Replace("#", all[0].value.ToString());
	}

	/// <summary>
	/// The value an affect applies at its skill's level.
	/// </summary>
	public static float CalculateAffectValue(NewSkillAffect affect)
	{
		return affect.value;
	}
}
