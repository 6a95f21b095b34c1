/// <summary>
/// The tabs of the cross-server tournament screen.
/// </summary>
public enum KFCurrCheckType
{
	ShouYe,
	GuiZe,
	XiangQing,
	SaiCheng
}
