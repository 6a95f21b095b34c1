/*
 * Shows a download progress bar whose value is the average progress of the WWW requests handed to
 * Show, refreshed every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class AlertDownload : MonoBehaviour 
{
	#region FindChildrens
	public UISlider barProgress;
	public UILabel barValue;
	public UILabel lbTip;
	private List<WWW> wwwList;
	#endregion
	
	#region unity fucntions
	void Start () {
		lbTip.text = Strings.staticDownloadPleaseWait;
	}
	
	void Update()
	{
		float allPro = 0.0f;
		float allNum = 0.0f;
		if(null != wwwList)
			{
				for(int i=0;i<wwwList.Count;i++)
				{
					allPro += wwwList[i].progress;
					allNum ++ ;
				}
				
			}
		
		// With no requests the bar shows zero. For example, two requests at 0.2 and 0.6 give 0.4,
		// shown as "40.00%".
		float result = allNum > 0.0f ? allPro/allNum : 0.0f;
		SetProcess(result);
	}
	#endregion
	
	#region  public utilization methods
	public void Show(List<WWW> in_wwwList)
	{
		wwwList = in_wwwList;
		this.gameObject.SetActive(true);
	}
	
	public void Hide()
	{
		// Stays visible while the list still holds requests; only an empty list hides it.
		if(wwwList.Count == 0)
			this.gameObject.SetActive(false);
	}
	#endregion
	
	#region unity tools
	void SetProcess(float v)
	{
		barProgress.sliderValue = v;
		barValue.text = (v * 100).ToString( "#0.00" ) + "%";
	}
	#endregion
}
