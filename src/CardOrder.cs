/*
 * Filters and sorts lists of CardModel for the card list views. Each filter returns a new list of
 * matching cards in their original order and leaves the input untouched.
 * GetCardListByDifferentValue instead sorts the given list in place and returns that same list.
 * The comparators put higher stat values first and break ties by ascending cardId. The fujiang
 * filter reads the current scene to find which group is being edited.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardOrder {
    public CardOrder () {
    }

    /// <summary>
    /// Keeps cards whose rarity equals the argument exactly. The result is empty when none match.
    /// </summary>
    public static List<CardModel> GetCardListByRarity (List<CardModel> originCards, int ririty) {
        List<CardModel> cards = new List<CardModel> ();
        for (int i = 0; i < originCards.Count; i++) {
            CardModel cm = originCards[i];
            if (cm.rarity == ririty) {
                cards.Add (cm);
            }
        }
        return cards;
    }

    /// <summary>
    /// Keeps cards whose camp equals the country argument.
    /// </summary>
    public static List<CardModel> GetCardListByCountry (List<CardModel> originCards, int country) {
        List<CardModel> cards = new List<CardModel> ();
        for (int i = 0; i < originCards.Count; i++) {
            CardModel cm = originCards[i];
            if (cm.camp == country) {
                cards.Add (cm);
            }
        }
        return cards;
    }

    /// <summary>
    /// Filter 1 keeps cards that are keys of the edited group's dicFujiangs, and filter 2 keeps
    /// cards whose sex is CardSex.Woman. Any other filter value returns an empty list.
    /// </summary>
    public static List<CardModel> GetFujiangOrFemaleCards (List<CardModel> originCards, int filter) {
        CardGroupModel group = null;
        //首先判断为哪一次查看
        if (SceneManager.GetInstance ().CurSceneCmd == Scenes.ShiLiCardGroupEdit) {
            // The ShiLi group is split into normal and yuanjun halves, and isYuanjunView picks the
            // one on screen, as CardHelper.GetEditGroup also does.
            ShiliGroupModel shiliModel = ShiLiCardSystem.inst.GetGroupByNum (ShiLiCardGroupEditCtrl.inst.curGroupNum);
            if (ShiLiCardGroupEditCtrl.inst.isYuanjunView) {
                group = shiliModel.groupYuanjun;
            } else {
                group = shiliModel.groupNormal;
            }
        } else if (SceneManager.GetInstance ().CurSceneCmd == Scenes.CardGroupEdit) {
            group = CardSystem.GetInstance().CurrentCardList;
        } else if (SceneManager.GetInstance().CurSceneCmd == Scenes.KuaFuCardGroupEdit) {
            group = KuaFuCardSystem.inst.GetGroupByNum(KuaFucardGroupEditCtrl.inst.curGroupNum);
            Debug.LogError("跨服相关:TOCHECK");
        }

        List<CardModel> cards = new List<CardModel> ();
        // group stays null outside the three editor scenes, and then no card is a deputy.
        if (filter == 1 && group != null) {//副将,选择所有副将
            for (int i = 0; i < originCards.Count; i++) {
                CardModel cm = originCards[i];
                if (group.dicFujiangs.ContainsKey(cm)) {
                    cards.Add (cm);
                }
            }
        } else if (filter == 2) {//美女
            for (int i = 0; i < originCards.Count; i++) {
                CardModel cm = originCards[i];
                if (cm.sex == CardSex.Woman) {
                    cards.Add (cm);
                }
            }
        }
        return cards;
    }

    public static List<CardModel> GetCardListByJob (List<CardModel> originCards, int job) {
        List<CardModel> cards = new List<CardModel> ();
        for (int i = 0; i < originCards.Count; i++) {
            CardModel cm = originCards[i];
            if (cm.job == job) {
                cards.Add (cm);
            }
        }
        return cards;
    }

    public static List<CardModel> GetCardListByKind (List<CardModel> originCards, int kind) {
        List<CardModel> cards = new List<CardModel> ();
        for (int i = 0; i < originCards.Count; i++) {
            CardModel cm = originCards[i];
            // GetKindBig is cast to int so it can be compared with the plain kind number.
            if ((int) cm.GetKindBig () == kind) {
                cards.Add (cm);
            }
        }
        return cards;
    }

    /// <summary>
    /// Hp sorts by hp, At by force, It by intell and Power by fightWithoutGroup. Any other SORTWAY
    /// value returns the list unchanged. Because the caller's list is sorted in place, every holder
    /// of that list sees the new order.
    /// </summary>
    public static List<CardModel> GetCardListByDifferentValue (List<CardModel> originCards, SORTWAY sortway) {
        switch (sortway) {
            case SORTWAY.Hp:
                originCards.Sort (SortByHP);
                break;
            case SORTWAY.At:
                originCards.Sort (SortByAT);
                break;
            case SORTWAY.It:
                originCards.Sort (SortByIT);
                break;
            case SORTWAY.Power:
                originCards.Sort (SortByPower);
                break;
        }
        return originCards;
    }
    /// <summary>
    /// Example: hp 100 against 80 returns -1, so 100 comes first. Equal hp with cardId 5 against 7
    /// also returns -1, so 5 comes first. Zero is returned only when both hp and cardId match.
    /// </summary>
    public static int SortByHP (CardModel a, CardModel b) {
        //优先按照值大小
        if (a.hp > b.hp) {
            return -1;
        } else if (a.hp < b.hp) {
            return 1;
        } else {
            //值相同则按卡ID顺序
            if (a.cardId > b.cardId) {
                return 1;
            } else if (a.cardId < b.cardId) {
                return -1;
            } else {
                return 0;
            }
        }
    }

    /// <summary>
    /// Same ordering as SortByHP, applied to intell.
    /// </summary>
    public static int SortByIT (CardModel a, CardModel b) {
        //优先按照值大小
        if (a.intell > b.intell) {
            return -1;
        } else if (a.intell < b.intell) {
            return 1;
        } else {
            //值相同则按卡ID顺序
            if (a.cardId > b.cardId) {
                return 1;
            } else if (a.cardId < b.cardId) {
                return -1;
            } else {
                return 0;
            }
        }
    }

    /// <summary>
    /// Same ordering as SortByHP, applied to force.
    /// </summary>
    public static int SortByAT (CardModel a, CardModel b) {
        //优先按照值大小
        if (a.force > b.force) {
            return -1;
        } else if (a.force < b.force) {
            return 1;
        } else {
            //值相同则按卡ID顺序
            if (a.cardId > b.cardId) {
                return 1;
            } else if (a.cardId < b.cardId) {
                return -1;
            } else {
                return 0;
            }
        }
    }

    /// <summary>
    /// Same ordering as SortByHP, applied to fightWithoutGroup.
    /// </summary>
    public static int SortByPower (CardModel a, CardModel b) {
        //优先按照值大小
        if (a.fightWithoutGroup > b.fightWithoutGroup) {
            return -1;
        } else if (a.fightWithoutGroup < b.fightWithoutGroup) {
            return 1;
        } else {
            //值相同则按卡ID顺序
            if (a.cardId > b.cardId) {
                return 1;
            } else if (a.cardId < b.cardId) {
                return -1;
            } else {
                return 0;
            }
        }
    }

}
