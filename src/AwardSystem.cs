/*
 * Turns award data from server responses into lists of AwardData and answers queries over those
 * lists. The entry points read a string from a response dictionary by key. The preview and
 * sub-award paths parse comma-separated "type,id,count" triples directly. GetAwardsByNetRst wraps
 * the string in brackets and parses it as JSON. Each inner list whose first element contains
 * "new#" goes to the triple parser; any other inner list goes to the fixed-position legacy parser.
 * The query helpers then sum amounts by type or pull out card models.
 */
using System.Collections.Generic;
using UnityEngine;
using EDJson;

public class AwardSystem
{
	
		/// <summary>
		/// Uses the triple parser under the default key "s_subawards" and never merges repeated
		/// cards.
		/// </summary>
		public static List<AwardData> SubAwardsByNetRst(Dictionary<string, object> dicNetRst, 
                                                        string awardKey = "s_subawards")
		{
				return DeserializeAwardsByNetRst(dicNetRst,
				                                 true,
				                                 awardKey,
				                                 false);
		}
		public static List<AwardData> GetAwardsByNetRst(Dictionary<string, object> dicNetRst, 
                                                        string awardKey = "s_awards")
		{
				return DeserializeAwardsByNetRst(dicNetRst, 
                                                  false,
                                                  awardKey,
                                                  false);
		}

        /// <summary>
        /// mergeSameCard is passed through, so a card with count 3 stays one entry when true and
        /// becomes three entries when false.
        /// </summary>
        public static List<AwardData> PreviewAwardsByNetRst(Dictionary<string, object> dicNetRst, bool mergeSameCard = false,
                                                            string awardKey = "s_awards_yl")
		{
				return DeserializeAwardsByNetRst(dicNetRst, 
                                               true,
                                               awardKey,
                                               mergeSameCard);
		}

		/// <summary>
		/// Parses a raw award string directly, with no response dictionary.
		/// </summary>
		public static List<AwardData> PreviewAwardsByNetString(string sAwards, bool mergeSame = false)
		{
				List<AwardData> ret = new List<AwardData>();
				DesearializeAndAddAwardNew(ret, sAwards, mergeSame);
				return ret;
		}

		// Private Methords: 

		static List<AwardData> DeserializeAwardsByNetRst(Dictionary<string, object> dicNetRst,
                                                        bool isYuLan,
                                                        string awardKey,
                                                         bool mergeSameCard)
		{
				List<AwardData> ret = new List<AwardData>();
				// A null dictionary, a missing key or a null value all return an empty list.
				if (dicNetRst != null && dicNetRst.ContainsKey(awardKey) && dicNetRst[awardKey] != null){
						string sAwards = dicNetRst[awardKey].ToString();
                        if (isYuLan){
                            DesearializeAndAddAwardNew(ret, sAwards, mergeSameCard);
                        }
						else{
								sAwards = "[" + sAwards + "]"; //外面要套一层大括号否则Json.Deserialize无法解析
								List<object> olst = Json.Deserialize(sAwards) as List<object>;
								// Each element must itself be a list; a non-list logs an error and
								// is skipped, and an empty list is skipped silently.
								for (int i = 0; i < olst.Count; i++){
										List<object> rstAwards = olst[i] as List<object>;
										if (rstAwards == null){
												Debug.LogError("err! lsAwards == null");
										}
										else{
												if (rstAwards.Count == 0){
														continue;
												}
												string firstKey = rstAwards[0].ToString();
												if (firstKey.Contains("new#")){
                                                        string s_awards_new = rstAwards[0].ToString();
                                                        DesearializeAndAddAwardNew(ret, s_awards_new, mergeSameCard);
                                                }
                                                else{   //旧版奖励协议， networldlevel 0, <hd#s_id,huodong_id.C0.2ws_id.C0.2wld_id> 这样的
                                                        DesearializeAndAddAward(ret, rstAwards);
                                                }
                                        }
								}
						}

				}
				return ret;

		}


