/*
 * Describes a province by its name, camera position and city ids. It also keeps a lazily created
 * static list of provinces and a current-province slot.
 */
using System.Collections.Generic;
using EDJson;
using UnityEngine;

public class ProvinceModel
{
	public int id;
	
	public string name;
	
	public List<int> lstCityId;
	
	public Vector3 cameraPosition;
	
	public int liangcao_explore;
	
	public ProvinceModel()
	{
	}
	
	public ProvinceModel(string key, Dictionary<string, object> dicSubProvince, List<object> lstSubPrinvce_Level)
	{
		this.id = int.Parse(key);
		this.name = dicSubProvince["name"].ToString();
		this.liangcao_explore = 0;
		// camera_pos is a JSON array string; for example, "[1,2.5,3]" becomes Vector3(1, 2.5, 3).
		// Only its first three elements are read.
		string strPos = dicSubProvince["camera_pos"].ToString();
		var temp = EDJson.Json.Deserialize(strPos) as System.Collections.Generic.List<object>;
		float x = float.Parse(temp[0].ToString());
		float y = float.Parse(temp[1].ToString());
		float z = float.Parse(temp[2].ToString());
		this.cameraPosition = new Vector3(x, y, z);
		this.lstCityId = new System.Collections.Generic.List<int>();
		foreach (var cityId in lstSubPrinvce_Level)
		{
			int intCity = int.Parse(cityId.ToString());
			
			this.lstCityId.Add(intCity);
		}
	}
	private static List<ProvinceModel> lstAllProvinces;

	public static List<ProvinceModel> AllProvinces
	{
		get
		{
			if (ProvinceModel.lstAllProvinces == null)
			{
				// initAllProvinces returns an empty list, so entries exist only if other code adds
				// them to the returned list.
				ProvinceModel.lstAllProvinces = ProvinceModel.initAllProvinces();
			}
			return ProvinceModel.lstAllProvinces;
		}
	}
	
	/// <summary>
	/// 初始化所有的省
	/// </summary>
	/// <returns>
	/// The all provinces.
	/// </returns>
	private static List<ProvinceModel> initAllProvinces()
	{
		var lstRevt = new List<ProvinceModel>();
		return lstRevt;
	}

	
	public static ProvinceModel CurrentProvince;
	
	public static ProvinceModel GetProvinceById(int id)
	{
		ProvinceModel pm = null;
		foreach (ProvinceModel item in ProvinceModel.AllProvinces)
		{
			// The loop does not stop at a match, so with duplicate ids the last one is returned.
			// If nothing matches, an error is logged and null is returned.
			if (id == item.id)
			{
				pm = item;
			}
		}
		
		if (pm == null)
		{
			Debug.LogError(" can not get province by id = [" + id + "]");
		}
		return pm;
	}
}
