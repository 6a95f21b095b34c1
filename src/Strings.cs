/// <summary>
/// The texts the screens show. `_` returns the text to show for one of them.
/// </summary>
public static class Strings
{
	public static string _(this string text)
	{
		return text;
	}

	public const string Tip = "Tip";
	public const string topOkBtnLable = "OK";
	public const string ActiveReceive = "Receive";
	public const string ActiveActivation = "Activate";
	public const string InputOnlyNumberOrChar = "Only letters and digits can be entered";
	public const string staticDownloadPleaseWait = "Downloading, please wait...";
}
