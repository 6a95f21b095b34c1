/// <summary>
/// The lineups of the cross-server tournament.
/// </summary>
public class KuaFuCardSystem
{
	public static KuaFuCardSystem inst = new KuaFuCardSystem();

	public void ModifiedJinnang(CardGroupModel group, int slot, int jinnangId)
	{
		group.jinnangs[slot] = jinnangId;
	}
}
