using UnityEngine;

/// <summary>
/// A particle effect: Play shows it from the start; it hides after its duration unless looping.
/// </summary>
public class EffectController : MonoBehaviour
{
	public float duration = 1f;

	public void Play(bool loop = false)
	{
		gameObject.SetActive(true);
		CancelInvoke("Stop");
		if (!loop)
		{
			Invoke("Stop", duration);
		}
	}

	void Stop()
	{
		gameObject.SetActive(false);
	}
}
