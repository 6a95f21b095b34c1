/*
 * Builds the arena season reward preview list from the previewAwards dictionary. Its keys are rank
 * numbers and each value holds the level range, name, image, awards text and background color.
 * Start fills the header labels and starts the init coroutine. That coroutine parses every entry
 * into an ArenaAwardPreviewData, sorts by rank number and creates one item row per frame under
 * anchor. After each row it schedules a grid reposition for the following frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArenaAwardPreviewCtrl : MonoBehaviour
{
    /// <summary>
    /// Must be assigned before Start runs; every key and numeric field is read with int.Parse, so
    /// non-numeric values throw.
    /// </summary>
    public Dictionary<string, object> previewAwards;
    public GameObject anchor;
    public UILabel rank;
    public UILabel rankNum;
    public UILabel awards;

    List<ArenaAwardPreviewData> _arena = new List<ArenaAwardPreviewData>();
    // Use this for initialization
    void Start()
    {
        this.rank.text = Strings.@_(Strings.ArenadT1, true);
        this.rankNum.text = Strings.@_(Strings.ArenadT2, true);
        this.awards.text = Strings.@_(Strings.ArenadT3, true);
        init();
        this.StartCoroutine(init());
    }

    // Update is called once per frame
    void Update()
    {

    }

    private IEnumerator init()
    {
        _arena.Clear();
        foreach (KeyValuePair<string, object> data in previewAwards)
        {
            ArenaAwardPreviewData awardData = new ArenaAwardPreviewData();
            awardData.rankNum = int.Parse(data.Key);
            Dictionary<string, object> dic = data.Value as Dictionary<string, object>;
            awardData.lv_max = int.Parse(dic["lv_max"].ToString());
            awardData.lv_min = int.Parse(dic["lv_min"].ToString());
            awardData.rankLv = int.Parse(dic["rank_lv"].ToString());
            awardData.rankName = dic["lv_name"].ToString();
            awardData.rankImg = dic["lv_img"].ToString();
            awardData.awards = dic["season_awards"].ToString();
            awardData.bgColor = dic["awards_bgcolor"].ToString();
            _arena.Add(awardData);

        }
        // Ordering is ascending by rankNum: keys "3", "1", "2" produce rows 1, 2, 3.
        _arena.Sort(sortByRankLv);
        int i = 0;
        while (i < _arena.Count)
        {
            ArenaAwardPreviewItemCtrl ctrl = ArenaAwardPreviewItemCtrl.ShowItem(anchor.transform, _arena[i], 20);
            // Each row gets its own delayed reposition, so the grid is laid out again after every
            // added row.
            this.StartCoroutine(reposition());

            yield return 0;
            i++;
        }
    }

    private IEnumerator reposition()
    {
        // Waits one frame before calling Reposition on the UIGrid.
        yield return 0;
        anchor.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Compares rankNum, not rankLv, returning -1, 1 or 0.
    /// </summary>
    private int sortByRankLv(ArenaAwardPreviewData a, ArenaAwardPreviewData b)
    {
        return (a.rankNum < b.rankNum ? -1 : (a.rankNum > b.rankNum ? 1 : 0));
    }
}
/// <summary>
/// Plain holder for one parsed preview entry.
/// </summary>
public class ArenaAwardPreviewData
{
    public int rankNum;
    public int lv_max;
    public int lv_min;
    public int rankLv;
    public string rankName;
    public string rankImg;
    public string awards;
    public string bgColor;
}
