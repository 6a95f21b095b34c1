/*
 * Exercises announcement dialogs, the game server list and the app-rating prompt against a sample
 * GameServer, running engine frames until the awaited UI object or callback appears. Each test
 * class inherits ServerTest, which loads the scene, dialog and server prefabs in its constructor
 * and disposes the server before the base teardown. Callbacks are recorded as strings in the
 * shared calls list, so assertions check both which ran and their order. A test changes a canned
 * answer by editing a key in server.Replies or server.CenterReplies before triggering the request,
 * or removes the key to make that request fail.
 */
using System.Collections.Generic;
using DataResource;
using UnityEngine;
using Xunit;

/// <summary>Tests that talk to the stand-in server through the real DataHelper.</summary>
public abstract class ServerTest : EngineTest
{
    /// <summary>
    /// A new server is made for each test instance, so reply edits in one test do not reach
    /// another.
    /// </summary>
    protected readonly GameServer server = Program.SampleServer();
    /// <summary>
    /// Each callback appends a label here, so a single equality check covers both count and order.
    /// </summary>
    protected readonly List<string> calls = new List<string>();

    /// <summary>
    /// Runs before every test body, so the prefabs are loaded before any controller opens a dialog.
    /// </summary>
    protected ServerTest()
    {
        Prefabs.Scene();
        Prefabs.Dialogs();
        Prefabs.Server();
    }

    /// <summary>
    /// The server is disposed before the engine base class tears down; NoServerCallsNoBack has
    /// already disposed it, so there it is disposed a second time.
    /// </summary>
    public override void Dispose()
    {
        server.Dispose();
        base.Dispose();
    }

    /// <summary>
    /// Fails the test if EngineHost.RunUntil returns false instead of seeing the condition hold.
    /// </summary>
    protected void Wait(System.Func<bool> condition) { Assert.True(EngineHost.RunUntil(condition)); }
}

public class AnnouncementTests : ServerTest
{
    [Fact]
    public void AnnouncementShowsAndConfirmClosesIt()
    {
        // The dialog appears only after the server's reply arrives, hence the wait before looking
        // it up.
        AnnouncementCtrl.ShowAnnouncement(true, () => calls.Add("init"), () => calls.Add("close"));
        Wait(() => GameObject.Find("Announcement(Clone)") != null);
        AnnouncementCtrl ctrl = GameObject.Find("Announcement(Clone)").GetComponent<AnnouncementCtrl>();
        Assert.Equal("Update 2.3", ctrl.titleLabel.text);
        Assert.Equal("New heroes have joined the fight.", ctrl.descLabel.text);
        // One more frame lets the destroy take effect before Find is checked again.
        EngineHost.Click(GameObject.Find("BtnConfirm"));
        EngineHost.Frame();
        Assert.Null(GameObject.Find("Announcement(Clone)"));
        // Init runs when the dialog opens and close runs on confirm, in that order.
        Assert.Equal(new[] { "init", "close" }, calls);
    }

    [Fact]
    public void EmptyContentOrAFailedRequestOnlyCallsBack()
    {
        // Route 1/31 is given empty content, so no dialog opens but both callbacks still run.
        server.Replies["1/31"] = new Dictionary<string, object> { { "title", "t" }, { "content", "" } };
        AnnouncementCtrl.ShowAnnouncement(true, () => calls.Add("init"), () => calls.Add("close"));
        Wait(() => calls.Count == 2);
        // Removing the route makes the request fail; the callbacks still run in the same order.
        server.Replies.TryRemove("1/31", out _);
        AnnouncementCtrl.ShowAnnouncement(true, () => calls.Add("init"), () => calls.Add("close"));
        Wait(() => calls.Count == 4);
        Assert.Equal(new[] { "init", "close", "init", "close" }, calls);
        // Neither case opens the common error dialog.
        Assert.Null(GameObject.Find("CommonDialogFrame(Clone)"));
    }

    [Fact]
    public void NoticeBoardListsTitlesAndCheckingOneShowsItsText()
    {
        AnnouncementNewCtrl.ShowAnnouncementNew(true, () => calls.Add("init"), () => calls.Add("close"));
        // Title items are named by their zero-padded notice key; once the second exists the list
        // is built.
        Wait(() => GameObject.Find("AnnounceTitleItem00000002") != null);
        EngineHost.Frame();
        AnnouncementNewCtrl board = GameObject.Find("AnnouncementNew(Clone)").GetComponent<AnnouncementNewCtrl>();
        // Before any click the board already shows the text of notice 1.
        Assert.Equal("Servers restart at 02:00.", board.descLabel.text);
        Assert.Equal("Notices", board.titleLeft.text);
        GameObject first = GameObject.Find("AnnounceTitleItem00000001"), second = GameObject.Find("AnnounceTitleItem00000002");
        // Item 1 sits above or to the left of item 2, so items follow key order.
        Assert.True(first.transform.localPosition.y > second.transform.localPosition.y || first.transform.localPosition.x < second.transform.localPosition.x);
        EngineHost.Click(second);
        Assert.Equal("Double rewards in the arena.", board.descLabel.text);
        Assert.Equal("Weekend event", board.titleLabel.text);
        // The selected title and the unselected one are wrapped in different color tags.
        Assert.Equal("[fefaa3]Weekend event[-]", second.GetComponent<AnnounceTitleItemCtrl>().title.text);
        Assert.Equal("[cba264]Maintenance[-]", first.GetComponent<AnnounceTitleItemCtrl>().title.text);
        // Switching notices fires no callback; only the close button adds close.
        Assert.Equal(new[] { "init" }, calls);
        EngineHost.Click(board.transform.Find("BtnClose").gameObject);
        Assert.Equal(new[] { "init", "close" }, calls);
    }

