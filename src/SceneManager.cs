/// <summary>
/// Scene switching.
/// </summary>
public class SceneManager
{
	/// <summary>
	/// Asked before returning to the previous scene; a handler answering false keeps the scene.
	/// </summary>
	public delegate bool WillReturnScene();

	public static event WillReturnScene onWillReturnScene;
}
