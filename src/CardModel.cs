using System.Collections.Generic;
using BattleLogic;
using UnityEngine;

/// <summary>
/// A general card: its base values from the card table (card.json), grown by level, and what a
/// player's copy adds. A player's card comes from the server as a comma string:
/// cardId,pcId,level,develop_level,rebirthTimes,active_skill_lv,juexingTimes (the fields after pcId may
/// be left out).
/// </summary>
public class CardModel
{
	public int cardId;
	public int pcId;
	public int level = 1;
	public string name;
	public int rarity;
	public int camp;
	public int job;
	public int type;
	public CardSex sex;
	public int card_kind_small;
	public int hp;
	public int force;
	public int intell;
	public int active_skill;
	public int active_skill_lv = 1;
	public int develop_level;
	public int rebirthTimes;
	public int juexingTimes;
	public string describe;
	public int meltSoul;
	public int violeSoul;
	public int meltTonqQian;
	public CardFaction faction;
	public bool is_npc;
	public string passive_skills = string.Empty;

	/// <summary>
	/// A card of the table at the given level; null when the table has no such card.
	/// </summary>
	public CardModel InitLibCard(int id, int lv)
	{
		var table = DataService.GetData("card.json") as Dictionary<string, object>;
		object entry;
		if (!table.TryGetValue(id.ToString(), out entry))
		{
			Debug.LogError("no card " + id);
			return null;
		}
		var dic = entry as Dictionary<string, object>;
		cardId = id;
		level = lv;
		int grownLevels = Mathf.Max(lv - 1, 0);
		name = dic["name"].ToString();
		rarity = Read(dic, "rarity");
		camp = Read(dic, "camp");
		job = Read(dic, "job");
		type = Read(dic, "type");
		sex = (CardSex)Read(dic, "sex");
		card_kind_small = Read(dic, "kind_small");
		hp = Read(dic, "hp") + Read(dic, "hp_grow") * grownLevels;
		force = Read(dic, "force") + Read(dic, "force_grow") * grownLevels;
		intell = Read(dic, "intell") + Read(dic, "intell_grow") * grownLevels;
		active_skill = Read(dic, "active_skill");
		describe = dic["describe"].ToString();
		meltSoul = Read(dic, "melt_soul");
		violeSoul = Read(dic, "melt_violesoul");
		meltTonqQian = Read(dic, "melt_tongqian");
		passive_skills = dic["passive_skills"].ToString();
		return this;
	}

	static int Read(Dictionary<string, object> dic, string key)
	{
		return int.Parse(dic[key].ToString());
	}

	/// <summary>
	/// A player's card from the server's comma string; null when its card id is not in the table.
	/// </summary>
	public CardModel InitPlayerCardWithNetString(string netString, CardFaction faction, bool isNpc = false)
	{
		string[] fields = netString.Split(',');
		int lv = fields.Length > 2 ? int.Parse(fields[2]) : 1;
		if (InitLibCard(int.Parse(fields[0]), lv) == null)
		{
			return null;
		}
		pcId = int.Parse(fields[1]);
		develop_level = fields.Length > 3 ? int.Parse(fields[3]) : 0;
		rebirthTimes = fields.Length > 4 ? int.Parse(fields[4]) : 0;
		active_skill_lv = fields.Length > 5 ? int.Parse(fields[5]) : 1;
		juexingTimes = fields.Length > 6 ? int.Parse(fields[6]) : 0;
		this.faction = faction;
		is_npc = isNpc;
		return this;
	}

	/// <summary>
	/// Takes every value of the other card, keeping this instance.
	/// </summary>
	public void InitWithCard(CardModel other)
	{
		foreach (System.Reflection.FieldInfo f in typeof(CardModel).GetFields())
		{
			f.SetValue(this, f.GetValue(other));
		}
	}

	/// <summary>
	/// The troop kind: the tens of card_kind_small (its units are the troop grade).
	/// </summary>
	public CardKindBig GetKindBig()
	{
		return (CardKindBig)(card_kind_small / 10);
	}

	/// <summary>
	/// Each deputy the group gives this card adds a tenth of its own value.
	/// </summary>
	int WithDeputies(CardGroupModel group, int own, System.Func<CardModel, int> value)
	{
		int result = own;
		if (group != null)
		{
			foreach (CardModel fujiang in group.GetFujiangs(pcId) ?? new CardModel[0])
			{
				if (fujiang != null)
				{
					result += value(fujiang) / 10;
				}
			}
		}
		return result;
	}

