/// <summary>
/// The faction war lineup shown in its editor.
/// </summary>
public class ShiLiLoadCardGroupCtrl : LoadCardGroup
{
	protected override CardGroupModel Group
	{
		get { return ShiLiCardSystem.inst.GetGroupByNum(ShiLiCardGroupEditCtrl.inst.curGroupNum).groupNormal; }
	}
}