    [Fact]
    public void NoticeWithEmptyContentOrAnEmptyReplyOpensNothing()
    {
        // The second list entry is the notice text; being empty, nothing opens, and init is null
        // here so only close is recorded.
        server.Replies["1/34"] = new Dictionary<string, object> { { "notice", new Dictionary<string, object> {
            { "1", new List<object> { "a", "" } } } } };
        AnnouncementNewCtrl.ShowAnnouncementNew(true, null, () => calls.Add("close"));
        Wait(() => calls.Count == 1);
        // A reply with no notice key also opens nothing but still calls init then close.
        server.Replies["1/34"] = new Dictionary<string, object>();
        AnnouncementNewCtrl.ShowAnnouncementNew(true, () => calls.Add("init"), () => calls.Add("close"));
        Wait(() => calls.Count == 3);
        Assert.Equal(new[] { "close", "init", "close" }, calls);
        Assert.Null(GameObject.Find("CommonDialogFrame(Clone)"));
    }
}

public class ServerListTests : ServerTest
{
    [Fact]
    public void ListArrivesSortedByOrderAndServersAreFoundById()
    {
        List<ServerInfoModel> servers = null;
        // The list loads asynchronously, so a lookup before it arrives returns null even with the
        // fallback flag true.
        ServerInfoModel.InitGameSvrInfo(list => servers = list, err => calls.Add(err));
        Assert.Null(ServerInfoModel.GetGameServerById(11, true));
        Wait(() => servers != null);
        // S2 comes before S1, so the list is not kept in reply or name order.
        Assert.Equal(new[] { "S2:Chengdu", "S1:Luoyang" }, servers.ConvertAll(s => s.svrName));
        Assert.Equal(7801, ServerInfoModel.GetGameServerById(11, false).port);
        // With false an unknown id gives null; with true it falls back to another server, id 12
        // here.
        Assert.Null(ServerInfoModel.GetGameServerById(99, false));
        Assert.Equal(12, ServerInfoModel.GetGameServerById(99, true).id);
        ServerInfoModel.Reset();
        Assert.Equal(7701, ServerInfoModel.UserServer.port);
        Assert.Equal("127.0.0.1", ServerInfoModel.UserServer.ip);
    }

    [Fact]
    public void FailedRequestHandsTheErrorText()
    {
        // Without the 1/30 route only the error callback runs, with a fixed message.
        server.Replies.TryRemove("1/30", out _);
        ServerInfoModel.InitGameSvrInfo(list => calls.Add("ok"), err => calls.Add(err));
        Wait(() => calls.Count == 1);
        Assert.Equal("Could not get the server list", calls[0]);
    }

    [Fact]
    public void NoServerCallsNoBack()
    {
        // With the server gone no callback runs within three frames and the log holds the
        // connection error.
        server.Dispose();
        AnnouncementCtrl.ShowAnnouncement(true, () => calls.Add("init"), () => calls.Add("close"));
        EngineHost.Frames(3);
        Assert.Empty(calls);
        Assert.Contains("can not connect", log.ToString());
    }
}

public class AppraiseTests : ServerTest
{
    [Fact]
    public void CenterIsAskedOnceAndItsUrlTurnsThePromptOn()
    {
        // The center reply carries the rating URL in its rst field.
        server.CenterReplies["on_server_info_get_appraise_urls"] = new Dictionary<string, object> { { "rst", "http://store/rate" } };
        AppraiseSystem appraise = AppraiseSystem.inst;
        // A non-empty URL makes the judgement true; GetAppraiseURL then answers at once from the
        // stored URL, and only one request is sent.
        appraise.JudgeNeedAppraise(need => calls.Add("need " + need));
        Wait(() => calls.Count == 1);
        appraise.GetAppraiseURL(url => calls.Add(url));
        Assert.Equal(new[] { "need True", "http://store/rate" }, calls);
        string sent = Assert.Single(server.Sent("on_server_info_get_appraise_urls"));
        // The request key is the platform and channel id joined by a colon.
        Assert.Contains("\"key\":\"" + LogonBase.inst.platform + ":" + LogonBase.inst.channelId + "\"", sent);
    }

    [Fact]
    public void EmptyUrlOrACenterErrorLeavesThePromptOff()
    {
        // An empty rst makes the judgement false.
        server.CenterReplies["on_server_info_get_appraise_urls"] = new Dictionary<string, object> { { "rst", "" } };
        new AppraiseSystem().JudgeNeedAppraise(need => calls.Add("need " + need));
        Wait(() => calls.Count == 1);
        // With no center replies the second instance's request errors; the test waits for it to be
        // sent and for the center error to be logged.
        server.CenterReplies.Clear();
        var failing = new AppraiseSystem();
        failing.JudgeNeedAppraise(need => calls.Add("need " + need));
        Wait(() => server.Sent("on_server_info_get_appraise_urls").Count == 2);
        EngineHost.RunUntil(() => log.ToString().Contains("center:"));
        // After the failure, asking again answers false at once without a new wait.
        failing.JudgeNeedAppraise(need => calls.Add("again " + need));
        Assert.Equal(new[] { "need False", "again False" }, calls);
    }

    [Fact]
    public void AwardsAreAskedFromTheGameServer()
    {
        server.Replies["common/RequestGuidePingjia"] = new Dictionary<string, object>();
        AppraiseSystem.inst.GetAppraiseAwards(() => calls.Add("awards"));
        Wait(() => calls.Count == 1);
        // The awards request sends a single empty param field.
        Assert.Equal("{\"param\":\"\"}", Assert.Single(server.Sent("common/RequestGuidePingjia")));
    }
}
