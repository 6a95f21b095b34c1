using System.Collections.Generic;

/// <summary>
/// The own player: resources and tactic kits, filled from the server's player info.
/// </summary>
public class RoleOwnSelfInfo : RoleData
{
	public int Tongqian;
	public int YuanBao;
	public int Soul;
	public int violesoul;
	public int Baoshi;
	public int Shengwang;
	public int jingji_count;
	public string vipPackageRp = string.Empty;
	public Dictionary<int, TipBagData> dicTipBagsAll = new Dictionary<int, TipBagData>();

	/// <summary>
	/// Takes the values the reply holds: id, name, lv, vip, tongqian, yuanbao, soul, violesoul, baoshi,
	/// shengwang, total_recharge, jingji_count,
	/// vip_package_rp (a flag a level, ';' between), tipbags as "id,count,id,count...", and resources as "type,id,count" triples. Keys it lacks keep their value.
	/// </summary>
	public void LoadPlayInfo(Dictionary<string, object> rst)
	{
		PlayerID = Read(rst, "id", PlayerID);
		name = rst.ContainsKey("name") ? rst["name"].ToString() : name;
		Lv = Read(rst, "lv", Lv);
		vip = Read(rst, "vip", vip);
		Tongqian = Read(rst, "tongqian", Tongqian);
		YuanBao = Read(rst, "yuanbao", YuanBao);
		Soul = Read(rst, "soul", Soul);
		violesoul = Read(rst, "violesoul", violesoul);
		Baoshi = Read(rst, "baoshi", Baoshi);
		Shengwang = Read(rst, "shengwang", Shengwang);
		totalRechargeNum = Read(rst, "total_recharge", totalRechargeNum);
		jingji_count = Read(rst, "jingji_count", jingji_count);
		vipPackageRp = rst.ContainsKey("vip_package_rp") ? rst["vip_package_rp"].ToString() : vipPackageRp;
		if (rst.ContainsKey("resources"))
		{
			_resources.Clear();
			List<int> values = Common.ParsingString(rst["resources"].ToString());
			for (int i = 0; i + 2 < values.Count; i += 3)
			{
				_resources[values[i] + "," + values[i + 1]] = values[i + 2];
			}
		}
		if (rst.ContainsKey("tipbags"))
		{
			dicTipBagsAll.Clear();
			foreach (TipBagData tipBag in KnowHowModel.GetTipBagsFromNetString(rst["tipbags"].ToString()))
			{
				dicTipBagsAll[tipBag.id] = tipBag;
			}
		}
	}

	static int Read(Dictionary<string, object> rst, string key, int old)
	{
		return rst.ContainsKey(key) ? int.Parse(rst[key].ToString()) : old;
	}

	/// <summary>
	/// The kits held and not set in the current lineup, each with the count left over.
	/// </summary>
	public List<TipBagData> tipBagsNotUse
	{
		get
		{
			CardGroupModel current = CardSystem.GetInstance().CurrentCardList;
			List<TipBagData> result = new List<TipBagData>();
			foreach (TipBagData tipBag in dicTipBagsAll.Values)
			{
				int left = tipBag.num;
				if (current != null)
				{
					left -= current.GetAllJinnangIds().FindAll(id => id == tipBag.id).Count;
				}
				if (left > 0)
				{
					result.Add(new TipBagData(tipBag.id, left));
				}
			}
			return result;
		}
	}

	/// <summary>
	/// How much the player holds of an old resource kind (below 14); kits by id.
	/// </summary>
	public int GetOldReourcesByType(AwardType type, int id)
	{
		switch (type)
		{
			case AwardType.Tongqian:
				return Tongqian;
			case AwardType.Yuanbao:
				return YuanBao;
			case AwardType.Soul:
				return Soul;
			case AwardType.Violesoul:
				return violesoul;
			case AwardType.Baoshi:
				return Baoshi;
			case AwardType.Shengwang:
				return Shengwang;
			case AwardType.Jinnang:
				return dicTipBagsAll.ContainsKey(id) ? dicTipBagsAll[id].num : 0;
		}
		return 0;
	}

	/// <summary>
	/// How much the player holds of a newer resource kind, by kind and id ("resources" of the
	/// player info, "type,id,count" triples).
	/// </summary>
	public int GetResource(AwardType type, int id)
	{
		int count;
		return _resources.TryGetValue((int)type + "," + id, out count) ? count : 0;
	}

	Dictionary<string, int> _resources = new Dictionary<string, int>();
}
