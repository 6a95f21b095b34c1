/*
 * Shows a multi-announcement dialog: a list of titles, plus one title and body pane for the
 * selected entry. ShowAnnouncementNew makes sure the logon server is connected, requests the
 * notice table, and parses each entry into AnnounceTitleItemData. It then opens the frame, stores
 * cbClose, starts a coroutine that builds the title list, and fills the pane with the first parsed
 * entry. The title entries later call Init with a null callback, so the cbClose stored here is
 * still the one that runs on close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnnouncementNewCtrl : MonoBehaviour {

    public UILabel titleLabel;
    public UILabel descLabel;
    public UIGrid itemGrid;

    public CommonDialogFrameCtrl frameCtrl;

    public UILabel titleLeft;

    private CallBackVoid _cbClose;
    // Use this for initialization
    void Start()
    {
        titleLeft.text = Strings._(Strings.ANounceTitle, true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Closes the frame first, then runs the stored close callback if there is one.
    /// </summary>
    private void OnClickClose()
    {

        frameCtrl.OnClickClose();

        if (_cbClose != null)
        {
            _cbClose();
        }
    }

    public static void ShowAnnouncementNew(bool canMaskClose, CallBackVoid cbInitSuccess, CallBackVoid cbClose)
    {
        DataHelper.GetInstance().JudgeConnectLogonSvr(() =>
        {
            var dicSend = new System.Collections.Generic.Dictionary<string, object>();
            DataHelper.GetInstance().SendDataAsync(1, 34, dicSend, true,
                (m1, s1, rst) =>
                {
                    if (cbInitSuccess != null)
                    {
                        cbInitSuccess();
                    }
                    var datas = new List<AnnounceTitleItemData>();
                    // An empty or null result opens no dialog and calls cbClose.
                    if(rst!=null && rst.Count>0)
                    {
                        // "notice" maps id strings to two-element lists of title and content.
                        // int.Parse throws on a non-numeric key, and entries of any other length
                        // are skipped without a message.
                        var allAnnounceDic = rst["notice"] as Dictionary<string, object>;
                        foreach (KeyValuePair<string, object> kvp in allAnnounceDic)
                        {
                            int id = int.Parse(kvp.Key);
                            var oneAnnounceObj = kvp.Value as List<object>;
                            if (oneAnnounceObj.Count == 2)
                            {
                                string title = oneAnnounceObj[0].ToString();
                                string content = oneAnnounceObj[1].ToString();
                                var data = new AnnounceTitleItemData(id, title, content);
                                // One entry with empty content aborts the whole dialog: cbClose
                                // runs, the entries collected so far are dropped, and no frame
                                // opens.
                                if (string.IsNullOrEmpty(content))
                                {
                                    if (cbClose != null)
                                    {
                                        cbClose();
                                    }
                                    return;
                                }
                                datas.Add(data);
                            }


                        }
                        // The frame opens even if every entry was skipped, and in that case the
                        // list stays empty and the pane keeps its prefab text.
                        CommonDialogFrameCtrl frame = CommonDialogFrameCtrl.ShowFrameWithoutCommonBg("ScenePrefabs/Common/AnnouncementNew", 0.9f, 200);
                        AnnouncementNewCtrl ctrl = frame.GetComponentInChildren<AnnouncementNewCtrl>();

                        frame.canClickMaskClose = canMaskClose;
                        frame.playShowGradual(ShowGradual.enumDir.Vertical_TopBegin);

                        ctrl.frameCtrl = frame;
                        // Set directly here; the later Init calls from title entries pass null and
                        // leave this value in place.
                        ctrl._cbClose = cbClose;
                        ctrl.showItem(datas);

                        //台主缺省有一个描述                        
                        if (datas.Count > 0)
                        {
                            // The pane shows the first entry in the dictionary's enumeration
                            // order, which need not be the entry with id 1 that starts
                            // highlighted.
                            ctrl.descLabel.text = datas[0].content;
                            ctrl.titleLabel.text = datas[0].title;
                        }




                    }
                    else//从未接获公告数据
                    {
                         Debug.LogError("没有配置公告！");
                         if (cbClose != null)
                         {
                             cbClose();
                         }
                    }


                },
                () =>
                {
                    // On request failure both callbacks run back to back and no dialog opens.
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

    private void showItem(List<AnnounceTitleItemData> datas)
    {
        //延迟加载
        StartCoroutine(delayShowItems(datas));
    }

    /// <summary>
    /// Waits 0.3 seconds after the frame opens before creating the entries. Each entry is parented
    /// to the grid with a depth offset of 200, and Reposition lays them all out once at the end.
    /// </summary>
    IEnumerator delayShowItems(List<AnnounceTitleItemData> datas)
    {
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < datas.Count; i++)
        {
            AnnounceTitleItemCtrl.Show(this,itemGrid.transform ,datas[i],200);
        }
        itemGrid.Reposition();
        
    }
    /// <summary>
    /// Also called by the title items when they are selected; a null cbClose keeps the one given.
    /// </summary>
    public void Init(string title, string content, CallBackVoid cbClose)
    {
        if (cbClose != null)
        {
            _cbClose = cbClose;
        }
        // The pane labels are overwritten on every call, including each time a title entry is
        // checked.
        titleLabel.text = title;
        descLabel.text = content;
    }

}
