// The host's prefabs: what the engine would deserialize from the project's prefab files, registered under
// the paths the code loads. Tests register the same ones.
using System.Collections.Generic;
using UnityEngine;

public static class Prefabs
{
    /// <summary>The base objects the code looks up: the UI root "Panel" under a camera.</summary>
    public static GameObject Scene()
    {
        var root = new GameObject("UI Root");
        root.AddComponent<Camera>().tag = "MainCamera";
        var panel = new GameObject("Panel");
        panel.transform.parent = root.transform;
        return panel;
    }

    static void Under(Component child, Component parent) { child.transform.parent = parent.transform; }
    static void Under(GameObject child, GameObject parent) { child.transform.parent = parent.transform; }

    public static void Dialogs()
    {
        EngineHost.Prefab<AlertBox>("ScenePrefabs/Common/AlertBox", 1, box =>
        {
            Under(box.BtnOk, box.btnType1Go);
            Under(box.BtnCancel, box.btnType1Go);
            Under(box.btnType2Certain, box.btnType2Go);
            Under(box.btnType2Cancel, box.btnType2Go);
            Under(box.btnType2CertainLabel.gameObject, box.btnType2Certain);
            Under(box.btnType2CancelLabel.gameObject, box.btnType2Cancel);
            Under(box.labelBtn.gameObject, box.TopBarBg);
        });
        EngineHost.Prefab<AlertBoxMini>("ScenePrefabs/Common/AlertBoxMini");
        EngineHost.Prefab<AlertLoadingBox>("ScenePrefabs/Common/AlertLoadingBox");
        EngineHost.Prefab<CommonDialogFrameCtrl>("ScenePrefabs/Common/CommonDialogFrame");
        EngineHost.Prefab<activeAlert>("ScenePrefabs/Common/activateAlert");
        EngineHost.Prefab<AlertDownload>("ScenePrefabs/Common/AlertDownload");
    }

    /// <summary>Drops a child the generic helper made for a field that the code fills itself.</summary>
    public static T None<T>(T field) where T : Component
    {
        Object.DestroyImmediate(field.gameObject);
        return null;
    }

    /// <summary>A child button that sends functionName to the target when clicked.</summary>
    public static GameObject Button(GameObject target, string name, string functionName)
    {
        var button = new GameObject(name);
        button.transform.parent = target.transform;
        Clicks(button, functionName, target);
        return button;
    }

    /// <summary>A click on the object sends functionName to the target (the object itself when none is given).</summary>
    public static void Clicks(GameObject go, string functionName, GameObject target = null)
    {
        UIButtonMessage message = go.AddComponent<UIButtonMessage>();
        message.target = target ?? go;
        message.functionName = functionName;
    }

    public static void Server()
    {
        EngineHost.Prefab<AnnouncementCtrl>("ScenePrefabs/Common/Announcement", 1, c =>
        {
            c.frameCtrl = None(c.frameCtrl);
            Under(c.btnlabel.gameObject, Button(c.gameObject, "BtnConfirm", "OnClickConfirm"));
        });
        EngineHost.Prefab<AnnouncementNewCtrl>("ScenePrefabs/Common/AnnouncementNew", 1, c =>
        {
            c.frameCtrl = None(c.frameCtrl);
            Button(c.gameObject, "BtnClose", "OnClickClose");
        });
        EngineHost.Prefab<AnnounceTitleItemCtrl>("ScenePrefabs/Common/AnnounceTitleItem", 1, c =>
        {
            UICheckbox check = c.gameObject.AddComponent<UICheckbox>();
            check.eventReceiver = c.gameObject;
            check.functionName = "OnClickItem";
        });
    }

    public static void Textures()
    {
        EngineHost.Prefab<TextureLoader>("ScenePrefabs/Common/纹理加载器");
        EngineHost.Prefab<EndLessRankDialogView>("ScenePrefabs/Dialogs/EndLessRankDialog");
        EngineHost.Prefab<ExploreLevelDialogView>("ScenePrefabs/Dialogs/ExploreLevelDialog");
        EngineHost.Prefab<MoraleBonusDialogView>("ScenePrefabs/Dialogs/MoraleBonusDialog");
        EngineHost.Prefab<ThreeStarDialogView>("ScenePrefabs/Dialogs/ThreeStarDialog", 1, v => v.titleTexGo.AddComponent<UITexture>());
    }

