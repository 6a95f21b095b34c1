/// <summary>
/// The texts the screens show. `_` returns the text to show for one of them.
/// </summary>
public static class Strings
{
	public static string _(this string text, bool isStatic = false)
	{
		return text;
	}

	public const string Tip = "Tip";
	public const string topOkBtnLable = "OK";
	public const string ActiveReceive = "Receive";
	public const string ActiveActivation = "Activate";
	public const string InputOnlyNumberOrChar = "Only letters and digits can be entered";
	public const string Certain = "Confirm";
	public const string ANounceTitle = "Notices";
	public const string GetSvrListError = "Could not get the server list";
	public const string AwardPreview = "Award preview";
	public const string ExtreGain = "Extra gains";
	public const string ArenadT1 = "Rank";
	public const string ArenadT2 = "Places";
	public const string ArenadT3 = "Season awards";
	public const string TipBag = "Tactic kits";
	public const string AlreadySelectThisJinnang = "This kit is already chosen";
	public const string SystemNotOpen = "# is not open yet";
	public const string OpenAtLevel = ", it opens at level #";
	public static readonly string[] ShiliGroupNames = { "First army", "Second army", "Third army" };
	public const string staticDownloadPleaseWait = "Downloading, please wait...";
}
