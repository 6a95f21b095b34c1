using System.Collections.Generic;

/// <summary>
/// The cross-server tournament's cards: the pool the player chose from its own cards, and the three
/// lineups made from it.
/// </summary>
public class KuaFuCardSystem : GroupCardSystem
{
	public delegate void OnKuaFuCards(Dictionary<string, object> rst);

	public static KuaFuCardSystem inst = new KuaFuCardSystem();

	public Dictionary<int, CardModel> dicChoosedCardsPool = new Dictionary<int, CardModel>();
	public Dictionary<int, CardGroupModel> dicKuaFuGroups = new Dictionary<int, CardGroupModel>();

	/// <summary>
	/// Asks the server (rpc logic_cross_card.get_cards) for the chosen pool ("cards", pcIds of own
	/// cards) and the lineups ("groups", each in the form of the own lineups), then calls back.
	/// </summary>
	public void RequestKuaFuCards(OnKuaFuCards cb)
	{
		DataHelper.Rpc("logic_cross_card.get_cards", null, (name, rst) =>
		{
			Load(rst);
			if (cb != null)
			{
				cb(rst);
			}
		});
	}

	public void Load(Dictionary<string, object> rst)
	{
		dicChoosedCardsPool.Clear();
		dicKuaFuGroups.Clear();
		if (rst == null)
		{
			return;
		}
		if (rst.ContainsKey("cards"))
		{
			foreach (object pcId in rst["cards"] as List<object>)
			{
				CardModel cm = CardSystem.GetInstance().GetOwnCardByPCId(int.Parse(pcId.ToString()));
				if (cm != null)
				{
					dicChoosedCardsPool[cm.pcId] = cm;
				}
			}
		}
		if (rst.ContainsKey("groups"))
		{
			foreach (KeyValuePair<string, object> pair in rst["groups"] as Dictionary<string, object>)
			{
				int num = int.Parse(pair.Key);
				dicKuaFuGroups[num] = CardGroupModel.CreatSelfCardGroup(num, pair.Value as Dictionary<string, object>);
			}
		}
	}

	public CardGroupModel GetGroupByNum(int num)
	{
		return OtherPlayerHelper.GetData(dicKuaFuGroups, num);
	}

	/// <summary>
	/// Empties every slot, deputy and kit of the lineups.
	/// </summary>
	public void ClearAllGroup()
	{
		foreach (CardGroupModel group in dicKuaFuGroups.Values)
		{
			for (int i = 0; i < group.cm.Length; i++)
			{
				group.cm[i] = null;
				group.jinnangs[i] = 0;
			}
			group.dicGroupFujiang.Clear();
			group.RefreshFujiangs();
		}
	}

	/// <summary>
	/// The leads of a lineup, with their deputies when withFujiang is set.
	/// </summary>
	public List<CardModel> GetGroupZhuJiangByGroupNum(int num, bool withFujiang)
	{
		CardGroupModel group = GetGroupByNum(num);
		if (group == null)
		{
			return new List<CardModel>();
		}
		return withFujiang ? group.GetCardModelListWithFujiang() : group.GetCardModelListWithoutNull();
	}

	public List<CardModel> GetAllCardsWithOutExceptList(List<CardModel> exceptList)
	{
		List<CardModel> result = new List<CardModel>();
		foreach (CardModel cm in dicChoosedCardsPool.Values)
		{
			if (!exceptList.Contains(cm))
			{
				result.Add(cm);
			}
		}
		return result;
	}

	/// <summary>
	/// Sends the lineups as they stand now to the server (rpc logic_cross_card.save_groups).
	/// </summary>
	public void StructTempAndModifiedCardList()
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		foreach (KeyValuePair<int, CardGroupModel> pair in dicKuaFuGroups)
		{
			data[pair.Key.ToString()] = CardSystem.SerializeGroup(pair.Value);
		}
		DataHelper.Rpc("logic_cross_card.save_groups", data, null);
	}
}
