/*
 * Builds card groups of up to five slots, each with a position, a jinnang value and optional
 * fujiang cards, from several server string formats, and answers lookup and bonus queries on them.
 * A CardGroupModel is made by one of its static factories (CreatSelfCardGroup, CreateOtherGroup,
 * CreateYuanjunGroup or CreateEmptyGroup), which fill cm and pos first and then parse fujiang and
 * jinnang data, because the fujiang parser finds main cards in cm. dicFujiangs is a reverse index
 * of dicGroupFujiang, and each method here that rebuilds or edits dicGroupFujiang ends by calling
 * RefreshFujiangs. ShiliGroupModel pairs a normal group and a yuanjun group split from one
 * '%'-separated string. InterceptorModel holds timing and log fields, and KnowHowModel parses
 * comma-separated id and count pairs.
 */
using System;
using System.Collections.Generic;
using DataResource;
using UnityEngine;
/// <summary>
/// Slot index i ties together cm[i], pos[i] and jinnangs[i]; the lookup methods find a card's slot
/// by scanning cm and then read the other two arrays at that index.
/// </summary>
public class CardGroupModel
{
    /// <summary>
    /// CreateEmptyGroup, and CreateOtherGroup when the player id is found, also point
    /// role.otherPlayerGroup back at the new group.
    /// </summary>
    public RoleData role;
    /// <summary>
    /// GetGroupName in ShiliGroupModel reads its name at index num - 1, so there num counts from 1.
    /// </summary>
    public int num;
    public string name;
    /// <summary>
    /// Five slots; a null entry is an empty slot, and every scan here skips nulls.
    /// </summary>
    public CardModel[] cm = new CardModel[5];
    public Vector2[] pos = new Vector2[5];
    /// <summary>
    /// A value of 0 means no jinnang: GetAllJinnangIds skips it and GetJinnang casts the raw value
    /// to AiType.
    /// </summary>
    public int[] jinnangs = new int[5];
    /// <summary>
    /// Maps a card held in cm to an array of three fujiang cards, in which null entries are unused;
    /// lookups go through the key card object, not its pcId.
    /// </summary>
    public Dictionary<CardModel, CardModel[]> dicGroupFujiang = new Dictionary<CardModel, CardModel[]>();
    /// <summary>
    /// Reverse of dicGroupFujiang, fujiang card to its main card; only RefreshFujiangs writes it,
    /// so it is stale until that runs.
    /// </summary>
    public Dictionary<CardModel, CardModel> dicFujiangs = new Dictionary<CardModel, CardModel>();
    public bool isCurrent;
    /// <summary>
    /// While true, DeserializeFujiang keeps raw pcids in simpleFujiangs instead of card objects;
    /// RefreshSimpleCard resolves them and clears this flag.
    /// </summary>
    public bool isSimple;
    /// <summary>
    /// Main card pcid to three fujiang pcids, where 0 means an empty entry; filled only by the
    /// simple branch of DeserializeFujiang.
    /// </summary>
    public Dictionary<int, int[]> simpleFujiangs = new Dictionary<int, int[]>();


    /// <summary>
    /// Rebinds each slot and each fujiang entry to the object currently held in dicCardsPool under
    /// the same pcId, so the group follows a reloaded pool. A slot becomes null when its pcId is
    /// missing from the pool, or when ShiLiCardSystem lists it in dicYuanjunToMe and reports it
    /// expired.
    /// </summary>
    public void RefreshAllCardModel(Dictionary<int, CardModel> dicCardsPool)
    {
        ShiLiCardSystem shicSystem = ShiLiCardSystem.inst;
        for (int i = 0; i < cm.Length; i++)
        {
            if (cm[i] != null && dicCardsPool.ContainsKey(cm[i].pcId))
            {
                // Cards listed in dicYuanjunToMe stay only while isYuanjunToMeExpired returns
                // false; all others need only be in the pool.
                if (shicSystem.dicYuanjunToMe.ContainsKey(cm[i].pcId))
                {
                    
                    if (shicSystem.isYuanjunToMeExpired(cm[i].pcId))
                    {
                        cm[i] = null;
                    }
                    else
                    {
                        cm[i] = dicCardsPool[cm[i].pcId];
                    }
                }
                else
                {
                    cm[i] = dicCardsPool[cm[i].pcId];
                }
            }
            else
            {
                cm[i] = null;
            }
        }

        // The map is rebuilt into a new dictionary because its keys change to the pool's objects
        // and a dictionary can't be changed during foreach; entries whose key pcId is not in the
        // pool, or whose value is null, are dropped.
        Dictionary<CardModel, CardModel[]> tmp = new Dictionary<CardModel, CardModel[]>();
        foreach (KeyValuePair<CardModel, CardModel[]> pair in dicGroupFujiang)
        {
            CardModel cardModel = pair.Key;
            CardModel[] fujiangs = pair.Value;
            if (cardModel != null && dicCardsPool.ContainsKey(cardModel.pcId) && fujiangs != null)
            {
                CardModel newCardModel = dicCardsPool[cardModel.pcId];
                // Each entry gets a fresh array of three; a fujiang missing from the pool leaves
                // its entry null.
                tmp[newCardModel] = new CardModel[3];
                for (int i = 0; i < fujiangs.Length; i++)
                {
                    if (fujiangs[i] != null && dicCardsPool.ContainsKey(fujiangs[i].pcId))
                    {
                        CardModel newFujiang = dicCardsPool[fujiangs[i].pcId];
                        tmp[newCardModel][i] = newFujiang;
                    }
                }
            }
        }
        dicGroupFujiang = tmp;

        // Runs last so that dicFujiangs refers to the new objects rather than the replaced ones.
        RefreshFujiangs();
    }

