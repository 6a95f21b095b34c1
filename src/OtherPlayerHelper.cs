using System.Collections.Generic;

/// <summary>
/// Looks up other players and their cards.
/// </summary>
public class OtherPlayerHelper
{
	/// <summary>
	/// The entry under the key, or null.
	/// </summary>
	public static T GetData<T>(Dictionary<int, T> dic, int key) where T : class
	{
		T value;
		return dic != null && dic.TryGetValue(key, out value) ? value : null;
	}

	/// <summary>
	/// The other players of a reply's "roles", by player id: name, lv, vip, their cards' strings and
	/// their lineup in the simple form, whose cards are found among those cards.
	/// </summary>
	public static Dictionary<int, RoleData> GetOtherRoles(Dictionary<string, object> rst)
	{
		Dictionary<int, RoleData> roles = new Dictionary<int, RoleData>();
		if (!rst.ContainsKey("roles"))
		{
			return roles;
		}
		foreach (KeyValuePair<string, object> pair in rst["roles"] as Dictionary<string, object>)
		{
			var dic = pair.Value as Dictionary<string, object>;
			RoleData role = new RoleData();
			role.PlayerID = int.Parse(pair.Key);
			role.name = dic["name"].ToString();
			role.Lv = int.Parse(dic["lv"].ToString());
			role.vip = int.Parse(dic["vip"].ToString());
			Dictionary<int, CardModel> cards = new Dictionary<int, CardModel>();
			foreach (object netString in dic["cards"] as List<object>)
			{
				CardModel cm = new CardModel().InitPlayerCardWithNetString(netString.ToString(), BattleLogic.CardFaction.Blue);
				cards[cm.pcId] = cm;
			}
			CardGroupModel.CreateOtherGroup(GroupModelType.Nomal, dic["group"].ToString(), false, cards, role);
			roles[role.PlayerID] = role;
		}
		return roles;
	}

	/// <summary>
	/// Calls back once the player's cards are here: at once for the own player or a lineup already
	/// complete, else after asking the server (9, 901) for that player's cards and filling the simple
	/// lineup with them.
	/// </summary>
	public static void JudgeRequestOtherPlayerCardsByRole(RoleData role, CallBackVoid cb)
	{
		CardGroupModel group = role == null ? null : role.otherPlayerGroup;
		if (role == null || role == RoleData.Own() || group == null || !group.isSimple)
		{
			cb();
			return;
		}
		Dictionary<string, object> send = new Dictionary<string, object>();
		send["player_id"] = role.PlayerID;
		DataHelper.GetInstance().SendDataAsync(9, 901, send, true, (m, s, rst) =>
		{
			Dictionary<int, CardModel> cards = new Dictionary<int, CardModel>();
			foreach (object netString in rst["cards"] as List<object>)
			{
				CardModel cm = new CardModel().InitPlayerCardWithNetString(netString.ToString(), BattleLogic.CardFaction.Blue);
				if (cm != null)
				{
					cards[cm.pcId] = cm;
				}
			}
			group.RefreshSimpleCard(cards);
			cb();
		});
	}
}
