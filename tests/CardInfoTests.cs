using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The sample player, its cards and the card screens' prefabs, against the stand-in server.</summary>
public abstract class CardScreenTest : ServerTest
{
    protected readonly GameObject panel;
    protected readonly CardGroupModel group;

    protected CardScreenTest()
    {
        panel = GameObject.Find("Panel");
        Prefabs.Awards();
        Prefabs.Lineups();
        Prefabs.CardInfo();
        Prefabs.Textures();
        CardInfoBehaviour.curClickType = ClickType.None;
        Program.LoadSamplePlayer();
        group = CardSystem.GetInstance().CurrentCardList;
        App.Forward(Scenes.CardGroupEdit);
    }

    protected List<LoadCardBase> Bar(params CardModel[] cms)
    {
        var bar = new GameObject("bar");
        bar.transform.parent = panel.transform;
        var cards = new List<LoadCardBase>();
        foreach (CardModel cm in cms) cards.Add(LoadCard.ShowCard(group, cm, bar, Vector3.zero, 1f, 0).GetComponent<LoadCardBase>());
        foreach (LoadCardBase card in cards) card.GetComponent<ClickCardBehaviour>().willShowInfoWithScripts(cards);
        return cards;
    }

    protected static CardInfoBehaviour Info() { return GameObject.Find("CardInfoNew(Clone)").GetComponent<CardInfoBehaviour>(); }
}

public class CardInfoTests : CardScreenTest
{
    [Fact]
    public void ClickingACardOpensItsInfoWithTabsAndPagesToTheNextCard()
    {
        List<LoadCardBase> cards = Bar(group.cm[0], group.cm[1]);
        EngineHost.Click(cards[0].gameObject);
        EngineHost.Frame();
        CardInfoBehaviour info = Info();
        Assert.Equal("Range: 1.5", info.gongJiFanWei.text);
        Assert.Equal("Crit: 5%", info.baoJi.text);
        Assert.Equal("Attack speed: 1", info.attackSpeed.text);
        Assert.True(info.btnS.activeSelf);
        Assert.True(info.nextBtn.activeSelf);
        Assert.False(info.previousBtn.activeSelf);
        Assert.NotNull(info.dynamicGo.GetComponentInChildren<LoadCardDetailInfo>());
        EngineHost.Click(info.cardInfoBtns[5].gameObject);
        EngineHost.Frame();
        Assert.NotNull(info.dynamicGo.GetComponentInChildren<CardArmyCtrl>());
        Assert.Null(info.dynamicGo.GetComponentInChildren<LoadCardDetailInfo>());
        EngineHost.Click(info.nextBtn);
        EngineHost.Frames(2);
        info = Info();
        Assert.Equal("Bowman", info.cardAnchor.GetComponentInChildren<LoadCard>().labelName.text);
        Assert.NotNull(info.dynamicGo.GetComponentInChildren<CardArmyCtrl>());
        EngineHost.Click(info.btnReturn);
        EngineHost.Frame();
        Assert.Null(GameObject.Find("CardInfoNew(Clone)"));
        Assert.Equal(ClickType.None, CardInfoBehaviour.curClickType);
    }

    [Fact]
    public void ACardOutsideTheGivenListOpensAloneWithoutPaging()
    {
        List<LoadCardBase> cards = Bar(group.cm[0], group.cm[1]);
        CardInfoBehaviour.ShowWithCardModels(group, new List<CardModel> { group.cm[1] }, cards, group.cm[0], 300);
        EngineHost.Frame();
        Assert.Equal(group.cm[0].name, Info().cardAnchor.GetComponentInChildren<LoadCard>().labelName.text);
        Assert.False(Info().nextBtn.activeSelf);
        Assert.False(Info().previousBtn.activeSelf);
    }

    [Fact]
    public void MaterialCardShowsNoTabBarAndCannotBeOpenedByAClick()
    {
        CardModel token = new CardModel().InitPlayerCardWithNetString("900,99", BattleLogic.CardFaction.Red);
        LoadCardBase card = Bar(token)[0];
        EngineHost.Click(card.gameObject);
        Assert.Null(GameObject.Find("CardInfoNew(Clone)"));
        CardInfoBehaviour.ShowWithSingleCard(card, 300);
        EngineHost.Frame();
        Assert.False(Info().btnS.activeSelf);
        Assert.NotNull(Info().dynamicGo.GetComponentInChildren<LoadCardDetailInfo>());
    }

    [Fact]
    public void RedPointsFollowTheGrowthRulesInTheEditScene()
    {
        CardModel spearman = group.cm[0];
        CardInfoBehaviour.ShowWithSingleCard(Bar(spearman)[0], 300);
        EngineHost.Frame();
        CardInfoBehaviour info = Info();
        Assert.NotNull(info.rpDevelop.GetComponentInChildren<RedPointDialogCtrl>());
        Assert.NotNull(info.rpArmy.GetComponentInChildren<RedPointDialogCtrl>());
        Assert.NotNull(info.rpUpSkill.GetComponentInChildren<RedPointDialogCtrl>());
        Assert.Null(info.rpFujiang.GetComponentInChildren<RedPointDialogCtrl>());
        RoleData.Own().Soul = 0;
        info.RefreshRedPoints();
        EngineHost.Frame();
        Assert.Null(info.rpUpSkill.GetComponentInChildren<RedPointDialogCtrl>());
        App.Forward(Scenes.Main);
        info.RefreshRedPoints();
        Assert.Contains("跨服相关：TOCHECK", log.ToString());
    }

