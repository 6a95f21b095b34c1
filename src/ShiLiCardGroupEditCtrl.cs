using UnityEngine;

/// <summary>
/// The faction war's lineup editor; inst is null while that scene isn't open.
/// </summary>
public class ShiLiCardGroupEditCtrl : MonoBehaviour
{
	public UILabel costLabel;

	public int curGroupNum = 1;
	public bool isYuanjunView;

	public static ShiLiCardGroupEditCtrl inst = null;

	void Awake()
	{
		inst = this;
	}

	void OnDestroy()
	{
		inst = null;
	}

	/// <summary>
	/// Shows the fight of the lineup edited: the reinforcements or the normal one.
	/// </summary>
	public void SetTempCostLabel(bool isYuanjun)
	{
		ShiliGroupModel group = ShiLiCardSystem.inst.GetGroupByNum(curGroupNum);
		costLabel.text = group.CaculateSumFight(isYuanjun).ToString();
	}
}
