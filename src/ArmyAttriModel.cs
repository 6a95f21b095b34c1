/// <summary>
/// Troop attributes, or additions to them.
/// </summary>
public class ArmyAttriModel
{
	public float atk_speed;
	public float atk_distance;
	public float move_speed;
	public float critical_rate;
	public float tenacity;
	public float hit_rate;
	public float hide_rate;
	public float armor;
	public float skill_armor;
	public float armor_chuantou;
	public float skill_chuantou;
	public int psid;
	public int pslv;
}
