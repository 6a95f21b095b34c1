/// <summary>
/// The faction war's reinforcement lineup shown in its editor.
/// </summary>
public class ShiLiYJGroupCtrl : LoadCardGroup
{
	protected override CardGroupModel Group
	{
		get { return ShiLiCardSystem.inst.GetGroupByNum(ShiLiCardGroupEditCtrl.inst.curGroupNum).groupYuanjun; }
	}
}
