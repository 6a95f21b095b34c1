/*
 * Covers the announcement rotation, battle settings kept across a restart, card lookup from the
 * asset, mail list parsing, a sprite fade and province parsing. Each class derives from
 * EngineTest, so every test starts on a fresh scene with an empty preferences folder. The settings
 * test relies on that when it asserts the defaults first. The province test relies on it to read
 * console output from `log`.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class NoticeTests : EngineTest
{
    [Fact]
    public void OneTimeMessageShowsFirstThenRotatingOnesRepeat()
    {
        AnnounceSystem notices = AnnounceSystem.GetInstance();
        // The singleton can still hold messages from earlier code. Clearing the rotation and
        // draining until GetNextMsg returns null makes the first result below the one added here.
        notices.ClearCircleMsgs();
        while (notices.GetNextMsg() != null) { }
        notices.RefreshCircleMsgs("[\"a\",\"b\"]");
        notices.AddMsgToShowOneTime("once");
        // The expected text joins the rotating messages with this gap and repeats the whole set
        // three times with the same gap. For ["a","b"], `line` is "a"+gap+"b" and each call
        // returns line+gap+line+gap+line.
        string gap = "             ";
        string line = "a" + gap + "b";
        // The one-time message comes out once, ahead of the rotation. After that, every call
        // returns the same rotation text.
        Assert.Equal("once", notices.GetNextMsg());
        Assert.Equal(line + gap + line + gap + line, notices.GetNextMsg());
        Assert.Equal(line + gap + line + gap + line, notices.GetNextMsg());
        // Clearing leaves nothing queued, so HasMoreMsgs is false and GetNextMsg returns null
        // rather than an empty string.
        notices.ClearCircleMsgs();
        Assert.False(notices.HasMoreMsgs());
        Assert.Null(notices.GetNextMsg());
    }

    [Fact]
    public void SameJsonIsIgnoredAndNewJsonReplacesTheRotation()
    {
        var notices = new AnnounceSystem();
        notices.RefreshCircleMsgs("[\"a\"]");
        notices.RefreshCircleMsgs("[\"a\"]");
        Assert.NotNull(notices.GetNextMsg());
        notices.ClearCircleMsgs();
        Assert.Null(notices.GetNextMsg());
        // After the clear, the same JSON as the last refresh still yields nothing. A repeat of the
        // last JSON is ignored even when the rotation is empty, and only different JSON rebuilds
        // it.
        notices.RefreshCircleMsgs("[\"a\"]");
        Assert.Null(notices.GetNextMsg());
        notices.RefreshCircleMsgs("[\"c\"]");
        Assert.StartsWith("c", notices.GetNextMsg());
    }
}

public class BattleSettingTests : EngineTest
{
    [Fact]
    public void DefaultsThenSavedValuesLastIntoTheNextRun()
    {
        // These defaults hold only because EngineTest points each test at a new, empty preferences
        // folder.
        Assert.Equal(BattleSystem.ViewPoint.CeShi, BattleSystem.viewPoint);
        Assert.True(BattleSystem.GameEffectCtrl);
        Assert.False(BattleSystem.SkillPause);
        BattleSystem.viewPoint = BattleSystem.ViewPoint.FuShi;
        BattleSystem.GameEffectCtrl = false;
        BattleSystem.SkillPause = true;
        // Restart reloads from the saved preferences, so the three values set above must come back
        // unchanged.
        EngineHost.Restart();
        Assert.Equal(BattleSystem.ViewPoint.FuShi, BattleSystem.viewPoint);
        Assert.False(BattleSystem.GameEffectCtrl);
        Assert.True(BattleSystem.SkillPause);
    }

    [Fact]
    public void NonNumericViewPointThrows()
    {
        // ViewPoint is stored as text in Cookie. A non-numeric value throws FormatException when
        // read instead of falling back to the default.
        Cookie.Set("ViewPoint", "side");
        Assert.Throws<System.FormatException>(() => BattleSystem.viewPoint);
    }
}

public class CardDataTests : EngineTest
{
    [Fact]
    public void CardDataComesFromTheAsset()
    {
        CardInfoManager cards = CardInfoManager.GetInst();
        CardData bowman = cards.GetCardData(102);
        Assert.Equal("Bowman", bowman.name);
        Assert.Equal(CardKindBig.Archer, bowman.type);
        // An unknown id returns null rather than throwing.
        Assert.Null(cards.GetCardData(999));
        // Twenty draws check that GetRandomCard only yields ids that GetCardData can resolve.
        for (int i = 0; i < 20; i++)
            Assert.NotNull(cards.GetCardData((uint)cards.GetRandomCard()));
    }
}

public class MailTests : EngineTest
{
    [Fact]
    public void OneListEntryPerKeyAndTheModelKeepsItsList()
    {
        // The reply is keyed by mail id. A value that is not a dictionary still produces a list
        // entry, but its data is null.
        var reply = new Dictionary<string, object>
        {
            { "11", new Dictionary<string, object> { { "title", "Welcome" } } },
            { "12", "not a mail" },
        };
        List<EmailList> mails = Emailsystem.GetInstance().GetEmailList(reply);
        Assert.Equal(new[] { "11", "12" }, mails.ConvertAll(m => m.key));
        Assert.Equal("Welcome", mails[0].data["title"]);
        Assert.Null(mails[1].data);
        // GetEmailSuccess wraps the detail reply around the same list entry instance it was given;
        // Assert.Same checks identity.
        EmailModel model = Emailsystem.GetInstance().GetEmailSuccess(mails[0], new Dictionary<string, object> { { "content", "hi" } });
        Assert.Same(mails[0], model.emailList);
        Assert.Equal("hi", model.data["content"]);
    }
}

public class FadeTests : EngineTest
{
    [Fact]
    public void AlphaFadesToLowThenBackToFullEveryTwoSeconds()
    {
        var go = new GameObject("glow");
        UISprite sprite = go.AddComponent<UISprite>();
        go.AddComponent<AlphAnimCtrl>();
        // The fade runs linearly from 1 down to 0.3 over two seconds and back to 1 over the next
        // two. The extra 0.02 s keeps the check clear of the turning point.
        EngineHost.Run(2.02f);
        Assert.Equal(0.3, sprite.alpha, 0.02);
        EngineHost.Run(2f);
        Assert.Equal(1, sprite.alpha, 0.02);
        // One second into the next fall the alpha is halfway down: 1 - 0.7/2 = 0.65. It then
        // reaches 0.3 after the second second.
        EngineHost.Run(1f);
        Assert.Equal(0.65, sprite.alpha, 0.02);
        EngineHost.Run(1f);
        Assert.Equal(0.3, sprite.alpha, 0.02);
    }
}

public class ProvinceTests : EngineTest
{
    [Fact]
    public void ProvinceParsesItsCameraAndCitiesAndIsFoundById()
    {
        // camera_pos is an array in text that becomes a Vector3. City ids may arrive as long or as
        // string, and both become int.
        var entry = new Dictionary<string, object> { { "name", "Jing" }, { "camera_pos", "[1.5, 2, -3]" } };
        var province = new ProvinceModel("7", entry, new List<object> { 3L, "4" });
        Assert.Equal(7, province.id);
        Assert.Equal(new Vector3(1.5f, 2f, -3f), province.cameraPosition);
        Assert.Equal(new List<int> { 3, 4 }, province.lstCityId);
        // AllProvinces is a static list shared by every test, so the province is removed again at
        // the end.
        ProvinceModel.AllProvinces.Add(province);
        Assert.Same(province, ProvinceModel.GetProvinceById(7));
        Assert.Null(ProvinceModel.GetProvinceById(8));
        // A missing id is reported on the console, which EngineTest redirects into `log`.
        Assert.Contains("can not get province by id = [8]", log.ToString());
        ProvinceModel.AllProvinces.Remove(province);
    }

    [Fact]
    public void ShortCameraArrayThrows()
    {
        var entry = new Dictionary<string, object> { { "name", "Jing" }, { "camera_pos", "[1, 2]" } };
        // A two-element camera array throws ArgumentOutOfRangeException when the third component
        // is read.
        Assert.Throws<System.ArgumentOutOfRangeException>(() => new ProvinceModel("7", entry, new List<object>()));
    }
}
