/// <summary>
/// The tabs of the arena: the ranking (LeiTai), the exchange (DuiHuan) and the guard lineup (ZhenRong).
/// </summary>
public enum JingJiOptionTag
{
	None,
	LeiTai,
	DuiHuan,
	ZhenRong
}
