using System.Collections.Generic;
using BattleLogic;

/// <summary>
/// The own player's cards and lineups, as the server sends them (3, 301): "cards", a list of card strings,
/// "groups", each lineup's dictionary by its number, and "material", the material cards' strings.
/// </summary>
public class CardSystem
{
	static CardSystem _instance = null;

	public Dictionary<int, CardModel> DicOwnCards = new Dictionary<int, CardModel>();
	public List<CardGroupModel> OwnCardLists = new List<CardGroupModel>();
	public List<CardModel> MaterialCards = new List<CardModel>();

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
		MaterialCards.Clear();
		if (rst.ContainsKey("material"))
		{
			foreach (object netString in rst["material"] as List<object>)
			{
				MaterialCards.Add(new CardModel().InitPlayerCardWithNetString(netString.ToString(), CardFaction.Red));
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

	public List<CardModel> GetOwnCardsExceptList(List<CardModel> exceptList)
	{
		return GetOwnListCards().FindAll(cm => !exceptList.Contains(cm));
	}

	/// <summary>
	/// The leads of all the own lineups.
	/// </summary>
	public List<CardModel> GetCardsInAllGroup()
	{
		List<CardModel> result = new List<CardModel>();
		foreach (CardGroupModel group in OwnCardLists)
		{
			result.AddRange(group.GetCardModelListWithoutNull());
		}
		return result;
	}

	/// <summary>
	/// The deputies of all the own lineups.
	/// </summary>
	public List<CardModel> GetAllFuJiangsInAllGroup()
	{
		List<CardModel> result = new List<CardModel>();
		foreach (CardGroupModel group in OwnCardLists)
		{
			result.AddRange(group.dicFujiangs.Keys);
		}
		return result;
	}

	public List<CardModel> GetOwnListCards()
	{
		return new List<CardModel>(DicOwnCards.Values);
	}

	/// <summary>
	/// Gives the card its deputies in the current lineup.
	/// </summary>
	public void ModifiedFujiang(CardModel cm, CardModel[] fujiangs)
	{
		CardGroupModel group = CurrentCardList;
		group.dicGroupFujiang[cm] = fujiangs;
		group.RefreshFujiangs();
	}

	/// <summary>
	/// Sends the lineups as they stand now to the server (3, 302).
	/// </summary>
	public void StructTempAndModifiedCardList()
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		foreach (CardGroupModel group in OwnCardLists)
		{
			data[group.num.ToString()] = SerializeGroup(group);
		}
		DataHelper.GetInstance().SendDataAsync(3, 302, data, false, null);
	}

	/// <summary>
	/// A lineup in the server's form: "pcid,x,y" for each slot, ';' between slots, then '#' and the
	/// deputies as "lead,deputy,deputy,deputy" records, then '#' and the kits as "slot,kit" pairs.
	/// </summary>
	public static string SerializeGroup(CardGroupModel group)
	{
		List<string> slots = new List<string>();
		List<string> fujiangs = new List<string>();
		List<string> jinnangs = new List<string>();
		for (int i = 0; i < group.cm.Length; i++)
		{
			CardModel cm = group.cm[i];
			slots.Add((cm == null ? 0 : cm.pcId) + "," + group.pos[i].x + "," + group.pos[i].y);
			if (group.jinnangs[i] != 0)
			{
				jinnangs.Add(i + "," + group.jinnangs[i]);
			}
		}
		foreach (KeyValuePair<CardModel, CardModel[]> pair in group.dicGroupFujiang)
		{
			List<string> record = new List<string> { pair.Key.pcId.ToString() };
			foreach (CardModel f in pair.Value)
			{
				record.Add(f == null ? "0" : f.pcId.ToString());
			}
			fujiangs.Add(string.Join(",", record.ToArray()));
		}
		return string.Join(";", slots.ToArray()) + "#" + string.Join(",", fujiangs.ToArray()) + "#" + string.Join(",", jinnangs.ToArray());
	}

	/// <summary>
	/// The troop grade: the units of card_kind_small.
	/// </summary>
	public static int GetArmyGradeByKindSmall(int cardKindSmall)
	{
		return cardKindSmall % 10;
	}

	public static int GetMaxArmyGrade(CardKindBig kind)
	{
		return int.Parse(ConfigSystem.GetInstance().GetParamByKey("max_army_grade"));
	}

	/// <summary>
	/// A card can be developed once the player reaches the opening level, until max_develop_level.
	/// </summary>
	public static bool IsCardCanBeDevelop(CardModel cm, int playerLv, int openLv)
	{
		return playerLv >= openLv && cm.develop_level < int.Parse(ConfigSystem.GetInstance().GetParamByKey("max_develop_level"));
	}

	/// <summary>
	/// A card's active skill can be raised once the player reaches the opening level, while it is
	/// below the card's develop level and the player has the Soul for the next level.
	/// </summary>
	public static bool IsCardCanBeUpSKill(CardModel cm, int playerLv, int openLv)
	{
		return playerLv >= openLv && cm.active_skill_lv < cm.develop_level
			&& RoleData.Own().Soul >= cm.CalculateUpSkExpend(cm.active_skill_lv, cm.active_skill_lv + 1);
	}
}