    /// <summary>Creates a copy of the prefab at the path, as a scene that holds it would, under the parent if one is given.</summary>
    public static T Open<T>(string path, GameObject parent = null) where T : Component
    {
        var go = (GameObject)Object.Instantiate(Resources.Load(path));
        if (parent != null) go.transform.parent = parent.transform;
        return go.GetComponent<T>();
    }

    public static void Awards()
    {
        foreach (string path in new[] { "AwardDialogPreview", "AwardDialog", "AwardDialogPreviewDrag" })
            EngineHost.Prefab<AwardDialogCtrl>("ScenePrefabs/LoginAward/" + path, 1, c =>
            {
                c.title.AddComponent<UILabel>();
                c.awardEffect.AddComponent<EffectController>();
            });
        EngineHost.Prefab<AwardElseDialogCtrl>("ScenePrefabs/LoginAward/AwardDialogElse", 1, c => c.title.AddComponent<UILabel>());
        EngineHost.Prefab<AwardItemUICtrl>("ScenePrefabs/LoginAward/AwardItem", 1, c => c.gameObject.AddComponent<BoxCollider>());
        EngineHost.Prefab<LoadCard>("ScenePrefabs/Card/Card", 1, c => c.gameObject.AddComponent<BoxCollider>());
        EngineHost.Prefab<DebrisShopBgCtrl>("ScenePrefabs/Shop/DebrisShopBg");
        EngineHost.Prefab<FinallyBoxAwardCtrl>("ScenePrefabs/LoginAward/FinallyBoxAward");
        EngineHost.Prefab<ArenaAwardPreviewItemCtrl>("ScenePrefabs/Arena/ArenaAwardPreviewItem");
        EngineHost.Prefab<ArenaAwardPreviewCtrl>("ScenePrefabs/Arena/ArenaAwardPreview", 1, c =>
        {
            UIGrid grid = c.anchor.AddComponent<UIGrid>();
            grid.arrangement = UIGrid.Arrangement.Vertical;
            grid.cellHeight = 120;
        });
    }

    public static void Lineups()
    {
        EngineHost.Prefab<HelpCtrl>("ScenePrefabs/Common/Help");
        EngineHost.Prefab<TipBagCtrl>("ScenePrefabs/TipsBag/TipBag", 1, c => Clicks(c.gameObject, "OnClickTipBag"));
        EngineHost.Prefab<TipsBagFrameCtrl>("ScenePrefabs/TipsBag/TipBagFrame", 1, c =>
        {
            c.itemAnchor.AddComponent<UIGrid>();
            Button(c.gameObject, "BtnHelp", "OnClickHelp");
        });
        EngineHost.Prefab<TipBagItemCtrl>("ScenePrefabs/TipsBag/TipBagItem", 1, c =>
        {
            Clicks(c.gameObject, "OnClickTipBag");
            Under(c.numLabel.gameObject, c.num);
            Under(c.numBg.gameObject, c.num);
        });
    }

    static void Checkbox(UICheckbox box, GameObject receiver, string functionName, Transform radioRoot)
    {
        box.eventReceiver = receiver;
        box.functionName = functionName;
        box.radioButtonRoot = radioRoot;
    }

