/*
 * One left-side option button. When its checkbox becomes checked it passes itself to
 * parentCtrl.RefreshUIWhenChecked, which then calls RefreshUI on every option with whether that
 * option is the checked one.
 */
using UnityEngine;

public class KuaFuOptionBtnItemCtrl : MonoBehaviour
{
    /// <summary>
    /// 选定和未选定的表现
    /// 设立两个相同位置的背景img和title
    /// 未选定时 bg2置顶
    /// 选定时  bg2的checkbox隐藏  bg1置顶
    /// 未选定到选中时  直接调换bg1和bg2的位置即可
    /// 文字标签变化 选定时字体变大并且颜色变深
    /// </summary>

    public UISprite bg1;

    public UISprite checkSprite;

    public UILabel titleLabel;

    public KuaFuMainCtrl parentCtrl;

    public KFCurrCheckType type;

    void Start()
    {
	
    }

    void Update()
    {
	
    }

    /// <summary>
    /// Unchecked events are ignored; the other options are restyled by the parent through
    /// RefreshUI.
    /// </summary>
    private void OnClickThisItem(bool isChecked)
    {
        //checkbox已经自动装配为选中状态
        if (isChecked)
        {
            //通知父类做相应的操作 做操作的同时还需要告诉我选中了哪个
            parentCtrl.RefreshUIWhenChecked(this);
        }
    }
    public void RefreshUI(bool isChecked)
    {
        if (isChecked)
        {
            //选中时的颜色和字体
            titleLabel.color = Color.black;
            titleLabel.effectStyle = UILabel.Effect.None;

        }
        else
        {
            //未选中的颜色和字体
            titleLabel.color = new Color(189 / 255f, 170 / 255f, 137 / 255f);
            titleLabel.effectStyle = UILabel.Effect.Outline;
        }
    }


}
