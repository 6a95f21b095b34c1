/// <summary>
/// The rankings the server keeps.
/// </summary>
public enum RankTypeName
{
	jingji = 1
}
