/// <summary>
/// One entry of the resource table: what an award or item is called, its text and picture, and
/// where the player can go to get more of it.
/// </summary>
public class ResourceData
{
	public string name;
	public string desc;
	public string img;
	public string forward;
	public string forwardDesc;
	public string param;
}
