using UnityEngine;

/// <summary>
/// What a texture callback gets: the object it was loaded for and the loaded entry.
/// </summary>
public class StTxtResponse
{
	public GameObject gameObject;
	public StTxtLoaded data;
}
