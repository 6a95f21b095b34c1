/// <summary>
/// What the lineup systems of the faction war and the cross-server tournament share: changing a
/// lineup's kits and deputies.
/// </summary>
public class GroupCardSystem
{
	public void ModifiedJinnang(CardGroupModel group, int slot, int jinnangId)
	{
		group.jinnangs[slot] = jinnangId;
	}

	public void ModifiedFujiang(CardGroupModel group, CardModel cm, CardModel[] fujiangs)
	{
		group.dicGroupFujiang[cm] = fujiangs;
		group.RefreshFujiangs();
	}
}
