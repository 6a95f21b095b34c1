/*
 * Drives the edit screen for the KuaFu card groups numbered 1 to 3, which KuaFuCardSystem holds. A
 * static GroupNum remembers the selected group across scene loads. Start checks the matching tab,
 * and the tab handlers load that group and refresh the red points. Buttons first commit the group
 * through Common.JudgeAndCommitGroup and then move to another scene. The screen also shows the
 * current group's summed fight value, plays an effect when that value rises, and toggles red
 * points on the tabs using static checks over open slots, card upgrades and level-gated assistant
 * slots.
 */
using UnityEngine;
using System.Collections.Generic;

public class KuaFucardGroupEditCtrl : MonoBehaviour
{
		public int curGroupNum;
		public UILabel[] groupTitles;
		public UILabel paiDui;
		public UILabel groupAddTip;  //第一排的说明 
		public UILabel btnFinishLabel;
		public UILabel btnLabelBuZhen;
		public UILabel btnRechooseCardsLabel;
		public KuaFuLoadCardGroupCtrl loadCardGroupCtrl;
		public Transform cardFilterAnchor;
	
		public UICheckbox btnCheckZuoJun;
		public UICheckbox btnCheckZhongJun;
		public UICheckbox btnCheckYouJun;
		public GameObject rpZuoJun;
		public GameObject rpZhongJun;
		public GameObject rpYouJUn;
		private RedPointDialogCtrl _rpZuoJun = null;
		private RedPointDialogCtrl _rpZhongJun = null;
		private RedPointDialogCtrl _rpYouJUn = null;

		private int _fightCapacityWhenInScene = 0;  //卡组编辑界面一开始的战斗力
		private int _lastCostum = 0;                //最近更改后的卡组战斗力
		public GameObject addZLEffect;              //界面的战斗力增加特效
		public GameObject zlTips;                   //鼠标按住战力后 显示的tips 界面

		/// <summary>
		/// Set in Awake and cleared in OnDestroy; GetCurKuaFuGroupModel reads curGroupNum through
		/// it, so that method works only while this screen exists.
		/// </summary>
		private static KuaFucardGroupEditCtrl _inst;
		public static KuaFucardGroupEditCtrl inst{
				get{
						return _inst;
				}
		}
		private static OnFinishSaveOwnCardList uw;
		/// <summary>
		/// Holds 1, 2 or 3 and is static, so it survives leaving this scene; ResetKuaFu sets it
		/// back to 1.
		/// </summary>
		public static int GroupNum = 1;// 默认左军
		bool _isFirstInScene = true;

		void Awake(){
				_inst = this;
				ResortCardList.ShowCardFilter(cardFilterAnchor, new Vector3(0f, -96f, 0f), 0.9f, "3DUI");
				initAwake();

		}

		/// <summary>
		/// Subscribing here and unsubscribing in OnDisable keeps the static filter event from
		/// calling a disabled or destroyed controller.
		/// </summary>
		void OnEnable(){
				MiniBoxCardFilter.onFilterResult += RefreshSlideCards;
		}

		void OnDisable(){
				MiniBoxCardFilter.onFilterResult -= RefreshSlideCards;
		}

		void OnDestroy(){
				_inst = null;
		}

		void initAwake(){
				paiDui.text = Strings._(Strings.bottomCardGroupTitle);
				groupAddTip.text = Strings._(Strings.HasNoAdd);
				btnLabelBuZhen.text = Strings._(Strings.SetZhen);
				btnFinishLabel.text = Strings._(Strings.Finish);
				btnRechooseCardsLabel.text = Strings._(Strings.KuafuChCards);
				for (var i = 0; i<groupTitles.Length; i++){
						if (groupTitles[i] != null && Strings._(Strings.KuaFuGroupNames[i]) != null){
								groupTitles[i].text = Strings._(Strings.KuaFuGroupNames[i]);
						}
				}

		}

		void Start ()
		{
				// Starting at 0 means the first JudgeAndRefreshGroup call for any group from 1 to
				// 3 is never treated as the group already shown.
				curGroupNum = 0;
				if (GroupNum == 1){
						btnCheckZuoJun.isChecked = true;
				}
				else if (GroupNum == 2){
						btnCheckZhongJun.isChecked = true;
				}
				else if (GroupNum == 3){
						btnCheckYouJun.isChecked = true;
				}

		}

		public static void ResetKuaFu(){
				//每次选完牌后 要默认左军
				GroupNum = 1;
		}

		void OnClickFinish(){
		}

		/// <summary>
		/// The groups are emptied before the commit, so the change is committed and then the
		/// card-choosing scene opens.
		/// </summary>
		void OnClickReChooseCards(){
				//把现有编队里的牌 全部清空
				KuaFuCardSystem.inst.ClearAllGroup();
				Common.JudgeAndCommitGroup(GroupModelType.KuaFu, delegate() {
						App.Forward(Scenes.KuaFuChooseCards);
				});
		}

		void OnClickFormation ()
		{
				Common.JudgeAndCommitGroup(GroupModelType.KuaFu, delegate() {
						FormationCtrl.groupType = GroupModelType.KuaFu;
						FormationCtrl.groupNum = GetCurKuaFuGroupModel().num;
						App.Forward(Scenes.Formation);
				});
		}

