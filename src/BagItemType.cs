/// <summary>
/// What a bag row holds, which picks the tab it shows on and where Use goes.
/// </summary>
public enum BagItemType
{
	None,
	Prop,
	TipsBag,
	Debris,
	OwnCards,
	MaterialCards
}