        /// <summary>
        /// Accepts either "prefix#triples" with an optional third "#" section, or plain triples.
        /// Text before the first '#' is ignored. The third section is split by ';' into card
        /// strings that are handled after the triples.
        /// </summary>
        private static void DesearializeAndAddAwardNew(List<AwardData> awards, string s_awards_new, bool mergeSameCard)
		{
				string[] arrAward = null;
				string[] arrCards = null;
				if (s_awards_new.Contains("#")){
						string[] arrs = s_awards_new.Split('#');
						arrAward = arrs[1].Split(',');
						if (arrs.Length >= 3) {
								Debug.LogError("已放弃！ err! 奖励内容出错！");
								arrCards = arrs[2].Split(';');					
						}          
				}
				else{
						arrAward = s_awards_new.Split(',');
				}
				if (arrAward != null){
						// A length that is not a multiple of 3 drops every triple with no message.
						// For example, "3,101,2" gives type (AwardType)3, id 101 and count 2.
						if (arrAward.Length % 3 == 0){
								for (int i = 0; i < arrAward.Length; ) {
										AwardType type = (AwardType)int.Parse(arrAward[i++]); 
										int sId = int.Parse(arrAward[i++]);
										int count = int.Parse(arrAward[i++]);
										// Unless merging is asked for, a card count of 3 becomes
										// three separate entries with num 1 each.
										if (type == AwardType.Card && count > 1 && !mergeSameCard){
												//一个娃个翻
												for (int ii = 0; ii < count; ii++){
                                                        AwardData awardData = new AwardData(type, 1, sId);
														// Entries flagged constructError or with num 0 are
														// dropped here and at the other two add sites in
														// this method.
														if (!awardData.constructError && awardData.num != 0) {
																awards.Add(awardData);
														}
												}
										}
										else{
                                                AwardData awardData = new AwardData(type, count, sId);
												if (!awardData.constructError && awardData.num != 0) {
														awards.Add(awardData);
												}
                                        }
								}
						}
				}
				if (arrCards != null){
						for (int i = 0; i < arrCards.Length; i++){
								if (!string.IsNullOrEmpty(arrCards[i])){
										// The first comma field is the main id; the whole card
										// string, not just its fields, is passed to
										// InitPlayerCardWithNetString.
										string[] sCards = arrCards[i].Split(',');
										int main_id = int.Parse(sCards[0]);
										string postfix = sCards[1];

										if (main_id != 0){ //有可能本卡是空的（招募武将之前的卡牌觉醒时）
												CardModel addCard = new CardModel().InitPlayerCardWithNetString(arrCards[i], BattleLogic.CardFaction.Red);
                                                AwardData awardData = new AwardData(addCard);
												if (!awardData.constructError && awardData.num != 0) {
														awards.Add(awardData);
												}
										}
								}
						}
				}
		}

    
        /// <summary>
        /// Legacy layout: a two-element list is a card alone, holding a main id and a card string.
        /// Any other list holds 15 fixed positional fields plus an optional 16th.
        /// </summary>
        private static void DesearializeAndAddAward(List<AwardData> awards, List<object> lsAwards)
		{
				if (lsAwards.Count == 2){//只要卡牌ID
						Debug.Log("GetAwardsByNetRst： 只有卡牌奖励");
						int main_id = int.Parse(lsAwards[0].ToString());
						if (main_id != 0){   //有可能本卡是空的（招募武将之前的卡牌觉醒时）
								string cardStr = lsAwards[1].ToString();
								CardModel addCard = new CardModel().InitPlayerCardWithNetString(cardStr, BattleLogic.CardFaction.Red);

                                AwardData awardData = new AwardData(addCard);
								awards.Add(awardData);
						}
				}
				else{
						// Field order: tongqian, yuanbao, soul, liangcao, exp, shiqi, baoshi,
						// shengwang, violesoul, jinmi id/count, item id/count, card id, card
						// string. A list with 3 to 14 elements throws ArgumentOutOfRangeException.
						int i = 0;
						int tongqian = int.Parse(lsAwards[i++].ToString());
						int yuanbao = int.Parse(lsAwards[i++].ToString());
						int soul = int.Parse(lsAwards[i++].ToString());
						int liangcao = int.Parse(lsAwards[i++].ToString());
						int exp = int.Parse(lsAwards[i++].ToString());
						int shiqi = int.Parse(lsAwards[i++].ToString());
						int baoshi = int.Parse(lsAwards[i++].ToString());
						int shengwang = int.Parse(lsAwards[i++].ToString());
						int violesoul = int.Parse(lsAwards[i++].ToString());       //紫魂
						int jinmi_id = int.Parse(lsAwards[i++].ToString());
						int jinmi_count = int.Parse(lsAwards[i++].ToString());
						int item_id = int.Parse(lsAwards[i++].ToString());
						int item_count = int.Parse(lsAwards[i++].ToString());
						int card_id = int.Parse(lsAwards[i++].ToString());
						string addCardStr = lsAwards[i++].ToString();
						int army_point = 0;
						// The 16th field, army_point, is read only when present and otherwise
						// stays 0.
						if (i < lsAwards.Count) {
								army_point = int.Parse(lsAwards[i++].ToString());
						}

						if (card_id != 0){  //注意，card_id必须最大，道具id必须最小
								CardModel addCard = new CardModel().InitPlayerCardWithNetString(addCardStr, BattleLogic.CardFaction.Red);
                                AwardData awardData = new AwardData(addCard);
								awards.Add(awardData);
						}
						// Results follow this fixed order rather than field order: card first,
						// then yuanbao, liangcao, soul, tongqian and the rest.
						if (yuanbao != 0){
								awards.Add(new AwardData(AwardType.Yuanbao, yuanbao));
						}

						if (liangcao != 0){
								awards.Add(new AwardData(AwardType.Liangcao, liangcao));
						}

						if (soul != 0){
								awards.Add(new AwardData(AwardType.Soul, soul));
						}

						if (tongqian != 0){
								awards.Add(new AwardData(AwardType.Tongqian, tongqian));
						}

						if (exp != 0){
								awards.Add(new AwardData(AwardType.Exp, exp));
						}

						if (shiqi != 0){
								awards.Add(new AwardData(AwardType.Shiqi, shiqi));
						}

						if (baoshi != 0){
								awards.Add(new AwardData(AwardType.Baoshi, baoshi));
						}

						if (shengwang != 0){
								awards.Add(new AwardData(AwardType.Shengwang, shengwang));
						}

						if (violesoul != 0){
								awards.Add(new AwardData(AwardType.Violesoul, violesoul));
						}

						// Id-based awards need both a nonzero id and a nonzero count.
						if (jinmi_count != 0 && jinmi_id != 0){
								awards.Add(new AwardData(AwardType.Jinnang, jinmi_count, jinmi_id));
						}

						if (item_count != 0 && item_id != 0){
								awards.Add(new AwardData(AwardType.Debris, item_count, item_id));
						}

						if (army_point != 0) {
								awards.Add(new AwardData(AwardType.ArmyPoint, army_point));
						}

				}
		}

