/*
 * Holds the VIP dialog's state for one selected level and fills it from two sources: the server's
 * privilege result, and two static tables from "vip.json" and "vip_package.json" that are loaded
 * once and shared by all instances. SetPrivilegeData turns the server string into numbered
 * privilege lines. It then calls GetModel to look up the level's recharge threshold, package
 * prices and package rewards, and finally tells the view to redraw from these fields. GetYunbao
 * offers the threshold lookup without an instance. Reset drops the cached tables so the next
 * lookup reloads them.
 */
using UnityEngine;
using System.Collections.Generic;

public class VipDialogModel : BaseUIModel
{
    private static Dictionary<string, object> jsonVip;
    private static Dictionary<string, object> jsonVipPackage;

   	#region 私有变量
    
    private int _vipLv;
    private int _yuanbao;
    private bool _isBuy;
    private int _old_price;
    private int _new_price;
    private string _privilege_content;
    private string _demoStr;
    
    /// <summary>
    /// Package rewards for the selected level, copied from the matching vip_package.json row by
    /// GetModel and read by the view's vipSaleBag.
    /// </summary>
    public int tongqian_out,soul_out,card_id_out,debris_id_out,debris_num_out,baoshi_out,liangcao_out,army_point;
    public bool IsBuy {
        get { return _isBuy; }
        set { _isBuy = value; }
    }
    
    public int VipLv
    {
        get { return _vipLv;}
        set { _vipLv = value; }
    }

    public string PrivalegeContent {
        get { return _privilege_content; }
        set { _privilege_content = value; }
    }

    public int YuanBao {
        get { return _yuanbao;} 
        set { _yuanbao = value;}
    }

    public int OldPrice {
        get { return _old_price;} 
        set { _old_price = value;}
    }

    public int NewPrice {
        get { return _new_price;} 
        set { _new_price = value;}
    }
    
    /// <summary>
    /// 调试信息
    /// </summary>
    public string DemoStr
    {
        get { return _demoStr; }
        set {
            _demoStr = value;
            // Every assignment is passed straight to the view, so setting DemoStr needs the view
            // to be present.
            View.SetDemoLabel(_demoStr);
        }
    }

    private VipDialogView View
    {
        get
        {
            return (VipDialogView)GetView();
        }
    }
    
    #endregion
    
    private static void Init() {
        // Only jsonVip is tested, since LoadJson sets both tables together.
        if (jsonVip == null) {
            LoadJson ();
        }
    }
    
    public static void Reset()
    {
        jsonVip = null;
        jsonVipPackage = null;
    }
    
    static void LoadJson ()
    {
        jsonVip = DataService.GetData("vip.json") as Dictionary<string, object>;  
        jsonVipPackage = DataService.GetData("vip_package.json") as Dictionary<string, object>; 
    }

