/// <summary>
/// The tabs of the card info dialog, in the order of its checkboxes; None is no tab chosen.
/// </summary>
public enum ClickType
{
	None = -1,
	Detail = 0,
	Develop = 1,
	Rebirth = 2,
	UpAtive = 3,
	UpSkill = 4,
	Army = 5,
	FuJiang = 6
}