    public static void CardInfo()
    {
        EngineHost.Prefab<LoadSimpleCard>("ScenePrefabs/Card/SimpleCard", 1, c => c.gameObject.AddComponent<BoxCollider>());
        EngineHost.Prefab<VipLvCtrl>("ScenePrefabs/Common/VipLv");
        EngineHost.Prefab<RedPointDialogCtrl>("ScenePrefabs/Common/RedPoint");
        EngineHost.Prefab<HeadFrameBehaviour>("ScenePrefabs/Common/HeadFrame");
        EngineHost.Prefab<CardInfoBehaviour>("ScenePrefabs/CardInfo/CardInfoNew", 7, c =>
        {
            c.frameCtrl = None(c.frameCtrl);
            c.goBtns = new List<GameObject>();
            string[] tabs = { "OnCheckDetail", "OnCheckDevelop", "OnCheckRebirth", "OnCheckUpAtive", "OnCheckUpSkill", "OnCheckArmy", "OnCheckFuJiang" };
            for (int i = 0; i < tabs.Length; i++)
            {
                Checkbox(c.cardInfoBtns[i], c.gameObject, tabs[i], c.btnS.transform);
                Under(c.cardInfoBtns[i].gameObject, c.btnS);
            }
            Under(c.BtnFujiang, c.btnS);
            Clicks(c.previousBtn, "OnClickPrevious", c.gameObject);
            Clicks(c.nextBtn, "OnClickNext", c.gameObject);
            Clicks(c.btnReturn, "OnClickReturn", c.gameObject);
            Clicks(c.btnS, "OnClickTab", c.gameObject);
        });
        EngineHost.Prefab<LoadCardDetailInfo>("ScenePrefabs/CardInfo/CardDetails", 1, c =>
        {
            c.passiveSkillGo = new List<GameObject>();
            for (int i = 1; i <= 4; i++)
            {
                var skill = new GameObject("Skill" + i);
                skill.transform.parent = Path(c.downContents.transform, "passiveSkill/passiveskills/grid");
                new GameObject("Tag").AddComponent<UILabel>().transform.parent = skill.transform;
                new GameObject("Value").AddComponent<UILabel>().transform.parent = skill.transform;
                var icon = new GameObject("Icon");
                icon.AddComponent<UITexture>();
                icon.transform.parent = skill.transform;
                c.passiveSkillGo.Add(icon);
            }
        });
        EngineHost.Prefab<YuanfenContentCtrl>("ScenePrefabs/CardInfo/Yuanfen", 1, c => c.contentAnchor.AddComponent<UIGrid>());
        EngineHost.Prefab("ScenePrefabs/CardInfo/YuanfenLabel", () => new GameObject("YuanfenLabel", typeof(UILabel)));
        EngineHost.Prefab<UpAtiveCardCtrl>("ScenePrefabs/CardInfo/UpAtiveCard", 2, c =>
        {
            c.LevelUpEffect.AddComponent<EffectController>();
            c.juexingUpEffect.AddComponent<EffectController>();
            Clicks(c.btnUpOnce, "OnClickUpOnce", c.gameObject);
            Clicks(c.btnUpToMax, "OnClickUpToMax", c.gameObject);
            Clicks(c.btnSwitchType, "OnClickSwitchType", c.gameObject);
            Clicks(c.btnJueXing, "OnClickJueXing", c.gameObject);
            c.skillTexGo.AddComponent<UITexture>();
        });
        EngineHost.Prefab<DevelopCardCtrl>("ScenePrefabs/CardInfo/DevelopCard");
        EngineHost.Prefab<RebirthCardCtrl>("ScenePrefabs/CardInfo/RebirthCard");
        EngineHost.Prefab<RefreshSkillCardCtrl>("ScenePrefabs/CardInfo/RefreshSkillCard");
        EngineHost.Prefab<CardArmyCtrl>("ScenePrefabs/CardInfo/CardArmy");
        EngineHost.Prefab<FujiangCtrl>("ScenePrefabs/CardInfo/Fujiang", 3);
        EngineHost.Prefab<AwardDescCtrl>("ScenePrefabs/LoginAward/AwardDesc", 1, c =>
        {
            c.itemAnchor.AddComponent<UIGrid>();
            Clicks(c.btnViewDesc, "OnClickViewDesc", c.gameObject);
            Button(c.gameObject, "BtnClose", "OnClickClose");
        });
        EngineHost.Prefab<AwardJumpItemCtrl>("ScenePrefabs/LoginAward/AwardJumpItem");
        EngineHost.Prefab<ResortCardList>("ScenePrefabs/CardFilter/ResortCardList");
        EngineHost.Prefab<TeamBonusItemCtrl>("BattlePrefabs/TeamBonusPre/TeamBonusItem");
    }

