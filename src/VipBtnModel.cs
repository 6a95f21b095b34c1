/// <summary>
/// A VIP level's button: the level and whether its gift pack can still be bought.
/// </summary>
public class VipBtnModel
{
	public int vipLv;
	public bool giftCanBuy;

	public VipBtnModel(int vipLv, bool giftCanBuy)
	{
		this.vipLv = vipLv;
		this.giftCanBuy = giftCanBuy;
	}
}
