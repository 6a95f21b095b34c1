namespace DataResource
{
	/// <summary>
	/// How a card looks on the field; a big boss can't be moved by skills.
	/// </summary>
	public enum CardAppearence
	{
		Normal,
		BigBoss
	}
}
