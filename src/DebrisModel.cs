using System.Collections.Generic;

/// <summary>
/// A card fragment the player holds, named from the resource table.
/// </summary>
public class DebrisModel
{
	public int DebrisId;
	public string DebrisName;
	public string DebrisDesc;
	public int DebrisNowNum;

	/// <summary>
	/// The fragments of the server's reply (2, 213): their counts by fragment id.
	/// </summary>
	public static List<DebrisModel> GetAllDebris(Dictionary<string, object> rst)
	{
		List<DebrisModel> list = new List<DebrisModel>();
		foreach (KeyValuePair<string, object> pair in rst)
		{
			DebrisModel debris = new DebrisModel();
			debris.DebrisId = int.Parse(pair.Key);
			debris.DebrisNowNum = int.Parse(pair.Value.ToString());
			ResourceData rd = DataService.GetResourcesData(AwardType.Debris, debris.DebrisId);
			debris.DebrisName = rd == null ? string.Empty : rd.name;
			debris.DebrisDesc = rd == null ? string.Empty : rd.desc;
			list.Add(debris);
		}
		return list;
	}
}
