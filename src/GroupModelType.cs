/// <summary>
/// Which system a lineup belongs to.
/// </summary>
public enum GroupModelType
{
	Nomal,
	ShiLi,
	KuaFu
}
