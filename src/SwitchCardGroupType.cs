/// <summary>
/// What switching the current lineup is for.
/// </summary>
public enum SwitchCardGroupType
{
	None
}