    /// <summary>The object at the path under the parent, made where missing.</summary>
    static Transform Path(Transform parent, string path)
    {
        foreach (string part in path.Split('/'))
        {
            Transform next = parent.Find(part);
            if (next == null)
            {
                next = new GameObject(part).transform;
                next.parent = parent;
            }
            parent = next;
        }
        return parent;
    }

    /// <summary>The cross-server lineup editor scene: the editor with its lineup view, cost label and card bar.</summary>
    public static KuaFucardGroupEditCtrl KuaFuEditScene(GameObject panel)
    {
        var cost = new GameObject("CostCur");
        cost.AddComponent<UILabel>();
        cost.transform.parent = panel.transform;
        CardBar(panel);
        var prefab = EngineHost.Prefab<KuaFucardGroupEditCtrl>("ScenePrefabs/KuaFu/KuaFuCardGroupEdit", 5, c =>
        {
            c.addZLEffect.AddComponent<EffectController>();
            c.groupTitles = new[] { c.groupTitles[0], c.groupTitles[1], c.groupTitles[2] };
            string[] tabs = { "OnClickZuoJun", "OnClickZhongJun", "OnClickYouJun" };
            UICheckbox[] boxes = { c.btnCheckZuoJun, c.btnCheckZhongJun, c.btnCheckYouJun };
            for (int i = 0; i < 3; i++) Checkbox(boxes[i], c.gameObject, tabs[i], c.transform);
            KuaFuLoadCardGroupCtrl load = c.loadCardGroupCtrl;
            load.CardPrefab = (GameObject)Resources.Load("ScenePrefabs/Card/Card");
            load.TeamBonusgrid.AddComponent<UIGrid>();
            load.name = "KuaFuCardGroup";
            for (int i = 0; i < 5; i++)
            {
                load.slotCtrls[i].openLv = i * 10;
                load.slotCtrls[i].slotIndex = i;
            }
            Button(c.gameObject, "BtnReChooseCards", "OnClickReChooseCards");
        });
        var editor = (GameObject)Object.Instantiate(prefab.gameObject);
        editor.transform.parent = panel.transform;
        editor.GetComponent<KuaFucardGroupEditCtrl>().loadCardGroupCtrl.name = "KuaFuCardGroup";
        return editor.GetComponent<KuaFucardGroupEditCtrl>();
    }

    public static void Bag()
    {
        EngineHost.Prefab<BagItemCtrl>("ScenePrefabs/TipsBag/Bag_Item", 3, c => Button(c.gameObject, "BtnUse", "OnClickUse"));
        EngineHost.Prefab<BagItem_OwnCardsCtrl>("ScenePrefabs/TipsBag/BagItem_OwnCards");
        EngineHost.Prefab<BagCtrl>("ScenePrefabs/TipsBag/Bag", 4, c =>
        {
            var drag = new GameObject("dragPanel");
            drag.transform.parent = c.transform;
            c.dragPanel = drag.AddComponent<UIDraggablePanel>();
            Under(c.itemAnchor, drag);
            c.itemAnchor.AddComponent<UIGrid>();
            string[] tabs = { "OnClickProp", "OnClickTipsBag", "OnClickDebris", "OnClickOwnCards" };
            for (int i = 0; i < 4; i++) Checkbox(c.options[i], c.gameObject, tabs[i], c.transform);
            foreach (GameObject child in new[] { c.pageNumLabel.gameObject, c.limitLabel.gameObject, c.btnBefore, c.btnNext })
                Under(child, c.ownCardSpecialContent);
            Clicks(c.btnBefore, "OnClickBefore", c.gameObject);
            Clicks(c.btnNext, "OnClickNext", c.gameObject);
            Under(c.benMeltLabel.gameObject, Button(c.gameObject, "BtnMelt", "OnClickMeltCards"));
            Button(c.gameObject, "BtnTab", "OnClickTab");
        });
    }

    /// <summary>The card bar at the bottom of the card screens, under the panel.</summary>
    public static CardsSlideBarRefresh CardBar(GameObject panel)
    {
        var container = new GameObject("SlideCardsContainer");
        container.transform.parent = panel.transform;
        return (CardsSlideBarRefresh)EngineHost.Fill(container, typeof(CardsSlideBarRefresh));
    }

