using UnityEngine;

/// <summary>
/// The controller of a screen built as model, view and controller: the three sit on one object.
/// </summary>
public class BaseUICtrl : MonoBehaviour
{
	BaseUIModel _model;
	BaseUIView _view;

	protected void Awake()
	{
		_model = GetComponent<BaseUIModel>();
		_view = GetComponent<BaseUIView>();
	}

	protected void Start()
	{
	}

	public BaseUIModel GetModel()
	{
		return _model;
	}

	public BaseUIView GetView()
	{
		return _view;
	}
}
