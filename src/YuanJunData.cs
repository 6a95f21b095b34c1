/// <summary>
/// A reinforcement card another player lent, until endTime (server seconds).
/// </summary>
public class YuanJunData
{
	public int pcId;
	public int endTime;

	public YuanJunData(int pcId, int endTime)
	{
		this.pcId = pcId;
		this.endTime = endTime;
	}
}
