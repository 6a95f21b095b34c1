/*
 * Defines the per-card stat row and a ScriptableObject asset that holds card rows in one full list
 * and two faction lists.
 */
using UnityEngine;
using BattleLogic;
using Object = UnityEngine.Object;

[System.Serializable]
public class CardData
{
    public int id;
    public int strength;
    public int intelligence;
    public float agile;
    public float moveSpeed;

    public int maxHealthPoint;
    public int healthPoint;
    public float normalVolectiy;

    public int cost;
    public int rarity;
    public int level;

    public CardFaction faction;
    public CardKindBig type;
    public CardNation nation;

    public string name;

    public Vector2 coordinary;
    public float attackRange;

    public float critRate;
    public float hitRate;
    public float tenacity;
    public float dodgeRate;
}

public class CardInfo : ScriptableObject
{
    /// <summary>
    /// CardInfoManager maps card ids to positions in this list; it does not read the faction lists.
    /// </summary>
    public System.Collections.Generic.List<CardData> Data;
    public System.Collections.Generic.List<CardData> RedFactionCards;
    public System.Collections.Generic.List<CardData> BlueFactionCards;
}
