/// <summary>
/// A card's battle behaviour; a tactic kit's id is the AiType it gives.
/// </summary>
public enum AiType
{
	BaseAI = 0
}
