/// <summary>
/// The start of the game's screens; the shop is opened on the tab asked for.
/// </summary>
public class Init
{
	public enum ShopTag
	{
		Goods,
		Recharge
	}

	public static ShopTag shopTag = ShopTag.Goods;

	public static void GotoShopWithTag(ShopTag tag)
	{
		shopTag = tag;
		App.Forward(Scenes.Shop);
	}
}
