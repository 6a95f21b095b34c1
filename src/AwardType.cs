/// <summary>
/// What an award gives. The old resource kinds are below 14.
/// </summary>
public enum AwardType
{
	Tongqian = 1,
	Yuanbao = 2,
	Soul = 3,
	Liangcao = 4,
	Exp = 5,
	Shiqi = 6,
	Baoshi = 7,
	Shengwang = 8,
	Violesoul = 9,
	Jinnang = 10,
	Debris = 11,
	Card = 12,
	ArmyPoint = 14
}
