/// <summary>
/// One affect a skill applies: its kind (id), how long it lasts and its value at the skill's level.
/// </summary>
public class NewSkillAffect
{
	public int id;
	public string name;
	public float duration;
	public float value;
	public bool isSelf;
}
