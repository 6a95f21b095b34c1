/// <summary>
/// The controller of a whole scene, built as model, view and controller on one object.
/// </summary>
public class BaseSceneCtrl : BaseUICtrl
{
}
