using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A VIP level's button; a red point marks a gift pack that can be bought. A click selects the level
/// and asks the server (5, 590) for its privileges.
/// </summary>
public class VipBtnCtroller : MonoBehaviour
{
	public UILabel lvLabel;
	public GameObject rpAnchor;

	public RedPointDialogCtrl rp;
	VipBtnModel _model;

	public VipBtnModel VipModel
	{
		get { return _model; }
		set
		{
			_model = value;
			lvLabel.text = "VIP" + value.vipLv;
			if (value.giftCanBuy && rp == null)
			{
				rp = RedPointDialogCtrl.Show(rpAnchor, 0, 10);
			}
		}
	}

	void OnClick()
	{
		VipDialogCtrl dialog = VipDialogCtrl.GetInstance();
		dialog.currentVipBtn = this;
		Dictionary<string, object> send = new Dictionary<string, object>();
		send["vip_lv"] = _model.vipLv;
		DataHelper.GetInstance().SendDataAsync(5, 590, send, true, (m, s, rst) =>
		{
			dialog.GetAllPrivilegeByVipLvSuccess(_model.vipLv, rst);
		});
	}
}
