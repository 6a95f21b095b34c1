/*
 * Loads the CardInfo asset from Resources once, on the first GetInst call, and maps each card id
 * to its position in the Data list for lookups.
 */
using System.Collections.Generic;
using BattleLogic;

public class CardInfoManager
{
    private CardInfo _cardInfo;

    private Dictionary<uint, int> _mapIDtoCardData = new Dictionary<uint, int>();
    public CardInfoManager() { }

    private static CardInfoManager _instance = null;

    public void InitCardInfo()
    {
        var card = UnityEngine.Resources.Load("CardInfo");
        _cardInfo = card as CardInfo;
        for (int i = 0; i < _cardInfo.Data.Count; ++i)
        {
            uint id = (uint)_cardInfo.Data[i].id;
            // For duplicate ids, the first row wins.
            if (_mapIDtoCardData.ContainsKey(id) == false)
            {
                _mapIDtoCardData.Add(id, i);
            }
        }
    }

    public CardData GetCardData(uint id)
    {
        if (_mapIDtoCardData.ContainsKey(id))
        {
            return _cardInfo.Data[_mapIDtoCardData[id]];
        }
        // Unknown ids return null instead of throwing.
        return null;
    }

    public int GetRandomCard()
    {
        // The integer Range excludes its upper bound, so every row index can be picked. The method
        // returns the card's id, not the index.
        int id = UnityEngine.Random.Range(0, _cardInfo.Data.Count);
        return _cardInfo.Data[id].id;
    }

    public CardInfo CardInfo
    {
        get { return _cardInfo; }
    }

    public static CardInfoManager GetInst()
    {
        if (_instance == null)
        {
            _instance = new CardInfoManager();
            _instance.InitCardInfo();
        }
        return _instance;
    }
}
