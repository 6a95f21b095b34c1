/*
 * Holds the data types and the dialog for the cross-server bid view. Show opens the dialog frame,
 * stores it in _frameCtrl and calls Init synchronously. Init adds nine rank rows to itemAnchor,
 * and Unity's Start runs afterwards. Start fills the description labels again, then sends an Rpc
 * for bid info. Its callback fills the seat, rank, bid and time labels, sets the button text and
 * appends one more row per rank pair in the reply. Both sets of rows go into the same grid.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// One bid-rank row: its position, the face shown for it and the amount spent.
/// </summary>
public class KFJPaiRankItemData
{
    public int currRank;
    public KuaFuFaceData faceData;
    public AwardData hasCost;
};

/// <summary>
/// Bid summary fields, all copied in by the constructor.
/// </summary>
public class KFJingPaiRankData
{
    public int leftSeat;
    public AwardData tempCost;
    public int currRank;
    public AwardData price;
    public int leftTime;

    public KFJingPaiRankData(int leftSeat, AwardData tempCost, int currRank, AwardData price, int leftTime)
    {
        this.leftSeat = leftSeat;
        this.tempCost = tempCost;
        this.currRank = currRank;
        this.price = price;
        this.leftTime = leftTime;
    }
};


public class KF_JingPaiDescCtrl : MonoBehaviour {

    public UILabel leftSeat;
    public UILabel myPrice;
    public UILabel myRank;
    public UILabel desc;
    public UILabel btnLabel;
    public UILabel leftTime;

    public GameObject tempCostAnchor;
    public GameObject btnCostAnchor;

    public UILabel playerLabel;
    public UILabel costLabel; 

    public UIGrid itemAnchor;


    /// <summary>
    /// Set by Show right after the frame is created; OnClickReturn needs it to close the dialog.
    /// </summary>
    private CommonDialogFrameCtrl _frameCtrl;


    // Use this for initialization
    void Start () {
        initLabel();
        List<KFJPaiRankItemData> testdata = new List<KFJPaiRankItemData>();

        DataHelper.Rpc("logic_cross_jingpai.on_jingpai_info", null, delegate(string m, Dictionary<string, object> rst){
            // A null reply leaves every label as initLabel set it and adds no rows.
            if (rst != null)
            {
                Debug.LogError("selfBid  = " + rst["selfBid"].ToString());
                // addBid is shown as a Tongqian cost next to the button, and selfBid under
                // tempCostAnchor.
                AwardData addcost = new AwardData(AwardType.Tongqian, (int.Parse(rst["addBid"].ToString())), 0);
                AwardItemUICtrl.ShowCost(addcost, btnCostAnchor, Vector3.one, 100, 1f);

                AwardData playerCost = new AwardData(AwardType.Tongqian, (int.Parse(rst["selfBid"].ToString())), 0);
                AwardItemUICtrl.ShowCost(playerCost, tempCostAnchor, Vector3.one, 100, 1f);

                // Here # is replaced inside the key string before the localization lookup, unlike
                // in JingjiSceneUIView, where it is replaced in the localized result.
                leftSeat.text = Strings.@_(Strings.KF_CaiSaiXiWei.Replace("#", rst["remainCount"].ToString()), true);
                myRank.text = Strings.@_(Strings.KF_MyJingPaiRank.Replace("#", rst["selfRank"].ToString()), true);
                myPrice.text = Strings.@_(Strings.KF_MyChuJia, true) + rst["selfBid"].ToString();
                leftTime.text = Strings.@_(Strings.JingPaiLeftTime, true) + rst["remainTime"];

                // A selfBid of 0 gives the first-bid label; any other value gives the raise label.
                if (int.Parse(rst["selfBid"].ToString())  == 0)
                {
                    Debug.LogError("出价");
                    btnLabel.text = Strings.@_(Strings.ChuJia, true);
                }
                else
                {
                    Debug.LogError("加价");
                    btnLabel.text = Strings.@_(Strings.JiaJia, true); 
                }

                //设置各个出价排行
                List<object> ranks = rst["ranks"] as List<object>;
                // ranks is read as a flat list of pairs, and an odd count adds no rows at all.
                // Only the second element of each pair is read, as the amount. For example, six
                // elements give ranks 1, 2 and 3, with amounts taken from positions 1, 3 and 5.
                if (ranks.Count % 2 == 0)
                {
                    for (int i = 0; i < ranks.Count; i += 2 )
                    {
                        KFJPaiRankItemData rankItem = new KFJPaiRankItemData();
                        rankItem.currRank = i / 2 + 1;
                        List<CardModel> cards = new List<CardModel>();
                        // Every row gets 20 cards built with InitLibCard using ids 10 to 29.
                        for (int j = 0; j < 20; j++)
                        {
                            cards.Add(new CardModel().InitLibCard(j + 10, 0));
                        }

                        // The face data is built from the list index i, which steps 0, 2, 4 and so
                        // on.
                        rankItem.faceData = new KuaFuFaceData(i, i + 1, "test" + i, (i) * 10, 500, 2000, (i%3) + 1, i, "server" + i, cards);
                        rankItem.hasCost = new AwardData(AwardType.Tongqian, int.Parse(ranks[i+1].ToString()), 0);

                        testdata.Add(rankItem);
                    }


                    Transform parent = itemAnchor.transform;
                    for ( int i = 0; i<testdata.Count; i++)
                    {
                        KF_JingPaiItemCtrl.Show(parent, testdata[i], 200);
                        // Sets the flag so UIGrid lays the rows out on a later update, not
                        // immediately.
                        itemAnchor.repositionNow = true;
                    }
                }
            }
        });
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    //点击事件
    public static void Show()
    {
        CommonDialogFrameCtrl frameCtrl = CommonDialogFrameCtrl.ShowFrameWithoutCommonBg("ScenePrefabs/KuaFu/KF_JingPaiDesc", 1f, 200);
        KF_JingPaiDescCtrl KF_JingPaiCtrl = frameCtrl.GetComponentInChildren<KF_JingPaiDescCtrl>();

        KF_JingPaiCtrl._frameCtrl = frameCtrl;
        KF_JingPaiCtrl.Init();
    }

    void Init()
    {
        initLabel();
        List<KFJPaiRankItemData> testdata = new List<KFJPaiRankItemData>();
        // Nine rows with ranks 1 to 9, each with a Yuanbao cost of 5000.
        for (int i = 1; i < 10; i++)
        {
            KFJPaiRankItemData data = new KFJPaiRankItemData();
            data.currRank = i;

            List<CardModel> cards = new List<CardModel>();
            for (int j = 0; j < 20; j++)
            {
                cards.Add(new CardModel().InitLibCard(j + 10, 0));
            }

            // faceId cycles as (i%3)+1, which gives 2, 3, 1, 2 and so on for i = 1, 2, 3, 4.
            KuaFuFaceData kfdata = new KuaFuFaceData(i, i + 1, "test" + i, (i) * 10, 500, 2000, (i%3) + 1, i, "server" + i, cards);
            data.faceData = kfdata;
            data.hasCost = new AwardData(AwardType.Yuanbao, 5000, 0); 
            testdata.Add(data);
        }

        Transform parent = itemAnchor.transform;

        for( int i = 0; i<testdata.Count; i++)
        {
            KF_JingPaiItemCtrl.Show(parent, testdata[i], 200);
            itemAnchor.repositionNow = true;
        }
    }
     
    /// <summary>
    /// Called by both Init and Start, so these labels are set twice when the dialog opens through
    /// Show.
    /// </summary>
    void initLabel()
    {
        desc.text = Strings.@_(Strings.KF_JingPaiDesc, true);
        playerLabel.text = Strings.@_(Strings.wanjia, true);
        costLabel.text = Strings.@_(Strings.JingPaiCost, true);
    }

    void OnClickReturn()
    {
        _frameCtrl.OnClickClose();

    }

    void onClickJingPai()
    {
    }

    void getData()
    {
    }
}
