/// <summary>
/// A player: the own player is Own(), others come with their lineups.
/// </summary>
public class RoleData
{
	public int PlayerID;
	public string name = string.Empty;
	public int Lv = 1;
	public int vip;
	public CardGroupModel otherPlayerGroup;

	static RoleOwnSelfInfo _own = null;

	public static RoleOwnSelfInfo Own()
	{
		if (_own == null)
		{
			_own = new RoleOwnSelfInfo();
		}
		return _own;
	}
}
