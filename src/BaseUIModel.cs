using UnityEngine;

/// <summary>
/// The model of a screen; its view sits on the same object.
/// </summary>
public class BaseUIModel : MonoBehaviour
{
	public BaseUIView GetView()
	{
		return GetComponent<BaseUIView>();
	}
}
