/// <summary>
/// When a passive skill fires.
/// </summary>
public enum PassiveSkillTrigger
{
	Always,
	OnAttack,
	OnHurt
}