    //创建自己玩家的卡组
    public static CardGroupModel CreatSelfCardGroup(int num, Dictionary<string, object> dicGroup)
    {
        // Builds the local player's group from dicGroup["cards"], a flat list read in a fixed
        // order: isCurrent flag (1 means true), fujiang string, jinnang string, five triples of
        // pcid, x and y, then the name and one more element, so the list needs at least 20
        // entries.
        CardGroupModel groupModel = new CardGroupModel();
        List<object> dataGroup = dicGroup["cards"] as List<object>;

        int index = 0;
        groupModel.role = RoleData.Own();
        groupModel.num = num;
        groupModel.isCurrent = int.Parse(dataGroup[index++].ToString()) == 1 ? true : false;
        string sFujiang = dataGroup[index++].ToString();
        string sJinnang = dataGroup[index++].ToString();
        for (int i = 0; i < 5; i++)
        {
            // Each slot reads three consecutive entries after the first three, so slot i reads
            // entries 3+3i to 5+3i; for example slot 2 reads entries 9, 10 and 11.
            int pcid = int.Parse(dataGroup[index++].ToString());
            int xpos = int.Parse(dataGroup[index++].ToString());
            int ypos = int.Parse(dataGroup[index++].ToString());

            // The looked-up card is stored as returned, and the position is set whether or not a
            // card was found.
            groupModel.cm[i] = CardSystem.GetInstance().GetOwnCardByPCId(pcid);
            groupModel.pos[i] = new Vector2(xpos, ypos);
        }
        groupModel.name = dataGroup[index++].ToString();
        string fightpoint = dataGroup[index++].ToString();
        Dictionary<int, CardModel> dicCards = CardSystem.GetInstance().DicOwnCards;
        // Must follow the slot loop: DeserializeFujiang looks up main cards in cm, and fujiang
        // cards are resolved against the player's own card dictionary.
        groupModel.DeserializeFujiang(sFujiang, false, dicCards);
        groupModel.DeserializeJinnang(sJinnang);
        return groupModel;
    }

    /// <summary>
    /// Returns a group with all slots empty and isCurrent true; role must be non-null, and
    /// role.otherPlayerGroup is overwritten, so after two calls with the same role the later group
    /// is the one it points to.
    /// </summary>
    public static CardGroupModel CreateEmptyGroup(int num, RoleData role, string groupName = "")
    {
        CardGroupModel groupModel = new CardGroupModel();
        groupModel.role = role;
        role.otherPlayerGroup = groupModel;
        groupModel.num = num;
        groupModel.name = groupName;
        groupModel.isCurrent = true;
        groupModel.isSimple = false;
        return groupModel;
    }

    //创建别的玩家的卡组，只有一个人
    public static CardGroupModel CreateOtherGroup(GroupModelType modelType, string netString, bool isSimple, Dictionary<int, CardModel> dicCardsPool, RoleData role, string groupName = "")
    {
        // Wraps the single role in a one-entry pool keyed by its PlayerID, so the pool overload
        // finds it only when the string carries that same player id.
        Dictionary<int, RoleData> rolePool = new Dictionary<int, RoleData>();
        rolePool[role.PlayerID] = role;
        return CreateOtherGroup(modelType, netString, isSimple, dicCardsPool, rolePool, groupName);
    }

    public static CardGroupModel CreateOtherGroup(GroupModelType modelType, string netString, bool isSimple, Dictionary<int, CardModel> dicCardsPool, Dictionary<int, RoleData> rolePool, string groupName = "")
    {
        // Expects "playerid;fujiang;jinnang;coms;fight[;num]". For example
        // "7;;;11,12,0,0,0,1,2,0,0,0,3,4,0,0,0;500;2" gives player 7, num 2, pcid 11 at (1,3) in
        // slot 0 and pcid 12 at (2,4) in slot 1.
        string[] params1 = netString.Split(';');

        int index = 0;
        int playerid = int.Parse(params1[index++]);
        string sFujiang = params1[index++];
        string sJinnang = params1[index++];
        string sOthersComs = params1[index++];
        int[] pcids = new int[5];
        int[] x = new int[5];
        int[] y = new int[5];
        // coms holds exactly 15 values grouped by field (five pcids, then five x, then five y),
        // unlike the per-card triples of CreatSelfCardGroup; any other count logs an error and
        // leaves all three arrays zero, so every slot ends up empty.
        string[] tmp = sOthersComs.Split(',');
        if (tmp.Length == 15)
        {
            int tmpIndex = 0;
            for (int i = 0; i < 5; i++)
            {
                pcids[i] = int.Parse(tmp[tmpIndex++]);
            }
            for (int i = 0; i < 5; i++)
            {
                x[i] = int.Parse(tmp[tmpIndex++]);
            }
            for (int i = 0; i < 5; i++)
            {
                y[i] = int.Parse(tmp[tmpIndex++]);
            }
        }
        else
        {
            Debug.LogError("sOthersComs个数错误!");
        }
        string fightpoint = params1[index++];

        // num is an optional sixth field and defaults to 0 when absent.
        int num = (params1.Length > index) ? int.Parse(params1[index++]) : 0;
        CardGroupModel gModel = new CardGroupModel();
        RoleData role = null;
        // An unknown player id logs an error but the group is still built, with a null role.
        if (rolePool.ContainsKey(playerid))
        {
            role = rolePool[playerid];
            role.otherPlayerGroup = gModel;
        }
        else
        {
            Debug.LogError("err! 没有此玩家id:" + playerid);
        }
        gModel.role = role;
        gModel.num = num;
        gModel.name = groupName;
        gModel.isCurrent = true;
        gModel.isSimple = isSimple;
        for (int i = 0; i < 5; i++)
        {
            int pcid = pcids[i];
            int xpos = x[i];
            int ypos = y[i];
            CardModel card = null;
            // pcid 0 marks an empty slot; an unknown pcid logs an error and also leaves the slot
            // empty.
            if (pcid == 0)
            {
                card = null;
            }
            else if (dicCardsPool.ContainsKey(pcid))
            {
                card = dicCardsPool[pcid];
            }
            else
            {
                Debug.LogError("没有此PCID：" + pcid);
            }

            // Empty slots always get position zero, whatever x and y the string held for them.
            Vector2 pos1 = Vector2.zero;
            if (card != null)
            {
                pos1 = new Vector2(xpos, ypos);
            }
            gModel.cm[i] = card;
            gModel.pos[i] = pos1;
        }

        
        // Fujiang and jinnang parsing come after the slots are filled, since the fujiang parser
        // finds main cards by pcid in cm.
        gModel.DeserializeFujiang(sFujiang, isSimple, dicCardsPool);
        gModel.DeserializeJinnang(sJinnang);
        return gModel;
    }

