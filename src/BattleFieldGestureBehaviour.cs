/// <summary>
/// The battlefield's touch gestures, paused while a window covers the field.
/// </summary>
public class BattleFieldGestureBehaviour
{
	public static bool isInService = true;

	public static void StartService()
	{
		isInService = true;
	}

	public static void StopService()
	{
		isInService = false;
	}
}
