/*
 * Dialog for renaming a card group. Show opens the frame prefab and hands this controller the
 * frame, the group and the parent editor. On confirm the name is trimmed, length-checked,
 * sanitized and checked against every owned group's name. The name is then written to the model
 * and the parent UI, the rename request is sent without waiting for a reply, and the dialog
 * closes.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoDiFyGroupNameCtrl : MonoBehaviour {
    public UIInput nameInput;
    public UILabel tipLabel;
    public UILabel titleLabel;
    public UILabel btnLabel;
    private CommonDialogFrameCtrl _frameCtrl;
    private CardGroupEditBehaviour _parentCtrl;
    private CardGroupModel _currData;
	void Awake(){
		tipLabel.text=Strings._(Strings.ModiFyGroupNameTip);
        titleLabel.text=Strings._(Strings.NicknameModify);
        btnLabel.text=Strings._(Strings.Certain);
    }
	void Start () {
	}
	void Update () {
	}
    /// <summary>
    /// Initialization goes through Show; the controller found in the frame gets its frame reference
    /// before initUI.
    /// </summary>
    public  static void Show(CardGroupModel data,CardGroupEditBehaviour parentCtrl){
		CommonDialogFrameCtrl ctrl = CommonDialogFrameCtrl.ShowFrame("ScenePrefabs/cardEdit/ModiFyGroupName");
        ctrl.closeWhenClickFrame = true;
		ctrl.canClose = true;
		MoDiFyGroupNameCtrl modGnName = ctrl.GetComponentInChildren<MoDiFyGroupNameCtrl>();
		modGnName._frameCtrl = ctrl;
		modGnName.initUI(data,parentCtrl);
    }
	private void initUI(CardGroupModel data,CardGroupEditBehaviour parentCtrl){
        _currData=data;
        _parentCtrl=parentCtrl;
    }
    private void OnClickCofirm(){
        string tempName=nameInput.text;
        tempName=tempName.Trim();
        nameInput.text=tempName;
        // Empty names and names whose length by Common.GetLengthDistinguishEnglish exceeds 8 are
        // rejected before any sanitizing.
        if (string.IsNullOrEmpty(tempName)||Common.GetLengthDistinguishEnglish(tempName)>8)
        {
            AlertManager.ShowMini(Strings._(Strings.LabelCountNotCurrect));
            return;
        }

        tempName=Common.ReplaceSpecialChars(tempName);
        tempName=Common.ChangeOffString(tempName);
        List<CardGroupModel> ctrlList=CardSystem.GetInstance().OwnCardLists;
        for (int i = 0; i < ctrlList.Count; i++)
        {
            CardGroupModel item=ctrlList[i];
            // The duplicate check compares the name as it will be stored.
            if (item.name.Equals(tempName))
            {
                AlertManager.ShowMini(Strings._(Strings.ModiFyGroupNameSame));
                return;
            }
        }
        _currData.name=tempName;
        _parentCtrl.RefreshGroupName(tempName);
        // The request string joins the group's num and the new name with a semicolon.
        string sendStr=_currData.num+";"+tempName;
        DataHelper.GetInstance().RequestCommonWithoutBack(CommonReqType.RenameGroup,sendStr);
        _frameCtrl.OnClickClose();
    }
}
