/// <summary>
/// Entries of the level-open table for the card growth features.
/// </summary>
public enum BattleUILogicType
{
	JingDuAdd = 10,
	SkillAdd = 12
}
