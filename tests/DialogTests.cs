/*
 * Covers the reusable alert box in plain, modal, OK-only and two-row forms, plus the mini toast,
 * the loading box, the activation-code dialog and the download progress dialog. The constructor
 * loads the scene and dialog prefabs before each test. The `calls` list records which callbacks
 * ran and in what order. AlertBox is one shared instance, so a later Show replaces the earlier
 * callbacks, buttons and label pivot.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AlertTests : EngineTest
{
    /// <summary>
    /// xUnit builds a new class instance for every test, so this list starts empty each time.
    /// </summary>
    readonly List<string> calls = new List<string>();

    public AlertTests()
    {
        Prefabs.Scene();
        Prefabs.Dialogs();
    }

    [Fact]
    public void PlainAlertHasNoButtonsAndClosesOnTheMask()
    {
        // With no callback, the box shows the default title "Tip", hides both buttons and closes
        // when the mask is clicked.
        AlertManager.Show("busy");
        AlertBox box = AlertBox.GetInstance();
        Assert.Equal("busy", box.labelContent.text);
        Assert.Equal("Tip", box.title.text);
        Assert.False(box.BtnOk.activeSelf);
        Assert.False(box.BtnCancel.activeSelf);
        EngineHost.Click(box.Mask);
        Assert.False(box.gameObject.activeSelf);
    }

    [Fact]
    public void ModalAlertRunsItsCallbackOnOkAndIgnoresTheMask()
    {
        // A modal alert shows both buttons, ignores mask clicks and closes only through a button,
        // which then runs its callback.
        AlertManager.ShowModal("spend?", () => calls.Add("ok"));
        AlertBox box = AlertBox.GetInstance();
        Assert.True(box.BtnOk.activeInHierarchy);
        Assert.True(box.BtnCancel.activeInHierarchy);
        EngineHost.Click(box.Mask);
        Assert.True(box.gameObject.activeSelf);
        EngineHost.Click(box.BtnOk);
        Assert.False(box.gameObject.activeSelf);
        Assert.Equal(new[] { "ok" }, calls);
    }

    [Fact]
    public void ModalAlertNotShownRunsTheCallbackAtOnce()
    {
        // When the last argument is false, nothing is instantiated and the OK callback runs
        // immediately.
        AlertManager.ShowModal("spend?", () => calls.Add("ok"), "Default", false);
        Assert.Equal(new[] { "ok" }, calls);
        Assert.Null(GameObject.Find("AlertBox(Clone)"));
    }

    [Fact]
    public void SecondRowShowsItsLabelsAndCancelRunsTheTypeTwoCallback()
    {
        // Type 2 switches to the second button row with the given labels. Its cancel button runs
        // the last callback ("stay"), not the earlier cancel callback.
        AlertManager.ShowModal("leave?", () => calls.Add("ok"), () => calls.Add("cancel"), "Default", 2, "Leave", "Stay", () => calls.Add("stay"));
        AlertBox box = AlertBox.GetInstance();
        Assert.False(box.btnType1Go.activeSelf);
        Assert.True(box.btnType2Go.activeSelf);
        Assert.Equal("Leave", box.btnType2CertainLabel.text);
        Assert.Equal("Stay", box.btnType2CancelLabel.text);
        EngineHost.Click(box.btnType2Cancel);
        Assert.Equal(new[] { "stay" }, calls);
    }

    [Fact]
    public void OnlyOkHidesCancelAndANewAlertReplacesTheCallbacks()
    {
        AlertManager.ShowModal("first", () => calls.Add("first"));
        // Showing again before the first box is answered drops the first callback, so OK records
        // only "second". Text with a line break is left-aligned.
        AlertManager.ShowModalWithOnlyOk("line one\nline two", () => calls.Add("second"));
        AlertBox box = AlertBox.GetInstance();
        Assert.False(box.BtnCancel.activeSelf);
        Assert.Equal(UIWidget.Pivot.Left, box.labelContent.pivot);
        EngineHost.Click(box.BtnOk);
        Assert.Equal(new[] { "second" }, calls);
        // A single-line message on the same instance resets the pivot to centre.
        AlertManager.Show("one line");
        Assert.Equal(UIWidget.Pivot.Center, box.labelContent.pivot);
    }

    [Fact]
    public void MiniAlertShowsForAMomentAndLoadingBoxFollowsTheFlag()
    {
        // The mini toast hides itself after about two seconds. The loading box is created and
        // destroyed according to the flag.
        AlertManager.ShowMini("saved");
        AlertBoxMini mini = AlertBoxMini.GetInstanceInactive();
        Assert.True(mini.gameObject.activeInHierarchy);
        Assert.Equal("saved", mini.labelContent.text);
        EngineHost.Run(2.1f);
        Assert.False(mini.gameObject.activeSelf);
        AlertManager.ShowLoading(true);
        Assert.NotNull(GameObject.Find("AlertLoadingBox(Clone)"));
        AlertManager.ShowLoading(false);
        Assert.Null(GameObject.Find("AlertLoadingBox(Clone)"));
    }

    [Fact]
    public void ActivationCodeChecksTheInputAndCallsBack()
    {
        AlertManager.ShowActive("Gift", "hint", "Code:", () => calls.Add("get"), code => calls.Add("active " + code), () => calls.Add("close"));
        // The dialog sets itself up on the next frame, and only then is `inst` available.
        EngineHost.Frame();
        activeAlert active = activeAlert.inst;
        Assert.Equal("Gift", active.title.text);
        Assert.Equal("hint", active.hint.text);
        Assert.Equal("Code:", active.hinttitle.text);
        Assert.Equal("Activate", active.ActiveActivation.text);
        // The hyphen is rejected: a toast shows the error and no callback runs.
        active.input.text = "ab-1";
        EngineHost.Click(active.activeBtn.gameObject);
        Assert.Empty(calls);
        Assert.Equal("Only letters and digits can be entered", AlertBoxMini.GetInstanceInactive().labelContent.text);
        active.input.text = "AB12";
        EngineHost.Click(active.activeBtn.gameObject);
        // The get button opens CommonDialogFrame. Its mask does not close it, but its close button
        // does after a frame, and that runs the close callback. The recorded order is therefore
        // active, get, close.
        EngineHost.Click(active.getBtn.gameObject);
        GameObject frame = GameObject.Find("CommonDialogFrame(Clone)");
        EngineHost.Click(frame.GetComponent<CommonDialogFrameCtrl>().mask);
        Assert.NotNull(GameObject.Find("CommonDialogFrame(Clone)"));
        EngineHost.Click(frame.GetComponent<CommonDialogFrameCtrl>().btnClose);
        EngineHost.Frame();
        Assert.Equal(new[] { "active AB12", "get", "close" }, calls);
        Assert.Null(GameObject.Find("CommonDialogFrame(Clone)"));
    }
}

public class DownloadTests : EngineTest
{
    [Fact]
    public void ProgressIsTheAverageAndHideWaitsForAnEmptyList()
    {
        Prefabs.Scene();
        Prefabs.Dialogs();
        // The listener never accepts, so the second request stays pending until the listener
        // stops. This lets the first download finish alone and the progress read exactly half.
        var server = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        server.Start();
        var download = (Object.Instantiate(Resources.Load("ScenePrefabs/Common/AlertDownload")) as GameObject).GetComponent<AlertDownload>();
        var downloads = new List<WWW> { new WWW(System.IO.Path.Combine(Resources.Folder, "CardInfo.asset")),
            new WWW("http://127.0.0.1:" + ((System.Net.IPEndPoint)server.LocalEndpoint).Port + "/") };
        download.Show(downloads);
        Assert.True(EngineHost.RunUntil(() => downloads[0].isDone));
        EngineHost.Frame();
        Assert.Equal("50.00%", download.barValue.text);
        // Progress is the average of the two requests' progress, shown both as a percentage with
        // two decimals and on the slider.
        Assert.Equal(0.5f, download.barProgress.sliderValue);
        server.Stop();
        Assert.True(EngineHost.RunUntil(() => downloads[1].isDone));
        EngineHost.Frame();
        Assert.Equal("100.00%", download.barValue.text);
        // Hide keeps the dialog open while the list passed to Show still has entries. Clearing
        // that same list afterwards lets Hide close it.
        download.Hide();
        Assert.True(download.gameObject.activeSelf);
        downloads.Clear();
        download.Hide();
        Assert.False(download.gameObject.activeSelf);
    }
}
