using System.Collections.Generic;
using BattleLogic;

/// <summary>
/// The own player's cards and lineups, as the server sends them (3, 301): "cards", a list of card strings,
/// and "groups", each lineup's dictionary by its number.
/// </summary>
public class CardSystem
{
	static CardSystem _instance = null;

	public Dictionary<int, CardModel> DicOwnCards = new Dictionary<int, CardModel>();
	public List<CardGroupModel> OwnCardLists = new List<CardGroupModel>();

	public static CardSystem GetInstance()
	{
		if (_instance == null)
		{
			_instance = new CardSystem();
		}
		return _instance;
	}

	/// <summary>
	/// Asks the server for the cards and lineups, loads them, then calls back.
	/// </summary>
	public void UpdateCardSystem(CallBackVoid cb)
	{
		DataHelper.GetInstance().SendDataAsync(3, 301, new Dictionary<string, object>(), false, (m, s, rst) =>
		{
			Load(rst);
			if (cb != null)
			{
				cb();
			}
		});
	}

	public void Load(Dictionary<string, object> rst)
	{
		DicOwnCards.Clear();
		foreach (object netString in rst["cards"] as List<object>)
		{
			CardModel cm = new CardModel().InitPlayerCardWithNetString(netString.ToString(), CardFaction.Red);
			if (cm != null)
			{
				DicOwnCards[cm.pcId] = cm;
			}
		}
		OwnCardLists.Clear();
		foreach (KeyValuePair<string, object> pair in rst["groups"] as Dictionary<string, object>)
		{
			OwnCardLists.Add(CardGroupModel.CreatSelfCardGroup(int.Parse(pair.Key), pair.Value as Dictionary<string, object>));
		}
	}

	/// <summary>
	/// The lineup marked current; the first one when none is, null when there are none.
	/// </summary>
	public CardGroupModel CurrentCardList
	{
		get
		{
			CardGroupModel current = OwnCardLists.Find(g => g.isCurrent);
			return current ?? (OwnCardLists.Count > 0 ? OwnCardLists[0] : null);
		}
	}

	public CardModel GetOwnCardByPCId(int pcId)
	{
		return OtherPlayerHelper.GetData(DicOwnCards, pcId);
	}

	/// <summary>
	/// Puts the kit in the slot of the current lineup.
	/// </summary>
	public void ModifiedJinnang(int slot, int jinnangId)
	{
		CurrentCardList.jinnangs[slot] = jinnangId;
	}
}
