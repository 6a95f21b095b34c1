/// <summary>
/// Which game systems the player has reached: each opens at its level of the level-open table.
/// </summary>
public class OpenSystem
{
	public static OpenSystem inst = new OpenSystem();

	/// <summary>
	/// Whether the system is open; when not, showTip says so in the mini alert, with its level when
	/// showLevel is set.
	/// </summary>
	public bool HasOpen(int id, bool showTip, bool showLevel)
	{
		return LevelOpenSystem.needOpenByLv(id, showTip, null, showLevel);
	}
}
