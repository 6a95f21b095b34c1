/// <summary>
/// How an award icon shows its count: as a gain or as a cost.
/// </summary>
public enum AwardItemType
{
	TypeDefault,
	TypeCost
}
