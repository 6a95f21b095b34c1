using UnityEngine;

/// <summary>
/// The formation scene; it reads which lineup to arrange from these.
/// </summary>
public class FormationCtrl : MonoBehaviour
{
	public static GroupModelType groupType = GroupModelType.Nomal;
	public static int groupNum;
}
