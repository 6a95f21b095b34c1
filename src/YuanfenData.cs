using System.Collections.Generic;

/// <summary>
/// A bond: a card gains from standing beside the cards it names.
/// </summary>
public class YuanfenData
{
	public string name;
	public List<int> cardIds = new List<int>();
	public string desc;

	public string GetDesc()
	{
		return name + ": " + desc;
	}
}
