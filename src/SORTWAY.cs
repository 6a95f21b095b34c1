/// <summary>
/// The orders a card list can be sorted in: health, attack (force), intelligence or power.
/// </summary>
public enum SORTWAY
{
	Power,
	Hp,
	At,
	It
}
