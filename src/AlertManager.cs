/*
 * Static shortcuts that open the shared AlertBox, the mini alert, the loading indicator and the
 * activation dialog with fixed button and modal settings.
 */
using UnityEngine;

public class AlertManager{
	
	public static void ShowMini(string msg)
	{
		Debug.Log(msg);
		AlertBoxMini.GetInstanceInactive().Show(msg);
	}
	
	// show the alert dialog
	public static void Show(string msg)
	{
		// Shows no buttons and is non-modal, so the user closes it by tapping the mask, and no
		// callback runs.
		AlertBox.GetInstance().Show(msg, string.Empty, false, false, false, null, null);
	}
	
	// show the modal dialog , have only one btn "ok"   btn Click Call the fOnOk
	public static void ShowModal(string msg, AlertBox.OnOk fOnOk , string layer = "Default",bool IsShow = true)
	{
		// With IsShow false, no dialog appears and fOnOk runs at once.
		if(!IsShow)
		{
			fOnOk();
			return;
		}
		// Both buttons show, but Cancel has no callback and only closes the dialog.
		AlertBox.GetInstance().Show(msg, string.Empty, true, true, true, fOnOk, null,layer);
	}
	// show the modal diag, have two btn
	public static void ShowModal(string msg, AlertBox.OnOk fOnOk, AlertBox.OnCancel fOnCancel,string layer = "Default",int type = 1,string btnOkLabel="",string btnCancelLabel="",AlertBox.OnCancel fOnCancelType2 = null,bool isShowtop =true)
	{
		
		AlertBox.GetInstance().Show(msg, string.Empty, true, true, true, fOnOk, fOnCancel, layer,type, btnOkLabel,btnCancelLabel,fOnCancelType2,isShowtop);
	}
	public static void ShowModalWithOnlyOk(string msg, AlertBox.OnOk fOnOk,int type = 1,string btnOkLabel="",string btnCancelLabel="",AlertBox.OnCancel fOnCancelType2 = null,bool isShowtop =true)
	{

		// Only OK is shown, and the layer is fixed to Default.
		AlertBox.GetInstance().Show(msg, string.Empty, true, false, true, fOnOk, null, "Default",type, btnOkLabel,btnCancelLabel,fOnCancelType2,isShowtop);
	}
	
	public static void ShowLoading(bool isShow)
	{
		if(isShow)
		{
			AlertLoading.GetInstance().Show();
		}
		else
		{
			AlertLoading.GetInstance().Hide();
		}
	}
	
	public static void ShowActive(string title , string msg,string reminderUpInput,activeAlert.OnGet onget,activeAlert.OnActive onactive,CallBackVoid onClose)
	{
		activeAlert.GetInstance().Show(title,msg, reminderUpInput,onget,onactive,onClose);
	}

}
