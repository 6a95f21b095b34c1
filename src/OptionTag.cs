/// <summary>
/// The option chosen on the card enhancement screen.
/// </summary>
public enum OptionTag
{
	None,
	Develop,
	UpSkill,
	UpAtive
}