		/// <summary>
		/// Picking the group already shown reloads nothing; otherwise both the instance and the
		/// static number are updated before loading.
		/// </summary>
		void JudgeAndRefreshGroup(int num)
		{
				if (curGroupNum == num){
						Debug.Log("已经在此卡组");
						return;
				}
				curGroupNum = num;
				GroupNum = num;
				loadCardGroupCtrl.StartLoad();
		}

		void RefreshSlideCards(List<CardModel> resultList, string labelName, MiniBoxCardFilter.NowFilter currFilter)
		{
				GameObject container = ObjectManage.GetMarkObject("SlideCardsContainer");
				container.GetComponent<CardsSlideBarRefresh>().ReLoad(resultList);
		}

		/// <summary>
		/// The first call that finds the label records a baseline. The effect plays only when the
		/// value beats both the baseline and the last peak. With a baseline of 1000, a value of
		/// 1200 plays it, 1100 does not, and 1300 plays it again.
		/// </summary>
		public void SetTempCostLabel()
		{

				int fightCapacity = 0;

				CardGroupModel aCardModel = this.GetCurKuaFuGroupModel();
				if (aCardModel != null){
						fightCapacity = aCardModel.CalculateSumFight();
				}
				GameObject oj = ObjectManage.GetMarkObject("CostCur");

				if (oj != null){
						UILabel label = oj.GetComponent<UILabel>();
						label.text = fightCapacity.ToString();

						if (_isFirstInScene){
								_isFirstInScene = false;
								_fightCapacityWhenInScene = fightCapacity;
						}

						EffectController ec = addZLEffect.GetComponent<EffectController>();

						if (fightCapacity > _fightCapacityWhenInScene && fightCapacity > this._lastCostum && ec != null){
								ec.Play(false);
								this._lastCostum = fightCapacity;
								playScaleShow();
						}
				}
		}

		public void playScaleShow()
		{
				float scaleTime = 1f;
				Transform tras = ObjectManage.GetMarkObject("CostCur").transform;
				Vector3 v3 = tras.localPosition;
				TweenScale tpT = TweenScale.Begin(ObjectManage.GetMarkObject("CostCur"), scaleTime, new Vector3(tras.localPosition.x, 133.8f, 0.0f), v3);
				tpT.method = UITweener.Method.EaseOut;
				EventDelegate.Add(tpT.onFinished, delegate() {
				}, true);
		}

		CardGroupModel GetCurKuaFuGroupModel()
		{
				int curNum = KuaFucardGroupEditCtrl.inst.curGroupNum;
				CardGroupModel gm = KuaFuCardSystem.inst.GetGroupByNum(curNum);
				return gm;
		}



		/// <summary>
		/// The three assistant open levels are read from config on every call, and int.Parse throws
		/// if a value is missing or not a number.
		/// </summary>
		public void RefreshRedpoints()
		{
				CardGroupModel zuoModel = KuaFuCardSystem.inst.GetGroupByNum(1);
				CardGroupModel zhongModel = KuaFuCardSystem.inst.GetGroupByNum(2);
				CardGroupModel youModel = KuaFuCardSystem.inst.GetGroupByNum(3);
				int mainGroupOpenSlot = mainGroupOpenSlotCount();//开启多少格子
				int fjOneOpenLv = int.Parse(ConfigSystem.GetInstance().GetParamByKey("assistant1"));
				int fjTwoOpenLv = int.Parse(ConfigSystem.GetInstance().GetParamByKey("assistant2"));
				int fjThreeOpenLv = int.Parse(ConfigSystem.GetInstance().GetParamByKey("assistant3"));

				bool zuoJunRedPoint = false;
				if (MainGroupHasRedPoint(zuoModel, mainGroupOpenSlot, fjOneOpenLv, fjTwoOpenLv, fjThreeOpenLv)){
						zuoJunRedPoint = true;
				}
				bool zhongJunRedPoint = false;
				if (MainGroupHasRedPoint(zhongModel, mainGroupOpenSlot, fjOneOpenLv, fjTwoOpenLv, fjThreeOpenLv)){
						zhongJunRedPoint = true;
				}
				bool youJunRedPoint = false;
				if (MainGroupHasRedPoint(youModel, mainGroupOpenSlot, fjOneOpenLv, fjTwoOpenLv, fjThreeOpenLv)){
						youJunRedPoint = true;
				}
				showRedpoint(zuoJunRedPoint, rpZuoJun, ref _rpZuoJun);
				showRedpoint(zhongJunRedPoint, rpZhongJun, ref _rpZhongJun);
				showRedpoint(youJunRedPoint, rpYouJUn, ref _rpYouJUn);
		}

