/// <summary>
/// How often a passive skill fires.
/// </summary>
public enum PassiveSkillProcessMode
{
	Once,
	Repeat
}
