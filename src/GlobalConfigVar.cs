/// <summary>
/// Names shared across the client.
/// </summary>
public class GlobalConfigVar
{
	/// <summary>
	/// The base objects of the scene.
	/// </summary>
	public enum BaseObjName
	{
		Panel
	}
}