    public void SetPrivilegeData(int vip_lv, Dictionary<string, object> rst) {
        // "isbuy" must hold an integer: 1 means bought, any other value means not bought.
        int isBuy = int.Parse(rst["isbuy"].ToString());
        IsBuy = isBuy == 1 ? true : false;

        this.PrivalegeContent = string.Empty;

        string content = rst["vip_privilege"].ToString();

        // The privilege string is a flat list of triples: kind, text with "#" as a placeholder,
        // and a number. Its length must be a multiple of three and the text must contain no comma,
        // or the triples shift or indexing runs past the end and throws.
        string[] para = content.Split (',');

        int kind = 0;
        int fetch = 0;
        int corr = 0;
        int count = 0;
        int i = 0;

        while (i < para.Length) {
            kind = int.Parse (para [i++].ToString ());
            string format  = para [i++];
            fetch = int.Parse (para [i++].ToString ());

            // Kinds 7, 6 and 4 add a configured base count ("copy_num", "explore_num",
            // "buy_fenghuang_count") to the number; the other listed kinds add nothing. Kinds 11,
            // 12 and any unlisted kind are kept only when the number equals vip_lv, and there
            // continue moves on to the next triple of the while loop.
            switch (kind) {
            case 5:
                corr = 0;
                break;
            case 7:
                corr = int.Parse (ConfigSystem.GetInstance ().GetParamByKey ("copy_num").ToString ());
                break;
            case 13:
                corr = 0;
                break;
            case 6:
                corr = int.Parse (ConfigSystem.GetInstance ().GetParamByKey ("explore_num").ToString ());
                break;
            case 4:
                corr = int.Parse (ConfigSystem.GetInstance ().GetParamByKey ("buy_fenghuang_count").ToString ());
                break;
            case 1:
                corr = 0;
                break;
            case 3:
                corr = 0;
                break;
            case 2:
                corr = 0;
                break;
            case 15:
                corr = 0;
                break;
            case 14:
                corr = 0;
                break;
            case 17:
                corr = 0;
                break;
            case 9:
                corr = 0;
                break;
            case 18:
                corr = 0;
                break;
            case 20:
                corr = 0;
                break;
            case 11:
                corr = 0;
                if (vip_lv != fetch)
                    continue;
                break;
            case 12:
                corr = 0;
                if (vip_lv != fetch)
                    continue;
                break;
            default:
                corr = 0;
                if (vip_lv != fetch)
                    continue;
                break;
            }

            // Triples whose number is zero or negative are dropped before the base count is added.
            if (fetch <= 0)
                continue;
            
            fetch = fetch + corr;
            
            ++count;

            // Example: if the triple 7,"A #",2 is the first kept entry and copy_num is 5, the line
            // is "1、A 7" plus a newline. count numbers only the kept entries.
            format = format.Replace ("#", fetch.ToString ());

            this.PrivalegeContent = this.PrivalegeContent + count.ToString () + "、" + format + "\n";
        }

        // Runs after the text is built and before the view redraws, because the view reads prices
        // and rewards from these fields.
        GetModel (vip_lv);

        this.View.SetPrivilegeData();
    }

    private void GetModel(int vip_lv) {
        Init ();

        // YuanBao stays 0 when no vip.json row matches; otherwise the first row with an equal
        // vip_lv wins.
        VipLv = vip_lv;
        YuanBao = 0;
        
        foreach (string k in jsonVip.Keys) {
            Dictionary<string, object> vip = jsonVip [k] as Dictionary<string, object>;
            
            if (int.Parse (vip ["vip_lv"].ToString ()) == vip_lv) {
                YuanBao = int.Parse (vip ["yuanbao"].ToString ());
                break;
            }
        } 

        // Prices reset to 0, so a level without a package row shows 0.
        OldPrice = 0;
        NewPrice = 0;

        foreach (string k in jsonVipPackage.Keys) {
            Dictionary<string, object> vip = jsonVipPackage [k] as Dictionary<string, object>;
            
            if (int.Parse (vip ["vip_lv"].ToString ()) == vip_lv) {
                this.OldPrice = int.Parse (vip ["old_price"].ToString ());
                this.NewPrice = int.Parse (vip ["new_price"].ToString ());
                
                tongqian_out = int.Parse (vip ["tongqian"].ToString ());
                soul_out = int.Parse (vip ["soul"].ToString ());
                baoshi_out = int.Parse (vip ["baoshi"].ToString ());
                liangcao_out = int.Parse (vip["liangcao"].ToString()); 
                
                card_id_out = int.Parse (vip ["card_id"].ToString ());
                debris_id_out = int.Parse (vip ["debris_id"].ToString ());
                debris_num_out = int.Parse (vip ["debris_num"].ToString ());
                
                this.army_point = int.Parse (vip ["army_kind_point"].ToString ());
                
                break;
            }
        }
    }
    
    /// <summary>
    /// Static form of the threshold lookup in GetModel. It returns 0 for a level with no row, which
    /// makes the view's progress bar full at the top level.
    /// </summary>
    public static int GetYunbao(int vip_lv) {
        Init ();
        
        int yuanbao = 0;
        
        foreach (string k in jsonVip.Keys) {
            Dictionary<string, object> vip = jsonVip [k] as Dictionary<string, object>;
            
            if (int.Parse (vip ["vip_lv"].ToString ()) == vip_lv) {
                yuanbao = int.Parse (vip ["yuanbao"].ToString ());
                break;
            }
        } 
        return yuanbao;
    }

    public void RefreshTj(VipDialogModel vip) {
        this.View.RefreshTj(vip);
    }
}
