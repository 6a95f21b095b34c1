/*
 * Shows a single-announcement dialog. ShowAnnouncement first makes sure the logon server is
 * connected, then requests the announcement and opens the framed prefab only when the content is
 * non-empty. cbInitSuccess runs once the request finishes, whether it succeeds or fails. cbClose
 * runs when nothing is shown, when the request fails, or after the confirm button closes the
 * dialog.
 */
using UnityEngine;

public class AnnouncementCtrl : MonoBehaviour {

    public UILabel titleLabel;
    public UILabel descLabel;
    public UILabel btnlabel;

    public CommonDialogFrameCtrl frameCtrl;

    private CallBackVoid _cbClose;
	
	// Use this for initialization
	void Start () {
        // The button caption is set from the string table once the object starts.
        btnlabel.text = Strings._(Strings.Certain, true);
	}
	
	// Update is called once per frame
	void Update () 
    {
        
	}

    public static void ShowAnnouncement(bool canClose, CallBackVoid cbInitSuccess, CallBackVoid cbClose)
    {
        DataHelper.GetInstance().JudgeConnectLogonSvr(() =>
            {
                var dicSend = new System.Collections.Generic.Dictionary<string,object>();
                DataHelper.GetInstance().SendDataAsync(1, 31, dicSend, true,
                    (ushort m1, ushort s1, System.Collections.Generic.Dictionary<string, object> rst) =>
                    {
                        if (cbInitSuccess != null)
                        {
                            cbInitSuccess();
                        }
                        // Indexing the reply throws if "title" or "content" is missing, and in
                        // that case neither callback after cbInitSuccess runs.
                        string title = rst["title"].ToString();
                        string content = rst["content"].ToString();
                        // Empty content skips the dialog entirely, and cbClose runs right away, so
                        // the caller continues as if the dialog had been closed.
                        if (string.IsNullOrEmpty(content))
                        {
                            if (cbClose != null)
                            {
                                cbClose();
                            }
                            return;
                        }
                        CommonDialogFrameCtrl frame = CommonDialogFrameCtrl.ShowFrame("ScenePrefabs/Common/Announcement", 0.7f, 200);
                        AnnouncementCtrl ctrl = frame.GetComponentInChildren<AnnouncementCtrl>();

                        // The caller's canClose flag is copied onto the frame before the show
                        // animation starts.
                        frame.canClose = canClose;
                        frame.playShowGradual(ShowGradual.enumDir.Vertical_TopBegin);

                        // This must be set before the confirm button is used, because
                        // OnClickConfirm closes the dialog through frameCtrl.
                        ctrl.frameCtrl = frame;

                        ctrl.Init(title, content, cbClose);
                    },
                    () =>
                    {
                        // On failure both callbacks run back to back, so the caller sees the same
                        // sequence as for an empty announcement.
                        if (cbInitSuccess != null)
                        {
                            cbInitSuccess();
                        }
                        if (cbClose != null)
                        {
                            cbClose();
                        }
                    });
            });
    }

    private void Init(string title, string content, CallBackVoid cbClose)
    {
        _cbClose = cbClose;
        titleLabel.text = title;
        descLabel.text = content;
    }
    
    /// <summary>
    /// Closes the frame first and then runs the callback saved by Init; a null callback is skipped.
    /// </summary>
    private void OnClickConfirm()
    {

        frameCtrl.OnClickClose();

        if (_cbClose != null)
        {
            _cbClose();
        }
    }
}
