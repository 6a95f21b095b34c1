/*
 * Battle enums: damage kinds, alive or dead, and max-HP changes by value or percent.
 */
namespace BattleLogic
{
	public enum DamageType
	{
		Normal,
		SkillAffect,
		RealSkillDamage
	}

	public enum HealthState
	{
		Alive,
		Dead
	}

	public enum ChangeAttributeType
	{
		MaxHp
	}

	public enum ChangeAttributeValueType
	{
		AddValue,
		AddPercent
	}
}