		/// <summary>
		/// Card always returns 0 because card entries are counted one per entry, not by num. Other
		/// types add up num, so entries of 100 and 50 give 150.
		/// </summary>
		public static int getNumsByTypeExceptCard(List<AwardData> awards, AwardType type)
		{
				if (type == AwardType.Card){
						return 0;
				}
				int total = 0;
				for (int i = 0; i < awards.Count; i++){
						if (awards[i].type == type){
								total += awards[i].num;
						}
				}
				return total;
		}
	
		/// <summary>
		/// Card-type entries whose card is null are left out.
		/// </summary>
		public static List<CardModel> getAwardCards(List<AwardData> awards)
		{
				List<AwardData> datas = getAwardsByType(awards, AwardType.Card);
				List<CardModel> ret = new List<CardModel>();
				for (int i = 0; i < datas.Count; i++){
						if (datas[i].card != null){
								ret.Add(datas[i].card);
						}
				}
				return ret;
		}
		static List<AwardData> getAwardsByType(List<AwardData> awards, AwardType type)
		{
				List<AwardData> retTypes = new List<AwardData>();
				for (int i = 0; i < awards.Count; i++){
						if (awards[i].type == type){
								retTypes.Add(awards[i]);
						}
				}
				return retTypes;
		}

		/// <summary>
		/// The integers from Common.ParsingString are read in groups of type, id and count, and
		/// leftover integers are ignored. For example, [2,7,10,5] gives type 2, id 7 and count 10,
		/// and the 5 is dropped. Unlike the other parsers, nothing here filters constructError or
		/// zero entries.
		/// </summary>
		public static List<AwardData> GetAwardListByTypeIdAndNum(string awardStr)
		{
				List<AwardData> retTypes = new List<AwardData>();

				List<int> intList = Common.ParsingString(awardStr);
				int typeArea = ((intList.Count) / 3); //每一组奖励需要3个属性值

				for (int i = 1; i <= typeArea; i++){
						AwardData awardItem = new AwardData((AwardType)intList[i * 3 - 3], intList[i * 3 - 1], intList[i * 3 - 2]);
						retTypes.Add(awardItem);
				}
								
				return retTypes;
		}
}
