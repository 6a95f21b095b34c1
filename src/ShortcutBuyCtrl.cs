/*
 * Reads an item's name, count and gold cost from shortcut_buy.json by type, then asks the player.
 * On confirmation it checks gold and calls the server.
 */
using System.Collections.Generic;

/// <summary>
/// Buys more of something for gold: asks first, then the server (5, 520) sells it and sends back the
/// player's new values.
/// </summary>
public class ShortcutBuyCtrl
{
	public delegate void OnBought(ShortBuyData data, Dictionary<string, object> rst);

	public static void ShortcutBuy(ShortBuyType type, OnBought onBought)
	{
		var table = DataService.GetData("shortcut_buy.json") as Dictionary<string, object>;
		var dic = table[type.ToString()] as Dictionary<string, object>;
		ShortBuyData data = new ShortBuyData();
		data.type = type;
		data.name = dic["name"].ToString();
		data.count = int.Parse(dic["count"].ToString());
		data.cost = int.Parse(dic["cost"].ToString());
		// E.g. cost 20, count 5, name Stamina: # becomes 20 and @ becomes "5 Stamina".
		string ask = Strings.ShortcutBuyAsk.Replace("#", data.cost.ToString()).Replace("@", data.count + " " + data.name);
		AlertManager.ShowModal(ask, () =>
		{
			// Gold is checked only after confirmation; if short, a mini alert shows and no request
			// is sent.
			if (RoleData.Own().YuanBao < data.cost)
			{
				AlertManager.ShowMini(Strings._(Strings.MoreDaobiRequired));
				return;
			}
			Dictionary<string, object> send = new Dictionary<string, object>();
			send["type"] = type.ToString();
			DataHelper.GetInstance().SendDataAsync(5, 520, send, true, (m, s, rst) =>
			{
				// Player values are reloaded before onBought runs, so the callback sees them
				// updated.
				RoleData.Own().LoadPlayInfo(rst);
				if (onBought != null)
				{
					onBought(data, rst);
				}
			});
		});
	}
}
