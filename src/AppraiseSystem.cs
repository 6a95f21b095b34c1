/*
 * Asks the server once whether an appraisal prompt should be shown and at which URL, and can
 * request the appraisal reward. JudgeNeedAppraise and GetAppraiseURL both go through JudgeInit. On
 * first use it posts the platform and channel key and caches the reply in shared fields, then runs
 * the caller's callback, which reads those fields.
 */
using System;
using System.Collections.Generic;

public class AppraiseSystem
{
    private static AppraiseSystem _inst = null;
    /// <summary>
    /// Created lazily on first access, with no locking.
    /// </summary>
    public static AppraiseSystem inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new AppraiseSystem();
            }
            return _inst;
        }
    }

    private bool _needAppraise = false;//是否需要显示评价。可以根据这个判断设置图标显示状态
    private bool _isInit = false;
    private string _url = String.Empty;

    private void JudgeInit(CallBackVoid cb)
    {
        if (!_isInit)
        {
            // The flag is set before the request is sent, so later calls never send a second
            // request and go straight to the else branch.
            _isInit = true;

            //请求是否需要评价
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic["func"] = "on_server_info_get_appraise_urls";
            // Key format is platform and channel id joined by a colon.
            dic["key"] = LogonBase.inst.platform + ":" + LogonBase.inst.channelId;
            Downloader.inst.wwwPostCenter(dic, (Dictionary<string, object> dicRst) =>
                {
                    // The server's "rst" value is the URL; an empty value means no appraisal is
                    // needed.
                    _url = dicRst["rst"].ToString();

                    if (!String.IsNullOrEmpty(_url))
                    {
                        _needAppraise = true;
                    }
                    else
                    {
                        _needAppraise = false;
                    }

                    if (cb != null)
                    {
                        cb();
                    }
                }, (string err) =>
                {
                    _needAppraise = false;
                });
        }
        else
        {
            if (cb != null)
            {
                cb();
            }
        }
    }

    public void JudgeNeedAppraise(CallBackBool cb)
    {
        JudgeInit(() =>
            {
                if (cb != null)
                {
                    cb(_needAppraise);
                }
            });
    }

    public void GetAppraiseURL(CallBackString cb)
    {
        JudgeInit(() =>
            {
                if (cb != null)
                {
                    cb(_url);
                }
            });
    }

    //request for app gift
    public void GetAppraiseAwards(CallBackVoid cb)
    {
        // The callback ignores the returned message ids and result dictionary and only signals
        // completion.
        DataHelper.GetInstance().RequestCommon(
            CommonReqType.RequestGuidePingjia, false, String.Empty,
            (ushort m, ushort s, Dictionary<string, object> rst) =>
            {
                if (cb != null)
                {
                    cb();
                }
            }, null, true);
    }
}
