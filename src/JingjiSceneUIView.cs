/*
 * View for the arena scene. Start fills the refresh-time label and one title per tab button from
 * localized strings. The setters called by the scene controller put values into labels, and two of
 * them substitute the value for every # in a localized template.
 */
using UnityEngine;

/// <summary>
/// JingJiScene部件视图，子场景电复制对象UI标签脚本。
/// </summary>
public class JingjiSceneUIView : BaseUIView
{
    public GameObject rankTip;               //雷台提醒p
    public UILabel rank_Time;                // 结算
    public UILabel rank_LeftCount;           // 剩余挑战次数
    public UILabel rank_NextTime;            // 雷台刷新时间
    public UILabel currentShengwang;
    public UILabel[] checkBtnLabels;

    void Awake()
    {
        base.Awake();
    }

    void Start() 
    {
        rank_NextTime.text = Strings.@_(Strings.jingJirefreshTime, true);

        // Each button takes the JingJiTitle entry with the same index, so JingJiTitle needs at
        // least as many entries as checkBtnLabels.
        for (int i = 0; i < checkBtnLabels.Length; i++)
        {
            checkBtnLabels[i].text = Strings.@_(Strings.JingJiTitle[i], true);
        }
    }

    void Update() { }

    // Demo 样例 set部件property事件
    public void SetDemoLabel(string s)
    {
        Debug.Log(s);
    }

    public void ActiveTip(bool activeRankTip, bool isGuard = false)
    {
        // Only the rank tip's visibility is set here; isGuard is passed by the guard-card tab.
        rankTip.SetActive(activeRankTip);
        if (isGuard)
        {
        }
    }

    public void SetRankTip(string timeToAccount, string nextTime)
    {
        // Every # in the localized template is replaced by timeToAccount.
        rank_Time.text = Strings.@_(Strings.TimeToSettlement, true).Replace("#", timeToAccount);
    }

    public void SetLeftCount(string leftCount)
    {
        // leftCount arrives preformatted as left/total, for example 7/10, and replaces each #.
        rank_LeftCount.text = Strings.@_(Strings.LeftCount, true).Replace("#", leftCount);
    }

    public void SetExchange(string shengwang)
    {
        currentShengwang.text = shengwang;
    }
}