	public int GetHpWithGroup(CardGroupModel group)
	{
		return WithDeputies(group, hp, c => c.hp);
	}

	public int GetForceWithGroup(CardGroupModel group)
	{
		return WithDeputies(group, force, c => c.force);
	}

	public int GetIntellWithGroup(CardGroupModel group)
	{
		return WithDeputies(group, intell, c => c.intell);
	}

	/// <summary>
	/// The fight value: a tenth of the health, plus force and intelligence, with the group's deputies.
	/// </summary>
	public int CalculateFightWithGroup(CardGroupModel group)
	{
		return GetHpWithGroup(group) / 10 + GetForceWithGroup(group) + GetIntellWithGroup(group);
	}

	public int fightWithoutGroup
	{
		get { return CalculateFightWithGroup(null); }
	}

	/// <summary>
	/// The passive skills the card has opened: one, and one more each rebirth, at its develop level.
	/// </summary>
	public List<PassiveSkillModel> passiveSkillsList
	{
		get
		{
			List<PassiveSkillModel> list = new List<PassiveSkillModel>();
			string[] ids = passive_skills.Split(',');
			for (int i = 0; i < ids.Length && i <= rebirthTimes; i++)
			{
				list.Add(new PassiveSkillModel(int.Parse(ids[i]), Mathf.Max(develop_level, 1)));
			}
			return list;
		}
	}

	/// <summary>
	/// The card's bonds from yuanfen.json, by their order in the table.
	/// </summary>
	public Dictionary<int, YuanfenData> GetYuanfens()
	{
		Dictionary<int, YuanfenData> result = new Dictionary<int, YuanfenData>();
		var table = DataService.GetData("yuanfen.json") as Dictionary<string, object>;
		object entries;
		if (!table.TryGetValue(cardId.ToString(), out entries))
		{
			return result;
		}
		foreach (object o in entries as List<object>)
		{
			var dic = o as Dictionary<string, object>;
			YuanfenData data = new YuanfenData();
			data.name = dic["name"].ToString();
			data.desc = dic["desc"].ToString();
			foreach (object id in dic["cards"] as List<object>)
			{
				data.cardIds.Add(int.Parse(id.ToString()));
			}
			result[result.Count] = data;
		}
		return result;
	}

	/// <summary>
	/// The troop attributes of the card's kind (army.json), with the team bonuses of the group added.
	/// </summary>
	public ArmyAttriModel GetArmyData(CardGroupModel group)
	{
		var table = DataService.GetData("army.json") as Dictionary<string, object>;
		var dic = table[card_kind_small.ToString()] as Dictionary<string, object>;
		ArmyAttriModel army = new ArmyAttriModel();
		foreach (System.Reflection.FieldInfo f in typeof(ArmyAttriModel).GetFields())
		{
			if (f.FieldType == typeof(float) && dic.ContainsKey(f.Name))
			{
				f.SetValue(army, float.Parse(dic[f.Name].ToString()));
			}
		}
		if (group != null)
		{
			foreach (TeamBonusItemData bonus in group.GetTeamAdditions(true))
			{
				foreach (System.Reflection.FieldInfo f in typeof(ArmyAttriModel).GetFields())
				{
					if (f.FieldType == typeof(float))
					{
						f.SetValue(army, (float)f.GetValue(army) + (float)f.GetValue(bonus.attri));
					}
				}
			}
		}
		return army;
	}

	/// <summary>
	/// The share the active skill's cooldown is cut by: sub_cd_per_fujiang for each deputy in the group.
	/// </summary>
	public float GetSubCd(CardGroupModel group)
	{
		float per = float.Parse(ConfigSystem.GetInstance().GetParamByKey("sub_cd_per_fujiang"), System.Globalization.CultureInfo.InvariantCulture);
		int count = 0;
		if (group != null)
		{
			foreach (CardModel fujiang in group.GetFujiangs(pcId) ?? new CardModel[0])
			{
				if (fujiang != null)
				{
					count++;
				}
			}
		}
		return per * count;
	}

	/// <summary>
	/// The Soul raising the active skill from one level to another costs: skill_up_soul times each
	/// level reached.
	/// </summary>
	public int CalculateUpSkExpend(int fromLv, int toLv)
	{
		int perLevel = int.Parse(ConfigSystem.GetInstance().GetParamByKey("skill_up_soul"));
		int cost = 0;
		for (int lv = fromLv + 1; lv <= toLv; lv++)
		{
			cost += perLevel * lv;
		}
		return cost;
	}
}
