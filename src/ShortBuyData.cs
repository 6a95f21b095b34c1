/// <summary>
/// What the quick-buy window sells: how many for how much gold (shortcut_buy.json).
/// </summary>
public class ShortBuyData
{
	public ShortBuyType type;
	public string name;
	public int count;
	public int cost;
}
