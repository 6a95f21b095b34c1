/// <summary>
/// A card as it fights in the current level.
/// </summary>
public class BattleCardInfo
{
	public int pcId;
	public AiType aiType = AiType.BaseAI;
}
