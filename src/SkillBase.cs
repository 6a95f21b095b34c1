using System.Collections.Generic;

/// <summary>
/// One level of a skill: its name, icon, cooldown and the affects it applies.
/// </summary>
public class SkillBase
{
	public int Id;
	public int Lv;
	public string Name;
	public string NameWithoutLv;
	public string sIcon;
	public float MaxCoolDownTime;
	public string Description;
	public List<NewSkillAffect> affects = new List<NewSkillAffect>();
}
