using UnityEngine;

/// <summary>
/// Rides on an object that shows a loaded texture: frees the texture when the object is destroyed,
/// or fades the object in when it shows.
/// </summary>
public class TextureAutoOperator : MonoBehaviour
{
	public string path;
	public float durationShowAlpha;

	public static void AutoDestroy(GameObject go, string path)
	{
		Get(go).path = path;
	}

	public static void AutoShowAlpha(GameObject go, float duration)
	{
		Get(go).durationShowAlpha = duration;
	}

	static TextureAutoOperator Get(GameObject go)
	{
		TextureAutoOperator op = go.GetComponent<TextureAutoOperator>();
		return op != null ? op : go.AddComponent<TextureAutoOperator>();
	}

	void OnEnable()
	{
		if (durationShowAlpha > 0)
		{
			TweenAlpha.Begin(gameObject, 0f, 0f);
			TweenAlpha.Begin(gameObject, durationShowAlpha, 1f);
		}
	}

	void OnDestroy()
	{
		TextureLoader loader = TextureLoader.getInstance();
		if (!string.IsNullOrEmpty(path) && loader != null)
		{
			loader.RemoveFromBufferByPath(path, true);
		}
	}
}