    /// <summary>
    /// Parses packs of five comma values, each "pcid,fujiang1,fujiang2,fujiang3,jinnang", into slot
    /// k for pack k, so at most five packs fit the five slots. For example "21,31,0,0,4" puts card
    /// 21 in slot 0 with fujiang 31 in its first entry and jinnang 4. An empty string gives an
    /// empty group; a value count that is not a multiple of five returns null.
    /// </summary>
    public static CardGroupModel CreateYuanjunGroup(int num, string netStringYuanjun, Dictionary<int, CardModel> dicCardsPool, RoleData role)
    {
        CardGroupModel group = new CardGroupModel();
        group.role = role;
        group.num = num;
        group.name = string.Empty;
        group.isCurrent = false;
        group.isSimple = false;
        if (!string.IsNullOrEmpty(netStringYuanjun))
        {
            string[] tmp2 = netStringYuanjun.Split(',');
            int packCount = 5;
            if (tmp2.Length % packCount == 0)
            {
                int tmpIdx = 0;
                while (tmpIdx < tmp2.Length)
                {
                    // The slot index is taken before tmpIdx moves on; a pack starting at value 10
                    // goes to slot 10 / 5 = 2.
                    int idx = tmpIdx / packCount;
                    int pcid = int.Parse(tmp2[tmpIdx++]);

                    int pcidFujiang1 = int.Parse(tmp2[tmpIdx++]);
                    int pcidFujiang2 = int.Parse(tmp2[tmpIdx++]);
                    int pcidFujiang3 = int.Parse(tmp2[tmpIdx++]);
                    int jinnang = int.Parse(tmp2[tmpIdx++]);

                    // A pcid missing from the pool leaves the slot empty, yet the jinnang and
                    // position of that slot are still set.
                    if (dicCardsPool.ContainsKey(pcid))
                    {
                        CardModel card = dicCardsPool[pcid];
                        if (card != null)
                        {
                            group.cm[idx] = card;
                            group.dicGroupFujiang[card] = new CardModel[3];
                            if (dicCardsPool.ContainsKey(pcidFujiang1))
                            {
                                group.dicGroupFujiang[card][0] = dicCardsPool[pcidFujiang1];
                            }
                            if (dicCardsPool.ContainsKey(pcidFujiang2))
                            {
                                group.dicGroupFujiang[card][1] = dicCardsPool[pcidFujiang2];
                            }
                            if (dicCardsPool.ContainsKey(pcidFujiang3))
                            {
                                group.dicGroupFujiang[card][2] = dicCardsPool[pcidFujiang3];
                            }
                        }
                    }
                    group.jinnangs[idx] = jinnang;
                    group.pos[idx] = new Vector2(2, 0);//援军不初始化位置
                }

            }
            else
            {
                Debug.LogError("err! 数据错误！ sYuanjuns:" + netStringYuanjun);
                return null;
            }
        }
        // Runs on the empty-string path too, so dicFujiangs is always in step with dicGroupFujiang
        // on return.
        group.RefreshFujiangs();
        return group;
    }

