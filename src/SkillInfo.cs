/// <summary>
/// An active skill at a level, with the values its damage is worked out from.
/// </summary>
public class SkillInfo
{
	public int Lv;
	public SkillBase skBase;
	public string stat;
	public float baseValue;
	public float ratio;
}