    [Fact]
    public void DetailsListSkillsBondsAndTheTroopTalent()
    {
        CardModel bowman = group.cm[1];
        CardInfoBehaviour.ShowWithSingleCard(Bar(bowman)[0], 300);
        EngineHost.Frame();
        LoadCardDetailInfo detail = Info().dynamicGo.GetComponentInChildren<LoadCardDetailInfo>();
        Assert.Equal("Archers strike from afar.", detail.Talent.text);
        Assert.Equal("Volley Lv.1", detail.ActiveSkillName.text);
        Assert.Equal("Bowman looses a volley for " + (60 + bowman.force) + " damage.", detail.ActiveSkillDescription.text);
        Transform grid = detail.downContents.transform.Find("passiveSkill/passiveskills/grid");
        Assert.Equal("Keen Eye", grid.Find("Skill1/Tag").GetComponent<UILabel>().text);
        Assert.Equal("Rally", grid.Find("Skill2/Tag").GetComponent<UILabel>().text);
        Assert.Equal("Opens at rebirth 3", grid.Find("Skill3/Value").GetComponent<UILabel>().text);
        Assert.Equal("Old Friends: With the Spearman: intelligence +10%.", detail.yuanfenAnchor.GetComponentInChildren<YuanfenContentCtrl>().contentAnchor.GetComponentInChildren<UILabel>().text);
        Assert.Equal(-125, detail.downContents.transform.localPosition.y);
        var unknown = new PassiveSkillModel(7777, 1);
        Assert.Equal(0, unknown.Id);
        Assert.Null(unknown.BaseModel);
    }
}

public class UpAtiveCardTests : CardScreenTest
{
    UpAtiveCardCtrl OpenSkillTab(CardModel cm)
    {
        CardInfoBehaviour.curClickType = ClickType.UpAtive;
        CardInfoBehaviour.ShowWithSingleCard(Bar(cm)[0], 300);
        EngineHost.Frames(2);
        return Info().dynamicGo.GetComponentInChildren<UpAtiveCardCtrl>();
    }

    [Fact]
    public void RaisingTheSkillSendsTheRequestAndRedrawsTheCard()
    {
        CardModel spearman = group.cm[0];
        UpAtiveCardCtrl up = OpenSkillTab(spearman);
        Assert.Equal("300", up.costBaoshi.text);
        Assert.Equal("Soul: 1200", up.currentSoul.text);
        Assert.Equal("Thrust", up.skillName.text);
        Assert.Contains(" 392 damage", up.nextLevelDescribe.text);
        EngineHost.Click(up.btnUpOnce);
        Wait(() => spearman.active_skill_lv == 3);
        Assert.Contains("\"pc_id\":1", Assert.Single(server.Sent("3/313")));
        Assert.Contains("\"is_to_max\":0", server.Sent("3/313")[0]);
        Wait(() => server.Sent("common/SaveFight").Count == 1);
        Assert.Equal("{\"param\":\"1," + group.CalculateSumFight() + "#\"}", server.Sent("common/SaveFight")[0]);
        Assert.Equal("3", up.skillLevel.text);
    }

    [Fact]
    public void SubmitIsRefusedAtTheTopLevelOrWithoutSoul()
    {
        CardModel bowman = group.cm[1];
        UpAtiveCardCtrl up = OpenSkillTab(bowman);
        bowman.active_skill_lv = bowman.develop_level;
        Assert.False(up.JudgeSubmit());
        Assert.Equal("The skill can't pass the card's develop level", AlertBoxMini.GetInstanceInactive().labelContent.text);
        bowman.active_skill_lv = 1;
        RoleData.Own().Soul = 10;
        Assert.False(up.JudgeSubmit());
        Assert.Equal("Not enough Soul. Buy more?", AlertBox.GetInstance().labelContent.text);
        RoleData.Own().Soul = 1000;
        Assert.True(up.JudgeSubmit());
    }

    [Fact]
    public void AwakeningShowsItsCostAndAsksThroughTheCommonRequest()
    {
        CardModel spearman = group.cm[0];
        server.Replies["common/CardJueXing"] = new Dictionary<string, object> { { "errmsg", "" }, { "card_detail", "101,1,10,3,0,2,1" } };
        UpAtiveCardCtrl up = OpenSkillTab(spearman);
        Assert.True(up.btnSwitchType.activeSelf);
        EngineHost.Click(up.btnSwitchType);
        Assert.True(up.btnJueXing.activeSelf);
        Assert.Equal("Dragon Thrust", up.nextLevelName.text);
        Assert.Equal(2, up.juexingCostAnchor.transform.childCount);
        EngineHost.Click(up.btnJueXing);
        Wait(() => spearman.juexingTimes == 1);
        Assert.Equal("{\"param\":\"1\"}", Assert.Single(server.Sent("common/CardJueXing")));
        server.Replies["common/CardJueXing"] = new Dictionary<string, object> { { "errmsg", "No more awakenings" } };
        EngineHost.Click(up.btnJueXing);
        Wait(() => AlertBoxMini.GetInstanceInactive().labelContent.text == "No more awakenings");
        Assert.False(OpenSkillTab(group.cm[2]).btnSwitchType.activeSelf);
    }
}
