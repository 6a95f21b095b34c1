/// <summary>
/// What the quick-buy window sells.
/// </summary>
public enum ShortBuyType
{
	Soul,
	LeiTaiCount
}
