namespace BattleLogic
{
	/// <summary>
	/// The battle screen; while paused nothing on the field moves on.
	/// </summary>
	public class BattleFieldUIController
	{
		public static bool isPause = false;
	}
}