    public static void CardBars()
    {
        EngineHost.Prefab("ScenePrefabs/CardEnhance/SlideArea", () => new GameObject("SlideArea", typeof(SlideCards), typeof(UICenterOnChild)));
        EngineHost.Prefab<MeltSlideBarRefresh>("ScenePrefabs/CardEnhance/MeltSlideContaner", 4, c =>
        {
            c.SlideAreaPrefab = (GameObject)Resources.Load("ScenePrefabs/CardEnhance/SlideArea");
            Clicks(c.BtnSelectAll.gameObject, "OnClickSelectAll", c.gameObject);
            Under(c.chooseAllbtn.gameObject, c.BtnSelectAll.gameObject);
            Button(c.gameObject, "BtnMelt", "OnBtnClickMelt");
        });
        EngineHost.Prefab<KuaFu_SelectCardsCtrl>("ScenePrefabs/KuaFu/KuaFu_SelectCards", 1, c =>
        {
            c.SlideAreaPrefab = (GameObject)Resources.Load("ScenePrefabs/CardEnhance/SlideArea");
            EngineHost.Fill(c.slideCardsContainer, typeof(CardsSlideBarRefresh));
            Button(c.gameObject, "BtnShortCut", "OnClickShortCutChoose");
            Button(c.gameObject, "BtnPreview", "OnClickPreview");
            Button(c.gameObject, "BtnCreate", "OnClickCreateCardGroup");
        });
        EngineHost.Prefab<KF_choosedCardsPreviewCtrl>("ScenePrefabs/KuaFu/KF_choosedCardsPreview");
    }

