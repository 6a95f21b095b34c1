/// <summary>
/// Fixed values shared by the screens.
/// </summary>
public class DataDef
{
	/// <summary>
	/// How far above the screen the card info dialog is drawn.
	/// </summary>
	public const int CardInfoCommonAddDepth = 300;
}
