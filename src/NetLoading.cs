/// <summary>
/// State of the network loading screen.
/// </summary>
public class NetLoading
{
	/// <summary>
	/// Set while a view that hands out awards is open, so the award dialog is shown after loading.
	/// </summary>
	public static bool needShowAwardsDialog = false;
}
