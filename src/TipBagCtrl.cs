/*
 * Shows and changes the tip bag (jinnang) slot for one card position in a card group. ShowTipBag
 * instantiates the slot, and Init reads the slot's bag id from group.jinnangs at the position
 * index. A click, once the feature is open, runs the caller's callback or opens TipsBagFrameCtrl,
 * whose items call ChangeData. ChangeData writes the new id through the card system matching the
 * group type, sets the battle card's AI type to that same number and raises the static AIChanged
 * event.
 */
using DataResource;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TipBagCtrl : MonoBehaviour
{
    public Transform effectAnchor;

    public UISprite tipSymbol;
    public delegate void OnAIChangedHandler(int pcId, AiType aiId);
    /// <summary>
    /// Raised from ChangeData with the card's pcId and the new bag id cast to AiType.
    /// </summary>
    public static event OnAIChangedHandler AIChanged;
    #region 主要代码
    GroupModelType _groupType;
    CardGroupModel _group;
    GroupCardEnum _bagEnum;
    /// <summary>
    /// Bag id held in this slot; 0 means empty.
    /// </summary>
    int _jinnangId = 0;
    public GameObject bgCircle;
    public GameObject bgSquare;
    public int GetCurrJinNangId { get { return _jinnangId; } }
    private CallBackVoid _OnClickjinNang;
    GameObject _effect;
    Coroutine _effectRoutine;
    bool _isCircleBg = true;
    public static TipBagCtrl ShowTipBag(GroupModelType groupType,
        CardGroupModel group, GroupCardEnum bagEnum,
        Transform parentTrans, int addDepth, string layer,
         bool isCircleBg = true, float scale = 1, CallBackVoid onClickThis = null)
    {
        GameObject go = TipBagCtrl.Instantiate(Resources.Load("ScenePrefabs/TipsBag/TipBag")) as GameObject;
        Transform currTrans = go.transform;

        currTrans.parent = parentTrans;
        currTrans.localScale = Vector3.one * scale;
        currTrans.localPosition = Vector3.zero;
        Common.ChangeLayerTo(currTrans, layer);
        Common.AddDepthOfChilds(go, addDepth);
        TipBagCtrl script = go.GetComponent<TipBagCtrl>();
        script._isCircleBg = isCircleBg;
        script._OnClickjinNang = onClickThis;
        script.Init(groupType, group, bagEnum);
        return script;
    }
    public void CreateEffectWhenNeed(string path, float scale)
    {
        DestroyEffectWhenNeed();
        // The previous effect and any pending effect coroutine are stopped first, so each slot
        // shows at most one effect.
        _effectRoutine = StartCoroutine(delayShowEffect(path, scale));
    }

    IEnumerator delayShowEffect(string path, float scale)
    {
        // The effect appears 0.2 s later; DestroyEffectWhenNeed called inside that wait stops it.
        yield return new WaitForSeconds(0.2f);
        GameObject effect = GameObject.Instantiate(Resources.Load(path)) as GameObject;
        Transform effectTrans = effect.transform;
        effectTrans.parent = effectAnchor;
        effectTrans.localPosition = Vector3.zero;
        effectTrans.localScale = new Vector3(scale, scale, scale);
        _effect = effect;
    }
    public void DestroyEffectWhenNeed()
    {
        if (_effectRoutine != null)
        {
            StopCoroutine(_effectRoutine);
        }
        if (_effect != null)
        {
            Destroy(_effect);
        }
    }

    /// <summary>
    /// 卸载所有上阵武将锦囊
    /// </summary>
    public static void UnloadAllJinnang()
    {
        // Includes inactive slots under Panel. Applying id 0 clears each slot that holds a bag;
        // empty slots return without change.
        GameObject panel = ObjectManage.GetBaseObject("Panel");
        TipBagCtrl[] tips = panel.GetComponentsInChildren<TipBagCtrl>(true);
        TipBagData data = new TipBagData(0, 0);
        for (int i = 0; i < tips.Length; i++)
        {
            tips[i].ChangeData(data);
        }
    }

    void Init(GroupModelType groupType, CardGroupModel group, GroupCardEnum bagEnum)
    {
        _groupType = groupType;
        _group = group;
        _bagEnum = bagEnum;
        // The slot enum is the index into both group.jinnangs and group.cm.
        _jinnangId = group.jinnangs[(int)bagEnum];
        SetUI(_jinnangId);
    }

    /// <summary>
    /// Returns true when the picker may close: either both ids are 0 and nothing changes, or the
    /// change was made. Returns false, after a mini alert, when the chosen id is already in the
    /// slot. For example, slot id 3 with choice 0 writes 0 through ModifiedJinnang, sets the card's
    /// aiType to (AiType)0 and shows the empty icon.
    /// </summary>
    public bool ChangeData(TipBagData data)
    {
        if (_jinnangId == 0 && data.id == 0)        // 都是空，不能点击
        {
            return true;
        }
        else if (_jinnangId == data.id)             // 已经选中该锦囊《系统提示》
        {
            AlertManager.ShowMini(Strings._(Strings.AlreadySelectThisJinnang));
            return false;
        }
        else
        {
            int bagEnumInt = (int)_bagEnum;     // 替换锦囊
            if (_groupType == GroupModelType.ShiLi)
            {
                ShiLiCardSystem.inst.ModifiedJinnang(_group, bagEnumInt, data.id);
            }
            else if (_groupType == GroupModelType.Nomal)
            {
                CardSystem.GetInstance().ModifiedJinnang(bagEnumInt, data.id);
            }
            else if (_groupType == GroupModelType.KuaFu)
            {
                KuaFuCardSystem.inst.ModifiedJinnang(_group, bagEnumInt, data.id);
                Debug.LogError("跨服相关：TOCHECK");
            }
            // AI updates need a card at this position. The battle card is updated only when a
            // level is current and knows the pcId.
            if (_group.cm[bagEnumInt] != null)
            {
                int pcId = _group.cm[bagEnumInt].pcId;
                if (LevelModel.CurrentLevel != null)
                {
                    BattleCardInfo battleCardInfo = LevelModel.CurrentLevel.GetCardInformationByPcid(pcId);
                    if (battleCardInfo != null)
                    {
                        battleCardInfo.aiType = (AiType)data.id;
                    }
                }
                RaiseOnAIChanged(pcId, (AiType)data.id);
            }
            _jinnangId = data.id;
            SetUI(_jinnangId);
            return true;
        }
    }

    void SetUI(int jinnangId)
    {
        if (jinnangId != 0)
        {
            ResourceData data = DataService.GetResourcesData(AwardType.Jinnang, jinnangId);       // cfg
            tipSymbol.spriteName = data.img;
        }
        else
        {
            // Id 0 uses this fixed sprite and skips the config lookup.
            tipSymbol.spriteName = "KnowHow_0"; 
        }
        bgCircle.SetActive(_isCircleBg);
        bgSquare.SetActive(!_isCircleBg);
    }
    void OnClickTipBag()
    {
        
        // Returns when the feature check fails. Otherwise a caller-supplied click callback takes
        // priority over the default picker.
        if (!OpenSystem.inst.HasOpen(28, true, true))
        {
            return;
        }
        if (_OnClickjinNang != null)
        {
            _OnClickjinNang();
        }
        else
        {
            TipsBagFrameCtrl.ShowTipBagFrame(Strings._(Strings.TipBag), 220, this);
        }
    }

    protected virtual void RaiseOnAIChanged(int pcId, AiType aiId)
     {
         // Skipped when the event has no subscribers.
         if (AIChanged != null)
         {
             AIChanged(pcId, aiId);
         }
     }
    #endregion
}

public class TipBagData
{
    public int id;
    public int num;
    public TipBagData(int id_, int num_)
    {
        this.id = id_;
        this.num = num_;
    }
}
