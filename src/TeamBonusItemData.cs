/// <summary>
/// A team bonus a lineup qualifies for (a row of camp_addition.json).
/// </summary>
public class TeamBonusItemData
{
	public int index;
	public string iconName;
	public string teamName;
	public ArmyAttriModel attri;
	public int power;
	public int refreshTime;
	public int remainCount;
	public float hurt;

	public TeamBonusItemData(int index, string iconName, string teamName, ArmyAttriModel attri, int power, int refreshTime, int remainCount, float hurt)
	{
		this.index = index;
		this.iconName = iconName;
		this.teamName = teamName;
		this.attri = attri;
		this.power = power;
		this.refreshTime = refreshTime;
		this.remainCount = remainCount;
		this.hurt = hurt;
	}
}
