/// <summary>
/// The guard lineups the player keeps in defence.
/// </summary>
public class GuardCardground
{
	public enum GuardType
	{
		leitai
	}
}