    //把某个武将的副将信息设置进去
    void DeserializeFujiang(string sParamFujiang, bool isSimple, Dictionary<int, CardModel> dicCards)
    {
        // Clears dicGroupFujiang and rebuilds it from groups of four comma values: a main pcid,
        // which must already be in cm, followed by three fujiang pcids. For example "11,31,32,0"
        // gives card 11 the fujiang cards 31 and 32 and a null third entry when 0 is not a key. A
        // value count not divisible by four parses nothing and logs an error.
        dicGroupFujiang.Clear();
        if (!string.IsNullOrEmpty(sParamFujiang))
        {
            string[] tmp = sParamFujiang.Split(',');
            if (tmp.Length % 4 == 0)
            {
                for (int i = 0; i < tmp.Length; i += 4)
                {
                    int pcidZhujiang = int.Parse(tmp[i]);
                    int pcidFujiang1 = int.Parse(tmp[i + 1]);
                    int pcidFujiang2 = int.Parse(tmp[i + 2]);
                    int pcidFujiang3 = int.Parse(tmp[i + 3]);
                    var zhujiang = this.GetCardByPcid(pcidZhujiang);
                    if (zhujiang != null)
                    {
                        // The full branch resolves fujiang pcids through dicCards, leaving entries
                        // null when an id is missing or dicCards is null; the simple branch stores
                        // the raw pcids instead.
                        if (!isSimple)
                        {
                            dicGroupFujiang[zhujiang] = new CardModel[3];
                            if (dicCards != null)
                            {
                                if (dicCards.ContainsKey(pcidFujiang1))
                                {
                                    dicGroupFujiang[zhujiang][0] = dicCards[pcidFujiang1];
                                }
                                if (dicCards.ContainsKey(pcidFujiang2))
                                {
                                    dicGroupFujiang[zhujiang][1] = dicCards[pcidFujiang2];
                                }
                                if (dicCards.ContainsKey(pcidFujiang3))
                                {
                                    dicGroupFujiang[zhujiang][2] = dicCards[pcidFujiang3];
                                }
                            }
                        }
                        else
                        {
                            // simpleFujiangs is not cleared here, so a main pcid seen before is
                            // logged as an error and keeps its first entry.
                            if (!simpleFujiangs.ContainsKey(pcidZhujiang))
                            {
                                simpleFujiangs[pcidZhujiang] = new int[3] { pcidFujiang1, pcidFujiang2, pcidFujiang3 };
                            }
                            else
                            {
                                Debug.LogError("ERR! 已设置此simpleFujiangs!");
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError("err, 没有这个上阵武将！");
                    }
                }

            }
            else
            {
                Debug.LogError("副将个数错误！" + tmp.Length);
            }
        }
        // Runs even after a parse error, so dicFujiangs matches whatever dicGroupFujiang holds.
        RefreshFujiangs();
    }
    //把信息设置到卡组中
    public void DeserializeJinnang(string sParamJinnang)
    {
        // Resets all five jinnangs to 0, then reads "slot,value" pairs; "0,3,4,7" sets slot 0 to 3
        // and slot 4 to 7. Slot numbers must lie in 0 to 4, and an odd value count leaves every
        // slot at 0.
        for (int i = 0; i < jinnangs.Length; i++)
        {
            jinnangs[i] = 0;
        }

        if (!string.IsNullOrEmpty(sParamJinnang))
        {
            string[] tmp = sParamJinnang.Split(',');
            if (tmp.Length % 2 == 0)
            {
                for (int i = 0; i < tmp.Length; i += 2)
                {
                    int index = int.Parse(tmp[i]);
                    int jinnang = int.Parse(tmp[i + 1]);
                    this.jinnangs[index] = jinnang;
                }
            }
            else
            {
                Debug.LogError("锦囊个数错误！" + tmp.Length);
            }
        }
    }

    /// <summary>
    /// Converts a simple group into a full one using dicCards; a group that is not simple is logged
    /// as an error but converted anyway, and isSimple ends false in both cases.
    /// </summary>
    public void RefreshSimpleCard(Dictionary<int, CardModel> dicCards)
    {
        if (!isSimple)
        {
            Debug.LogError("err! 此卡组不是简化的卡组");
        }
        isSimple = false;
        for (int i = 0; i < this.cm.Length; i++)
        {
            if (this.cm[i] != null)
            {
                // This local shadows the cm field, which is why the field is reached through
                // this.cm in this loop.
                var cm = OtherPlayerHelper.GetData(dicCards, this.cm[i].pcId);
                if (cm != null)
                {
                    // A found card updates the slot's existing object in place through
                    // InitWithCard; a slot whose card is not found becomes empty.
                    this.cm[i].InitWithCard(cm);
                }
                else
                {
                    this.cm[i] = null;
                }
            }
        }
        // Fujiang arrays are rebuilt from the stored pcids; a main pcid no longer in any slot is
        // dropped, and a pcid of 0 stays null without a lookup.
        dicGroupFujiang.Clear();
        foreach (KeyValuePair<int, int[]> pair in this.simpleFujiangs)
        {
            int pcidZhujiang = pair.Key;
            int[] fujiangPcids = pair.Value;
            var zhujiang = this.GetGroupCardByPcId(pcidZhujiang);
            if (zhujiang != null)
            {
                CardModel fujiang1 = null;
                CardModel fujiang2 = null;
                CardModel fujiang3 = null;
                if (fujiangPcids[0] != 0)
                {
                    fujiang1 = OtherPlayerHelper.GetData(dicCards, fujiangPcids[0]);
                }
                if (fujiangPcids[1] != 0)
                {
                    fujiang2 = OtherPlayerHelper.GetData(dicCards, fujiangPcids[1]);
                }
                if (fujiangPcids[2] != 0)
                {
                    fujiang3 = OtherPlayerHelper.GetData(dicCards, fujiangPcids[2]);
                }
                dicGroupFujiang[zhujiang] = new CardModel[3] { fujiang1, fujiang2, fujiang3 };
            }
        }
        RefreshFujiangs();
    }

    /// <summary>
    /// Only a card that already has an entry can be changed, otherwise the call does nothing. The
    /// array is stored as given, so later edits to it show through dicGroupFujiang but reach
    /// dicFujiangs only at the next RefreshFujiangs.
    /// </summary>
    public void ModefiedFujiang(CardModel cm, CardModel[] fujiangs)
    {
        if (dicGroupFujiang.ContainsKey(cm))
        {
            dicGroupFujiang[cm] = fujiangs;
            RefreshFujiangs();
        }
    }

    //设置Fujiangs
    public void RefreshFujiangs()
    {
        // Rebuilds the reverse index from scratch. If the same fujiang card sits under two main
        // cards, the one enumerated later wins. Each value array must be non-null.
        dicFujiangs.Clear();
        foreach (KeyValuePair<CardModel, CardModel[]> pair in dicGroupFujiang)
        {
            CardModel card = pair.Key;
            CardModel[] models = pair.Value;
            for (int i = 0; i < models.Length; i++)
            {
                if (models[i] != null)
                    dicFujiangs[models[i]] = card;
            }
        }
    }

    //取出可能有的锦囊编号
    public List<int> GetAllJinnangIds()
    {
        // Returns the non-zero jinnangs in slot order, with repeats kept; {3,0,3,0,7} gives
        // [3,3,7].
        List<int> lsResult = new List<int>();
        for (int i = 0; i < this.jinnangs.Length; i++)
        {
            if (this.jinnangs[i] != 0)
            {
                lsResult.Add(this.jinnangs[i]);
            }
        }
        return lsResult;
    }
    //计算出此组耗费武力值
    public int CalculateSumFight()
    {
        // Sums each filled slot's CalculateFightWithGroup, passing this group to it; a group with
        // no cards returns 0.
        int result = 0;
        for (int i = 0; i < this.cm.Length; i++)
        {
            if (this.cm[i] != null)
            {
                result += this.cm[i].CalculateFightWithGroup(this);
            }
        }
        return result;
    }

    /// <summary>
    /// With the default true the list always has five entries, nulls included, in slot order; with
    /// false it matches GetCardModelListWithoutNull.
    /// </summary>
    public List<CardModel> GetCardModelList(bool isContainsNullCM = true)
    {
        List<CardModel> list = new List<CardModel>();
        for (int i = 0; i < cm.Length; i++)
        {
            if (isContainsNullCM)
            {
                list.Add(cm[i]);
            }
            else if (cm[i] != null)
            {
                list.Add(cm[i]);
            }
        }
        return list;
    }

    public List<CardModel> GetCardModelListWithoutNull()
    {
        List<CardModel> list = new List<CardModel>();
        for (int i = 0; i < cm.Length; i++)
        {
            if (cm[i] != null)
            {
                list.Add(cm[i]);
            }
        }
        return list;
    }

    public List<CardModel> GetCardModelListWithFujiang()
    {
        // Each main card is followed by its non-null fujiang cards; slot 0 card A with fujiangs
        // [B, null, C] and slot 1 card D give [A, B, C, D].
        List<CardModel> list = new List<CardModel>();
        for (int i = 0; i < cm.Length; i++)
        {
            if (cm[i] != null)
            {
                list.Add(cm[i]);
                if (dicGroupFujiang.ContainsKey(cm[i]))
                {
                    CardModel[] fujiangs = this.dicGroupFujiang[cm[i]];
                    for (int j = 0; j < fujiangs.Length; j++)
                    {
                        if (fujiangs[j] != null)
                        {
                            list.Add(fujiangs[j]);
                        }
                    }
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Main cards are matched by pcId, but fujiang cards by == against card, and fujiang arrays are
    /// searched only for keys that sit in a slot; card must be non-null.
    /// </summary>
    public bool IsCardInModelList(CardModel card, bool isContainsFuJiang = true)
    {
        for (int i = 0; i < cm.Length; i++)
        {
            if (cm[i] != null && cm[i].pcId == card.pcId)//主将
            { return true; }

            if (isContainsFuJiang && cm[i] != null && dicGroupFujiang.ContainsKey(cm[i])) //副将
            {
                CardModel[] fujiangs = this.dicGroupFujiang[cm[i]];
                for (int j = 0; j < fujiangs.Length; j++)
                {
                    if (fujiangs[j] == card)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same walk as IsCardInModelList, but both main and fujiang cards are matched by cardId and
    /// fujiangs are always searched.
    /// </summary>
    public bool IsCardInModelListWithFujiangByCardId(CardModel card)
    {
        for (int i = 0; i < cm.Length; i++)
        {
            if (cm[i] != null && cm[i].cardId == card.cardId)//主将
            { return true; }

            if (cm[i] != null && dicGroupFujiang.ContainsKey(cm[i])) //副将
            {
                CardModel[] fujiangs = this.dicGroupFujiang[cm[i]];
                for (int j = 0; j < fujiangs.Length; j++)
                {
                    if (fujiangs[j] != null && fujiangs[j].cardId == card.cardId)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    //判断卡组是否包含此武将
    public bool ContainsCard(int pcid, bool includeFujiang = false)
    {
        // Slots are checked first; with includeFujiang every dicGroupFujiang value is searched,
        // including entries whose key is no longer in a slot.
        for (int i = 0; i < this.cm.Length; i++)
        {
            if (this.cm[i] != null && this.cm[i].pcId == pcid)
            {
                return true;
            }
        }
        if (includeFujiang)
        {
            foreach (KeyValuePair<CardModel, CardModel[]> pair in this.dicGroupFujiang)
            {
                CardModel[] cms = pair.Value;
                for (int i = 0; i < cms.Length; i++)
                {
                    if (cms[i] != null && cms[i].pcId == pcid)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    //判断卡组是否包含此武将
    public bool ContainsCardByCardID(int cardID, bool includeFujiang = false)
    {
        // Same as ContainsCard, but matching on cardId instead of pcId.
        for (int i = 0; i < this.cm.Length; i++)
        {
            if (this.cm[i] != null && this.cm[i].cardId == cardID)
            {
                return true;
            }
        }
        if (includeFujiang)
        {
            foreach (KeyValuePair<CardModel, CardModel[]> pair in this.dicGroupFujiang)
            {
                CardModel[] cms = pair.Value;
                for (int i = 0; i < cms.Length; i++)
                {
                    if (cms[i] != null && cms[i].cardId == cardID)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }
    /// <summary>
    /// Returns the stored array itself, not a copy, so edits to it change the group without
    /// updating dicFujiangs; null when the pcid is in no slot or has no entry.
    /// </summary>
    public CardModel[] GetFujiangs(int pcid)
    {
        var zhujiang = GetCardByPcid(pcid);
        if (zhujiang == null) return null;
        if (this.dicGroupFujiang.ContainsKey(zhujiang))
        {
            return dicGroupFujiang[zhujiang];
        }
        return null;
    }

    //判断这个副将是否属于这个主将
    public bool isOwnFujiang(CardModel zhujiang, CardModel fujiang)
    {
        // Looks up the main card by pcId and compares fujiang with == against its three entries;
        // zhujiang must be non-null, while a null fujiang returns false.
        if (fujiang == null)
        {
            return false;
        }
        CardModel[] fujiangs = this.GetFujiangs(zhujiang.pcId);
        if (fujiangs == null)
        {
            return false;
        }
        for (int i = 0; i < fujiangs.Length; i++)
        {
            if (fujiang == fujiangs[i])
            {
                return true;
            }
        }
        return false;
    }

    //判断其他的卡牌是否是主将的副将
    public CardModel fujiangForOtherCard(CardModel cm)
    {
        // Answers from dicFujiangs, so the result is only as current as the last RefreshFujiangs;
        // returns null for a card that is not a fujiang.
        if (this.dicFujiangs.ContainsKey(cm))
        {
            return dicFujiangs[cm];
        }
        return null;
    }

    /// <summary>
    /// Returns the first key, in dictionary enumeration order, whose array holds a card with the
    /// same cardId as selectedCm, or null if none does.
    /// </summary>
    public CardModel GetZhujiangForSameCard(CardModel selectedCm)
    {
        foreach (KeyValuePair<CardModel, CardModel[]> pair in this.dicGroupFujiang)
        {
            CardModel[] cms = pair.Value;
            foreach (CardModel item in cms)
            {
                if (item != null && item.cardId == selectedCm.cardId)
                    return pair.Key;
            }
        }
        return null;
    }

    /// <summary>
    /// Compares only the slot cards, and by name rather than by id.
    /// </summary>
    public bool GetGroupCardForSameCard(CardModel selectedCm)
    {
        for (int i = 0; i < this.cm.Length; i++)
        {
            if (this.cm[i] != null && this.cm[i].name == selectedCm.name)
            {
                return true;
            }
        }
        return false;
    }

    //取出第一个为主将的卡牌
    public CardModel GetGroupCardByPcId(int pcid)
    {
        // Performs the same scan as GetCardByPcid and returns the lowest slot holding the pcid.
        for (int i = 0; i < this.cm.Length; i++)
        {
            if (this.cm[i] != null && this.cm[i].pcId == pcid)
            {
                return this.cm[i];
            }
        }
        return null;
    }

    //取出武将位置对应的锦囊
    public AiType GetJinnang(CardModel cm)
    {
        // Finds the slot by == and casts its jinnang to AiType; a card in no slot gives BaseAI. A
        // null argument matches the first empty slot, so with slot 3 empty it returns
        // (AiType)jinnangs[3].
        for (int i = 0; i < 5; i++)
        {
            if (this.cm[i] == cm)
            {
                return (AiType)this.jinnangs[i];
            }
        }
        return AiType.BaseAI;
    }

    //取出武将位置对应的坐标
    public Vector2 GetPosition(CardModel cm)
    {
        // Finds the slot by == and returns its position; a card in no slot gives Vector2.zero, the
        // same value CreateOtherGroup stores for empty slots.
        for (int i = 0; i < 5; i++)
        {
            if (this.cm[i] == cm)
            {
                return this.pos[i];
            }
        }
        return Vector2.zero;
    }

    public bool IsExitedInThisGroup(CardModel cm)
    {
        // A null card gives false; otherwise presence is decided by pcId among the slot cards
        // only, not the fujiang cards.
        if (cm == null)
        {
            return false;
        }
        if (GetCardByPcid(cm.pcId) == null)
        { return false; }
        else
        { return true; }
    }

    //查看此卡组是否有卡牌
    public bool HasAnyCard()
    {
        for (int i = 0; i < this.cm.Length; i++)
        {
            if (this.cm[i] != null)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// DeserializeFujiang and GetFujiangs depend on this scan, so fujiang data can only attach to
    /// cards already placed in cm.
    /// </summary>
    public CardModel GetCardByPcid(int pcid)
    {
        for (int i = 0; i < this.cm.Length; i++)
        {
            if (this.cm[i] != null && this.cm[i].pcId == pcid)
            {
                return this.cm[i];
            }
        }
        return null;
    }

    //注意！！！：这个这个函数要与实际战场的Team类保持一样
    public List<TeamBonusItemData> GetTeamAdditions(bool isIgnoreCardsCount = false)
    {
        // Tests every entry of the camp_addition.json table against the five slots. Column 3 is
        // the rule type and column 4 its parameter: type 1 needs every card's camp to equal it,
        // type 2 every GetKindBig value, type 3 every listed cardId present, and type 4 every card
        // to be CardSex.Woman. A matching entry becomes a TeamBonusItemData built from columns 0
        // and 2 and from 5 onward.
        CardModel[] cms = this.cm;
        List<TeamBonusItemData> lsResult = new List<TeamBonusItemData>();
        Dictionary<string, object> dicAttris = DataService.GetData("camp_addition.json") as Dictionary<string, object>;
        foreach (var pair in dicAttris)
        {
            int index = int.Parse(pair.Key);
            List<object> datas = pair.Value as List<object>;
            int type = int.Parse(datas[3].ToString());
            string param = datas[4].ToString();
            // qualifies starts true; each rule can only clear it. With isIgnoreCardsCount set, empty
            // slots are skipped, so a team of three matching cards still qualifies. Without it,
            // any empty slot rules the bonus out. An unknown type never qualifies.
            bool qualifies = true;
            if (type == 1)
            {
                int countryNeed = int.Parse(param);
                for (int i = 0; i < cms.Length; i++)
                {
                    if (cms[i] != null)
                    {
                        if (cms[i].camp != countryNeed)
                        {
                            qualifies = false;
                            break;
                        }
                    }
                    else
                    {
                        if (!isIgnoreCardsCount)
                        {
                            qualifies = false;
                            break;
                        }
                        continue;
                    }
                }
            }
            else if (type == 2)
            {
                int categoryNeed = int.Parse(param);
                for (int i = 0; i < cms.Length; i++)
                {
                    if (cms[i] != null)
                    {
                        if ((int)cms[i].GetKindBig() != categoryNeed)
                        {
                            qualifies = false;
                            break;
                        }
                    }
                    else
                    {
                        if (!isIgnoreCardsCount)
                        {
                            qualifies = false;
                            break;
                        }
                        continue;
                    }
                }
            }
            else if (type == 3)
            {
                // Each filled slot removes one matching id from the needed list, so "101;101"
                // needs two cards with cardId 101; cards whose ids are not listed do not rule the
                // bonus out.
                string[] itemIdStrs = param.Split(';');
                List<int> needIds = new List<int>();
                for (int i = 0; i < itemIdStrs.Length; i++)
                {
                    needIds.Add(int.Parse(itemIdStrs[i]));
                }
                for (int i = 0; i < cms.Length; i++)
                {
                    if (cms[i] != null)
                    {

                        if (needIds.Contains(cms[i].cardId))
                        {
                            needIds.Remove(cms[i].cardId);
                        }
                    }
                    else
                    {
                        if (!isIgnoreCardsCount)
                        {
                            qualifies = false;
                            break;
                        }
                        continue;
                    }
                }
                if (needIds.Count > 0)
                {
                    qualifies = false;
                }
            }
            else if (type == 4)
            {
                for (int i = 0; i < cms.Length; i++)
                {
                    if (cms[i] != null)
                    {
                        if (cms[i].sex != CardSex.Woman)
                        {
                            qualifies = false;
                            break;
                        }
                    }
                    else
                    {
                        if (!isIgnoreCardsCount)
                        {
                            qualifies = false;
                            break;
                        }
                        continue;
                    }
                }
            }
            else
            {
                qualifies = false;
            }
            if (qualifies)
            {
                // From column 5 the row holds power, refreshTime and remainCount, then eleven
                // attribute floats in columns 8 to 18, psid and pslv in 19 and 20, and hurt in
                // column 21, so each matching row needs at least 22 columns.
                string actionIconName = datas[0].ToString();
                string teamDescription = datas[1].ToString();
                string teamName = datas[2].ToString();
                int resultIndex = 5;
                int power = int.Parse(datas[resultIndex++].ToString());
                int refreshTime = int.Parse(datas[resultIndex++].ToString());
                int remainCount = int.Parse(datas[resultIndex++].ToString());
                ArmyAttriModel armyAdditionAttri = new ArmyAttriModel();
                armyAdditionAttri.atk_speed = float.Parse(datas[resultIndex++].ToString());
                armyAdditionAttri.atk_distance = float.Parse(datas[resultIndex++].ToString());
                armyAdditionAttri.move_speed = float.Parse(datas[resultIndex++].ToString());
                armyAdditionAttri.critical_rate = float.Parse(datas[resultIndex++].ToString());
                armyAdditionAttri.tenacity = float.Parse(datas[resultIndex++].ToString());
                armyAdditionAttri.hit_rate = float.Parse(datas[resultIndex++].ToString());
                armyAdditionAttri.hide_rate = float.Parse(datas[resultIndex++].ToString());
                armyAdditionAttri.armor = float.Parse(datas[resultIndex++].ToString());
                armyAdditionAttri.skill_armor = float.Parse(datas[resultIndex++].ToString());
                armyAdditionAttri.armor_chuantou = float.Parse(datas[resultIndex++].ToString());
                armyAdditionAttri.skill_chuantou = float.Parse(datas[resultIndex++].ToString());
                armyAdditionAttri.psid = int.Parse(datas[resultIndex++].ToString());
                armyAdditionAttri.pslv = int.Parse(datas[resultIndex++].ToString());
                float hurt = float.Parse(datas[resultIndex++].ToString());
                TeamBonusItemData itemData = new TeamBonusItemData(index, actionIconName, teamName, armyAdditionAttri, power, refreshTime, remainCount, hurt);
                lsResult.Add(itemData);
            }
        }
        return lsResult;
    }
}

/// <summary>
/// Adds a time value to CardModel; IsExpired is true once TimeSystem's RemainTime for that value
/// drops to zero or below.
/// </summary>
public class ShiliCardModel : CardModel
{
    public int time;

    public ShiliCardModel():base()
    {

    }

    public bool IsExpired()
    {
        return TimeSystem.GetInstance().RemainTime(this.time) <= 0;
    }
}

/// <summary>
/// Pairs a normal group with a yuanjun group and a bufang value; the sum and name methods read
/// groupNormal and groupYuanjun without null checks, so both must be set.
/// </summary>
public class ShiliGroupModel
{
    public CardGroupModel groupNormal;
    public CardGroupModel groupYuanjun;
    /// <summary>
    /// Set from the second ';' field of the string's second part in CreateShiliGroup, or to num in
    /// CreateEmptyShiliGroup.
    /// </summary>
    public int bufang;//布防，是天下之分阵营竞争的结果
    

    /// <summary>
    /// Sums only one of the two groups, chosen by isYuanjun; CaculateTotalFight adds both.
    /// </summary>
    public int CaculateSumFight(bool isYuanjun)
    {
        if (!isYuanjun)
        {
            return groupNormal.CalculateSumFight();
        }
        else
        {
            return groupYuanjun.CalculateSumFight();
        }
    }

    public string GetGroupName()
    {
        // num must be at least 1 for the index; num 1 reads the first entry of ShiliGroupNames.
        return Strings._(Strings.ShiliGroupNames[groupNormal.num - 1], true);
    }

    public int GetGroupNum()
    {
        return groupNormal.num;
    }

    public int CaculateTotalFight()
    {
        int result = groupNormal.CalculateSumFight()+groupYuanjun.CalculateSumFight();
        return result;
    }




    //创建一个空的分组
    public static ShiliGroupModel CreateEmptyShiliGroup(int num, RoleData role)
    {
        // Both groups get the same num and role; the second CreateEmptyGroup call leaves
        // role.otherPlayerGroup pointing at the yuanjun group.
        ShiliGroupModel sgModel = new ShiliGroupModel();
        CardGroupModel normalGroup = CardGroupModel.CreateEmptyGroup(num, role);
        CardGroupModel yuanjunGroup = CardGroupModel.CreateEmptyGroup(num, role);
        sgModel.groupNormal = normalGroup;
        sgModel.groupYuanjun = yuanjunGroup;
        sgModel.bufang = num;
        return sgModel;
    }

    //注意：里面创建带有武力值的卡组则不进行武力值的检查，以免浪费资源
    public static ShiliGroupModel CreateShiliGroup(string netString, bool isSimple, Dictionary<int, CardModel> dicCardsPool, RoleData role)
    {
        // Expects "normal%shili". The normal part goes to CreateOtherGroup in its single-role
        // form, and the shili part is "yuanjuns;bufang". Any empty, malformed or failed part
        // returns null. For example "7;;;11,12,0,0,0,1,2,0,0,0,3,4,0,0,0;500;2%21,31,0,0,4;3"
        // gives normal num 2, yuanjun slot 0 holding card 21, and bufang 3.
        ShiliGroupModel sgModel = new ShiliGroupModel();
        if (string.IsNullOrEmpty(netString))
        {
            return null;
        }
        string[] netData = netString.Split('%');
        if(netData.Length != 2)
        {
            Debug.LogError("err! 数据错误！ netString:" + netString);
            return null;
        }

        string netStringNormal = netData[0];
        string netStringShili = netData[1];

        //1. 初始化normal卡组
        CardGroupModel normalGroup = CardGroupModel.CreateOtherGroup(GroupModelType.ShiLi, netStringNormal, isSimple, dicCardsPool, role);
        sgModel.groupNormal = normalGroup;

        //2. 初始化yuanjun卡组
        string[] tmp1 = netStringShili.Split(';');
        // The field count needs only to be even, so four or more fields also pass and everything
        // after the first two is ignored.
        int pairCount = 2;
        if (tmp1.Length % pairCount == 0)
        {
            string sYuanjuns = tmp1[0];
            sgModel.bufang = int.Parse(tmp1[1]);

            // The yuanjun group reuses the normal group's num; it does not touch
            // role.otherPlayerGroup, which keeps pointing at the normal group. It returns null
            // only when its string is not a multiple of five values, which makes this whole call
            // return null.
            CardGroupModel yuanjunGroup = CardGroupModel.CreateYuanjunGroup(normalGroup.num, sYuanjuns, dicCardsPool, role);
            if (yuanjunGroup != null)
            {
                sgModel.groupYuanjun = yuanjunGroup;
            }
            else
            {
                Debug.LogError("err! 数据错误！ sYuanjuns:" + sYuanjuns);
                return null;
            }
        }
        else
        {
            Debug.LogError("err! 数据错误！ netStringShili:" + netStringShili);
            return null;
        }
        return sgModel;
    }

    //对normalGroup
    public List<TeamBonusItemData> GetTeamAdditions()
    {
        // Reads the same table and columns as CardGroupModel.GetTeamAdditions but tests only the
        // normal group and always needs all five slots. count rises slot by slot from slot 0 and
        // stops at the first empty or failing card, and an entry applies only when count reaches
        // 5. Camps [2,2,2,2,1] against a type 1 rule for camp 2 give count 4, so no bonus.
        CardModel[] cms = this.groupNormal.cm;
        List<TeamBonusItemData> lsResult = new List<TeamBonusItemData>();
        Dictionary<string, object> dicAttris = DataService.GetData("camp_addition.json") as Dictionary<string, object>;
        foreach (var pair in dicAttris)
        {
            int index = int.Parse(pair.Key);
            List<object> datas = pair.Value as List<object>;
            int type = int.Parse(datas[3].ToString());
            string param = datas[4].ToString();
            int count = 0;
            if (type == 1)
            {
                int countryNeed = int.Parse(param);
                for (int i = 0; i < cms.Length; i++)
                {
                    if (cms[i] != null)
                    {
                        if (cms[i].camp == countryNeed)
                        {
                            count++;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            else if (type == 2)
            {
                int categoryNeed = int.Parse(param);
                for (int i = 0; i < cms.Length; i++)
                {
                    if (cms[i] != null)
                    {
                        if ((int)cms[i].GetKindBig() == categoryNeed)
                        {
                            count++;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            else if (type == 3)
            {
                string[] itemIdStrs = param.Split(';');
                List<int> needIds = new List<int>();
                for (int i = 0; i < itemIdStrs.Length; i++)
                {
                    needIds.Add(int.Parse(itemIdStrs[i]));
                }
                // Here count tallies filled slots up to the first empty one, and any listed id
                // left unmatched resets it to 0; an unknown rule type leaves count at 0.
                for (int i = 0; i < cms.Length; i++)
                {
                    if (cms[i] != null)
                    {
                        count++;
                        if (needIds.Contains(cms[i].cardId))
                        {
                            needIds.Remove(cms[i].cardId);
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                if (needIds.Count > 0)
                {
                    count = 0;
                }
            }
            else if (type == 4)
            {
                for (int i = 0; i < cms.Length; i++)
                {
                    if (cms[i] != null)
                    {
                        if (cms[i].sex == CardSex.Woman)
                        {
                            count++;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            if (count == 5)
            {
                string actionIconName = datas[0].ToString();
                string teamDescription = datas[1].ToString();
                string teamName = datas[2].ToString();
                int resultIndex = 5;
                int power = int.Parse(datas[resultIndex++].ToString());
                int refreshTime = int.Parse(datas[resultIndex++].ToString());
                int remainCount = int.Parse(datas[resultIndex++].ToString());
                ArmyAttriModel armyAdditionAttri = new ArmyAttriModel();
                armyAdditionAttri.atk_speed = float.Parse(datas[resultIndex++].ToString());
                armyAdditionAttri.atk_distance = float.Parse(datas[resultIndex++].ToString());
                armyAdditionAttri.move_speed = float.Parse(datas[resultIndex++].ToString());
                armyAdditionAttri.critical_rate = float.Parse(datas[resultIndex++].ToString());
                armyAdditionAttri.tenacity = float.Parse(datas[resultIndex++].ToString());
                armyAdditionAttri.hit_rate = float.Parse(datas[resultIndex++].ToString());
                armyAdditionAttri.hide_rate = float.Parse(datas[resultIndex++].ToString());
                armyAdditionAttri.armor = float.Parse(datas[resultIndex++].ToString());
                armyAdditionAttri.skill_armor = float.Parse(datas[resultIndex++].ToString());
                armyAdditionAttri.armor_chuantou = float.Parse(datas[resultIndex++].ToString());
                armyAdditionAttri.skill_chuantou = float.Parse(datas[resultIndex++].ToString());
                armyAdditionAttri.psid = int.Parse(datas[resultIndex++].ToString());
                armyAdditionAttri.pslv = int.Parse(datas[resultIndex++].ToString());
                float hurt = float.Parse(datas[resultIndex++].ToString());
                TeamBonusItemData itemData = new TeamBonusItemData(index, actionIconName, teamName, armyAdditionAttri, power, refreshTime, remainCount, hurt);
                lsResult.Add(itemData);
            }
        }
        return lsResult;
    }

}




//全局拦截器的model
namespace DataResource
{
    /// <summary>
    /// Holds one interception record: method and module names, start and end times, a log text and
    /// an auth flag, each behind a plain property, plus a derived TimeCost.
    /// </summary>
    public class InterceptorModel : Model
    {
        /// <summary>
        /// 拦截方法名
        /// </summary>
        private string methodName;
        /// <summary>
        /// 拦截开始时间
        /// </summary>
        private DateTime startTime;
        /// <summary>
        /// 拦截结束时间
        /// </summary>
        private DateTime endTime;
        /// <summary>
        /// 拦截过程记录
        /// </summary>
        private string log;
        /// <summary>
        /// 调拦截的模块
        /// </summary>
        private string moduleName;
        /// <summary>
        /// 拦截器
        /// </summary>
        private bool isAuthPass;

        public string MethodName
        {
            get { return methodName; }
            set { methodName = value; }
        }

        public DateTime StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }

        public DateTime EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }

        public string TimeCost
        {
            get
            {
                // Formats the end-minus-start TimeSpan with its default format; times 1.5 seconds
                // apart give "00:00:01.5000000", and an end before the start gives a negative
                // span.
                return (endTime - startTime).ToString();
            }
        }

        public string Log
        {
            get { return log; }
            set { log = value; }
        }

        public string ModuleName
        {
            get { return moduleName; }
            set { moduleName = value; }
        }

        public bool IsAuthPass
        {
            get { return isAuthPass; }
            set { isAuthPass = value; }
        }
    }
}

public class KnowHowModel
{
    /// <summary>
    /// Reads comma-separated "itemID,itemNum" pairs; "5,2,9,1" gives (5,2) and (9,1). The loop runs
    /// only while two values remain, so a trailing odd value is left unread and an empty string
    /// gives an empty list; str must be non-null.
    /// </summary>
    public static List<TipBagData> GetTipBagsFromNetString(string str)
    {
        List<TipBagData> lsResult = new List<TipBagData>();
        string[] tmp1 = str.Split(',');
        int index = 0;
        while (index < tmp1.Length - 1)
        {
            int itemID = int.Parse(tmp1[index++].ToString());
            int itemNum = int.Parse(tmp1[index++].ToString());
            TipBagData tbData = new TipBagData(itemID, itemNum);
            lsResult.Add(tbData);
        }
        return lsResult;
    }
}
