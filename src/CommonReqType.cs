/// <summary>
/// The kinds of common request, sent with a single string parameter.
/// </summary>
public enum CommonReqType
{
	SaveFight,
	RenameGroup,
	CardJueXing,
	GetAwardElseInfo,
	EndLessSetCardBegin,
	RequestGuidePingjia,
	RequestKFCaiSai
}