    /// <summary>A button child for each OnClick method of the component, sending it to the component's object.</summary>
    public static void Buttons(Component c)
    {
        foreach (var m in c.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
            if (m.Name.StartsWith("OnClick") && m.GetParameters().Length == 0) Button(c.gameObject, "Btn" + m.Name.Substring(7), m.Name);
    }

    public static void KuaFu()
    {
        EngineHost.Prefab<KuaFuMainCtrl>("ScenePrefabs/KuaFu/KuaFuMain", 4, c =>
        {
            c.bg.AddComponent<UITexture>();
            c.contentAnchor = new GameObject("contentAnchor").transform;
            c.contentAnchor.parent = c.transform;
            c.optionItemCtrls = new List<KuaFuOptionBtnItemCtrl>();
            KFCurrCheckType[] types = { KFCurrCheckType.ShouYe, KFCurrCheckType.GuiZe, KFCurrCheckType.XiangQing, KFCurrCheckType.SaiCheng };
            for (int i = 0; i < 4; i++)
            {
                var item = new GameObject("option" + i);
                item.transform.parent = c.transform;
                var ctrl = (KuaFuOptionBtnItemCtrl)EngineHost.Fill(item, typeof(KuaFuOptionBtnItemCtrl), 1, 1);
                ctrl.parentCtrl = None(ctrl.parentCtrl);
                ctrl.parentCtrl = c;
                ctrl.type = types[i];
                ctrl.titleLabel = c.optionBtnTitles[i];
                Checkbox(item.AddComponent<UICheckbox>(), item, "OnClickThisItem", c.transform);
                c.optionItemCtrls.Add(ctrl);
            }
        });
        EngineHost.Prefab<KuaFu_ShouYeCtrl>("ScenePrefabs/KuaFu/KuaFu_ShouYe", 7, c =>
        {
            foreach (UICheckbox box in c.optionProgress) box.radioButtonRoot = c.transform;
        });
        EngineHost.Prefab<KuaFu_SYBaoMinCtrl>("ScenePrefabs/KuaFu/KuaFu_SYBaoMing", 1, c => { c.titleTxt.AddComponent<UITexture>(); Buttons(c); });
        EngineHost.Prefab<KuaFu_SYTiaoZhengCtrl>("ScenePrefabs/KuaFu/KuaFu_SYTiaoZheng", 1, Buttons);
        EngineHost.Prefab<KuaFu_SYJingPaiCtrl>("ScenePrefabs/KuaFu/KuaFu_SYJingPai", 1, c => { c.titleTxt.AddComponent<UITexture>(); Buttons(c); });
        EngineHost.Prefab<KuaFu_SYWaitingFightCtrl>("ScenePrefabs/KuaFu/KuaFu_SYWaitingFight", 1, c =>
        {
            c.titleTxt_P.AddComponent<UITexture>();
            c.titleTxt_V.AddComponent<UITexture>();
            Under(c.titleTxt_P, c.contentForPlayer);
            Under(c.titleTxt_V, c.contentForViewer);
            Buttons(c);
        });
        EngineHost.Prefab<KuaFu_SYFightingCtrl>("ScenePrefabs/KuaFu/KuaFu_SYFighting", 1, Buttons);
        EngineHost.Prefab<KuaFuSy_ServerItemCtrl>("ScenePrefabs/KuaFu/KuaFuSy_ServerItem");
        EngineHost.Prefab<KuaFu_GuiZeCtrl>("ScenePrefabs/KuaFu/KuaFu_GuiZe", 1, c => c.titleTxt.AddComponent<UITexture>());
        EngineHost.Prefab<KF_CanSaiXiangQingCtrl>("ScenePrefabs/KuaFu/KuaFu_CanSaiXiangQingView", 1, Buttons);
        EngineHost.Prefab<CanSaiXiangQingBigItemCtrl>("ScenePrefabs/KuaFu/KuaFu_CanSaiXiangQingItem");
        EngineHost.Prefab<kuafu_playerItemCtrl>("ScenePrefabs/KuaFu/kuaFu_PlayerItem", 1, c =>
        {
            c.people.AddComponent<UITexture>();
            foreach (Component part in new Component[] { c.lv, c.name }) Under(part.gameObject, c.content);
            Under(c.people, c.content);
            Under(c.vipAnchor, c.content);
        });
        EngineHost.Prefab<KF_JingPaiDescCtrl>("ScenePrefabs/KuaFu/KF_JingPaiDesc", 1, Buttons);
        EngineHost.Prefab<KF_JingPaiItemCtrl>("ScenePrefabs/KuaFu/KF_JingPaiItem");
        EngineHost.Prefab<KuaFuFaceCtrl>("ScenePrefabs/KuaFu/KuaFuFace", 1, c => c.gameObject.AddComponent<BoxCollider>());
    }

    public static void KuaFu2()
    {
        EngineHost.Prefab<KuaFu_FenzuCtrl>("ScenePrefabs/KuaFu/KuaFu_Fenzu", 1, Buttons);
        EngineHost.Prefab<KuaFu_FenzuItemCtrl>("ScenePrefabs/KuaFu/KuaFu_FenzuItem", 1, c => Under(c.btnLabel.gameObject, c.btnGo));
        EngineHost.Prefab<KuaFu_JingCaiShouYi>("ScenePrefabs/KuaFu/KuaFu_JingCaiShouYi", 1, Buttons);
        EngineHost.Prefab<KuaFu_JingCaiShouYiItemCtrl>("ScenePrefabs/KuaFu/KuaFu_JingCaiShouYiItem");
        EngineHost.Prefab<KuaFu_CaiQuanCtrl>("ScenePrefabs/KuaFu/KuaFu_CaiQuan");
        EngineHost.Prefab<KuaFu_GetCaiQuanDialogCtrl>("ScenePrefabs/KuaFu/KuaFu_GetCaiQuanDialog");
        EngineHost.Prefab<KuaFu_HuoJiangMianDanCtrl>("ScenePrefabs/KuaFu/KuaFu_HuoJiangMingDan", 1, Buttons);
        EngineHost.Prefab<KuaFu_HuoJiangMianDanItemCtrl>("ScenePrefabs/KuaFu/KuaFu_HuoJiangMingDanItem");
        EngineHost.Prefab<KuaFu_KaiZhanCtrl>("ScenePrefabs/KuaFu/KuaFu_KaiZhan", 1, c =>
        {
            GameObject[] anchors = { c.anchor1, c.anchor2, c.anchor3 };
            for (int i = 0; i < 3; i++)
            {
                anchors[i].name = "Anchor" + (i + 1);
                anchors[i].AddComponent<UIPanel>();
                Under(anchors[i], c.right);
            }
            Buttons(c);
        });
        EngineHost.Prefab<KuaFu_KaiZhanItemCtrl>("ScenePrefabs/KuaFu/kuaFu_KaiZhanItem", 1, c =>
        {
            c.person.AddComponent<UITexture>();
            Buttons(c);
        });
        EngineHost.Prefab<KuaFu_KaiZhanCardItemCtrl>("ScenePrefabs/KuaFu/kuafu_kaiZhanCardItem");
        EngineHost.Prefab<MoDiFyGroupNameCtrl>("ScenePrefabs/cardEdit/ModiFyGroupName", 1, Buttons);
    }

    public static void Arena()
    {
        EngineHost.Prefab<JingjiItemCtrl>("ScenePrefabs/Arena/JingjiItem");
        EngineHost.Prefab<JingJiRankItemCardsCtrl>("ScenePrefabs/Arena/JingJiRankItemCards");
        EngineHost.Prefab<SwitchCardGroupCtrl>("ScenePrefabs/cardEdit/SwitchCardGroup");
        EngineHost.Prefab<GuardCardCtrl>("ScenePrefabs/Arena/GuardCard");
        EngineHost.Prefab<DuiHuanCtrl>("ScenePrefabs/Arena/DuiHuan");
        EngineHost.Prefab<JingjiSceneSceneCtrl>("ScenePrefabs/Arena/JingjiScene", 3, c =>
        {
            EngineHost.Fill(c.gameObject, typeof(JingjiSceneUIView), 3);
            c.gameObject.AddComponent<JingjiSceneUIModel>();
            string[] tabs = { "OnCheckRank", "OnCheckExchange", "OnCheckZhenRong" };
            for (int i = 0; i < 3; i++) Checkbox(c.options[i], c.gameObject, tabs[i], c.transform);
            c.rankPanel.clipRange = new Vector4(0, 0, 1000, 400);
            Under(c.dragCtrl, c.rankPanel.gameObject);
            Under(c.rankGrid, c.dragCtrl);
            c.dragCtrl.AddComponent<UIDraggablePanel>();
            RefreshItemCtrl refresh = c.dragCtrl.AddComponent<RefreshItemCtrl>();
            refresh.itemPanel = c.rankPanel;
            refresh.itemAnchor = c.rankGrid.transform;
            UIGrid grid = c.rankGrid.AddComponent<UIGrid>();
            grid.arrangement = UIGrid.Arrangement.Vertical;
            grid.cellHeight = 100;
            Clicks(c.btnAddChallegeCount, "OnClickBuyLeiTai", c.gameObject);
            Buttons(c);
        });
    }

    public static void Vip()
    {
        var button = EngineHost.Prefab<VipBtnCtroller>("ScenePrefabs/Vip/VipBtn", 1, c => c.rp = None(c.rp));
        EngineHost.Prefab<VipDialogCtrl>("ScenePrefabs/Vip/VipDialog", 1, c =>
        {
            VipDialogView view = (VipDialogView)EngineHost.Fill(c.gameObject, typeof(VipDialogView));
            c.gameObject.AddComponent<VipDialogModel>();
            c.vipBtn = button.gameObject;
            c.currentVipBtn = None(c.currentVipBtn);
            UIGrid grid = c.vipBtnGrid.gameObject.AddComponent<UIGrid>();
            grid.arrangement = UIGrid.Arrangement.Vertical;
            grid.cellHeight = 100;
            c.vipBtnGrid.gameObject.AddComponent<UICenterOnChild>();
            foreach (GameObject label in new[] { view.p_content, view.yuanbaoLJ, view.OldPrice, view.NewPrice }) label.AddComponent<UILabel>();
            view.awardAnchor.AddComponent<UIGrid>();
            Under(view.btnBuy.gameObject, Button(c.gameObject, "BtnBuy", "BuyPackage"));
            Button(c.gameObject, "BtnRecharge", "ChongZhi");
        });
    }
}
