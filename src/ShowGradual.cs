using UnityEngine;

/// <summary>
/// Slides an object into place from one side.
/// </summary>
public class ShowGradual : MonoBehaviour
{
	public enum enumDir
	{
		Vertical_TopBegin,
		Horizon_LeftBegin
	}

	public const float distance = 600f;

	/// <summary>
	/// Moves the object off to the given side and tweens it back to where it stands.
	/// </summary>
	public static void Play(GameObject go, enumDir dir, float time)
	{
		Vector3 target = go.transform.localPosition;
		Vector3 offset = dir == enumDir.Vertical_TopBegin ? new Vector3(0f, distance, 0f) : new Vector3(-distance, 0f, 0f);
		go.transform.localPosition = target + offset;
		TweenPosition.Begin(go, time, target);
	}
}
