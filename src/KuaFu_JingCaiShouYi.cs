/*
 * Betting-income panel; Start calls getData and then init. init builds one sample record with two
 * players, player1 marked as the winner, and a 5000 Yuanbao cost. It fills ZhongJiangQuanAnchor
 * with five luck numbers, adds eight rows of that record to Grid, and then lays Grid out at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class KuaFu_JingCaiShouYi : MonoBehaviour
{
    public UILabel JiangQuanLabel;
    public UILabel JiangChiLabel;
    public UILabel ZhongJiangQuanLabel;
    public UILabel ShangLunBiSai;
    public UILabel JingCaiResult;
    public UILabel fenzu;
    public UILabel jingcaitongqinan;
    public UILabel xuanshou;
    public UILabel xuanshou2;
    public UILabel fanhuantongqian;
    public UILabel weicanyu;
    public UILabel btnLabel;

    public UIGrid JiangQuanAnchor;
    public GameObject JiangChiAnchor;
    public UIGrid ZhongJiangQuanAnchor;
    public UIGrid Grid;
    void Start()
    {
        getData();
        init();
    }

    void Update()
    {

    }

    private void init()
    {
        KF_JingCaiShouYiItemData data = new KF_JingCaiShouYiItemData();
        data.group = 1;
        List<CardModel> testList = new List<CardModel>();
        for (int j = 0; j < 20; j++)
        {
            // Twenty library cards with ids 1 to 20 are shared by both sample players.
            testList.Add(new CardModel().InitLibCard(j + 1, 0));
        }
        data.player1 = new KuaFuFaceData(1, 1, "TestPlayer", 10, 1, 2, 3, 4, "3区", testList);
        data.player2 = new KuaFuFaceData(2, 2, "haha", 33, 2, 3, 1, 15, "1区", testList);
        data.isPlayer1Win = true;
        data.isPlayer2Win = false;
        data.cost = new AwardData(AwardType.Yuanbao, 5000, 0);
        List<KF_CaiQuanData> datas2 = new List<KF_CaiQuanData>();
        datas2.Add(new KF_CaiQuanData(1111));
        datas2.Add(new KF_CaiQuanData(1234));
        datas2.Add(new KF_CaiQuanData(1151));
        datas2.Add(new KF_CaiQuanData(5111));
        datas2.Add(new KF_CaiQuanData(1141));
        // The five luck-number items are raised 5 depth steps, not the 150 used elsewhere.
        KuaFu_CaiQuanCtrl.showCaiQuan(ZhongJiangQuanAnchor, datas2, 5);
        for (int i = 0; i < 8; i++)
        {
            KuaFu_JingCaiShouYiItemCtrl.show(Grid.transform, data);
        }
        // Reposition is called directly instead of setting repositionNow, so the rows are laid out
        // in this call rather than on the grid's next update.
        Grid.Reposition();
    }

    private void getData()
    {
    }

    /// <summary>
    /// Opens the winner list dialog as a separate frame.
    /// </summary>
    private void OnClickHuoJiangMingDan()
    {
        KuaFu_HuoJiangMianDanCtrl.show();
    }
}
/// <summary>
/// Data for one betting-income row: two players, separate win flags for each one, and the cost.
/// </summary>
public class KF_JingCaiShouYiItemData
{
    //第几轮比赛
    public int group;
    public KuaFuFaceData player1;
    public KuaFuFaceData player2;
    public bool isPlayer1Win;
    public bool isPlayer2Win;
    public AwardData cost;

}
