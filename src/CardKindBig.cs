/// <summary>
/// The three big troop kinds.
/// </summary>
public enum CardKindBig
{
	Foot,
	Archer,
	Knight
}