		/// <summary>
		/// Keeps at most one red point per anchor through the ref field. Hiding destroys it and
		/// sets the field to null, so a later show creates a new one.
		/// </summary>
		void showRedpoint(bool isShow, GameObject rpAnchor, ref RedPointDialogCtrl _rp)
		{
				if (isShow){
						if (_rp == null){
								_rp = RedPointDialogCtrl.Show(rpAnchor,
				                                              0, 	20,
				                                              true, "3DUI"
				                                              );
						}
				}
				else{
						if (_rp != null){
								_rp.DestoryGo();
								_rp = null;
						}
				}
		}




		void OnClickZuoJun(bool isChecked)
		{
				if (isChecked){
						JudgeAndRefreshGroup(1);
						RefreshRedpoints();

						// The selected tab clears its own red point right after the refresh, so
						// the active group never shows one.
						showRedpoint(false, rpZuoJun, ref _rpZuoJun);

				}
		}

		void OnClickZhongJun(bool isChecked)
		{
				if (isChecked){
						JudgeAndRefreshGroup(2);
						RefreshRedpoints();
						showRedpoint(false, rpZhongJun, ref _rpZhongJun);
				}
		}

		void OnClickYouJun(bool isChecked)
		{
				if (isChecked){
						JudgeAndRefreshGroup(3);
						RefreshRedpoints();
						showRedpoint(false, rpYouJUn, ref _rpYouJUn);
				}
		}

		void OnClickHelp()
		{
		}

		/// <summary>
		/// Returns true as soon as any non-null group qualifies, and false for an empty dictionary.
		/// Null entries are skipped here, while MainGroupHasRedPoint treats a null group as needing
		/// a red point.
		/// </summary>
		public static bool KuaFuGroupHasRedPoint()
		{
				Dictionary<int, CardGroupModel> dic = KuaFuCardSystem.inst.dicKuaFuGroups;
				int mainGroupOpenSlot = mainGroupOpenSlotCount();//开启多少格子
				int fjOneOpenLv = int.Parse(ConfigSystem.GetInstance().GetParamByKey("assistant1"));
				int fjTwoOpenLv = int.Parse(ConfigSystem.GetInstance().GetParamByKey("assistant2"));
				int fjThreeOpenLv = int.Parse(ConfigSystem.GetInstance().GetParamByKey("assistant3"));

				foreach (KeyValuePair<int, CardGroupModel> kvp in dic){
						CardGroupModel value = kvp.Value;
						if (value != null && MainGroupHasRedPoint(value, mainGroupOpenSlot, fjOneOpenLv, fjTwoOpenLv, fjThreeOpenLv)){
								return true;
						}
				}

				return false;
		}


		/// <summary>
		/// Checks run in order and the first hit returns true: a null group, fewer cards than open
		/// slots (4 slots and 3 cards is true), then for each card an upgrade, a skill, an army
		/// grade below its maximum or a free assistant slot.
		/// </summary>
		public static bool MainGroupHasRedPoint(CardGroupModel group, int openSlotCount, int fjOneOpenLv, int fjTwoOpenLv, int fjThreeOpenLv)
		{
				if (group == null){
						return true;
				}

				int cardCount = 0;
				CardModel[] cmode = group.cm;
				for (int i = 0; i < cmode.Length; i++){
						if (cmode[i] != null){
								cardCount++;
						}
				}
				//武将位有空的
				if (openSlotCount > cardCount){
						return true;
				}
				for (int i = 0; i < cmode.Length; i++){
						CardModel cm = cmode[i];
						if (cm == null){
								continue;
						}
						//武将升级
						if (CardSystem.IsCardCanBeDevelop(cm, RoleData.Own().Lv, LevelOpenSystem.openLv(BattleUILogicType.JingDuAdd))){
								return true;
						}
						//武将可以开启特技了
						if (CardSystem.IsCardCanBeUpSKill(cm, RoleData.Own().Lv, LevelOpenSystem.openLv(BattleUILogicType.SkillAdd))){
								return true;
						}
						//武将军衔未达到上限
						if (CardSystem.GetArmyGradeByKindSmall(cm.card_kind_small) < CardSystem.GetMaxArmyGrade(cm.GetKindBig())){
								return true;
						}
						if (CardHelper.IsCardCanAddFujiang(group, cm, fjOneOpenLv, fjTwoOpenLv, fjThreeOpenLv, RoleData.Own().Lv)){
								return true;
						}
				}

				return false;
		}


		//普通列阵 总共开启的位置 武将数量（不包含待机武将）
		public static int mainGroupOpenSlotCount()
		{
				int openZlCardSlot = 1;

				bool notOpen = false;
				int lv = 0;

				lv = LevelOpenSystem.openLv(22);
				notOpen = RoleData.Own().Lv < lv;
				if (!notOpen){
						openZlCardSlot++;
				}

				lv = LevelOpenSystem.openLv(6);
				notOpen = RoleData.Own().Lv < lv;
				if (!notOpen){
						openZlCardSlot++;
				}

				lv = LevelOpenSystem.openLv(8);
				notOpen = RoleData.Own().Lv < lv;
				if (!notOpen){
						openZlCardSlot++;
				}

				lv = LevelOpenSystem.openLv(27);
				notOpen = RoleData.Own().Lv < lv;
				if (!notOpen){
						openZlCardSlot++;
				}


				return openZlCardSlot;
		}

}
