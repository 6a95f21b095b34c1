/*
 * Holds one goods record (id, name, price, count, bought flag, id_num) set by the constructor. It
 * also holds a DemoStr property whose setter forwards each value to
 * JingjiSceneUIView.SetDemoLabel.
 */
using UnityEngine; 
///
///  @brief   JingJiScene部件模型。
///  
public class JingjiSceneUIModel : BaseUIModel
{
    private string _demoStr;

    public int goods_id;            //商品ids
    public string goods_name;       //商品名字
    public int goods_price;         //商品价格
    public int goods_num;           //商品数量
    public bool isbuy;              //购买状态
    public int id_num;

    public JingjiSceneUIModel(int id, int id_num_, int num, string name, int price, int isbuy)
    {
        goods_id = id;
        id_num = id_num_;
        goods_num = num; 
        goods_name = name;
        goods_price = price;
        // Only 1 maps to true; every other value, including 0 and 2, maps to false.
        this.isbuy = isbuy == 1 ? true : false;
    }

    private JingjiSceneUIView View { get { return (JingjiSceneUIView)GetView(); } }

    public string DemoStr
    {
        get { return _demoStr; }
        set
        {
            _demoStr = value;
            // Every assignment is pushed to the view, so GetView must already resolve; the scene
            // controller's Awake sets this after base.Awake.
            View.SetDemoLabel(_demoStr);
        }
    }
}
