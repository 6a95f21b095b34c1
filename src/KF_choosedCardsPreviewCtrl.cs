/*
 * A dialog that previews a card list. Show opens the frame at depth 250 and stores it, and Init
 * fills the grid. An empty or null list shows only a tip. Otherwise the tip is cleared, the cards
 * are ordered by power and one simple card is created per entry. OnClickReturn destroys the dialog
 * through the stored frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class KF_choosedCardsPreviewCtrl : MonoBehaviour 
{
    public UIGrid cmAnchorGrid;
    public UILabel title;
    public UILabel tip;
    private CommonDialogFrameCtrl _frameCtrl;

	// Use this for initialization
	void Start () {
        title.text = Strings.@_(Strings.KuaFuBiSaiKaZu, true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public static void Show(List<CardModel> cards)
    {
        CommonDialogFrameCtrl frameCtrl = CommonDialogFrameCtrl.ShowFrameWithoutCommonBg("ScenePrefabs/KuaFu/KF_choosedCardsPreview", 1f, 250);
        KF_choosedCardsPreviewCtrl KF_choosedCardsPreviewCtrl = frameCtrl.GetComponentInChildren<KF_choosedCardsPreviewCtrl>();
        KF_choosedCardsPreviewCtrl._frameCtrl = frameCtrl;
        KF_choosedCardsPreviewCtrl.Init(cards);
    }

    void Init(List<CardModel> cards)
    {
        // The early return leaves the grid empty, with only the tip text showing.
        if (cards == null || cards.Count == 0)
        {
            tip.text = Strings.@_(Strings.KuaFu_NoChoosedCards, true);
            return;
        }
        else
        {
            tip.text = string.Empty;
        }
        
        CardOrder.GetCardListByDifferentValue(cards, SORTWAY.Power);  // 牌库排序
        GameObject anchor = cmAnchorGrid.gameObject;
        for (int i = 0; i < cards.Count; i++)
        {
            LoadSimpleCard lsc = LoadSimpleCard.ShowSimpleCard(null, cards[i], anchor, Vector3.zero, 0.7f, 255, false, true, true, "Default");
            // The zero-padded names keep the card objects ordered by index, for example Card_0003.
            lsc.gameObject.name = "Card_" + i.ToString("#0000");

            // Sets the flag so the grid lays the cards out later rather than once per card
            // immediately.
            cmAnchorGrid.repositionNow = true;
        }
    }

    void OnClickReturn()
    {
        _frameCtrl.DestoryDialog();
    }
}
