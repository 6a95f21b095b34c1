/*
 * Shows each AlertManager style in turn: a plain alert, a modal alert, a two-button alert and a
 * timed mini alert. It then shows the loading box and the activation dialog with two code entries.
 * Last comes the download box with two WWW requests. For that part, a loopback listener's
 * background task holds its only reply until release is set, so the box can be shown with exactly
 * one of the two downloads done.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Program
{
    static void Alerts()
    {
        Prefabs.Scene();
        Prefabs.Dialogs();
        GameObject panel = GameObject.Find("Panel");

        AlertManager.Show("The server is busy.");
        EngineHost.Frames(20);
        Show("alert without buttons:");
        // The mask is clicked on both the plain and the modal alert, and the shown state is
        // printed after each. This shows whether a mask click closes that kind of alert. OK then
        // closes the modal one.
        EngineHost.Click(AlertBox.GetInstance().Mask);
        Console.WriteLine("after a mask click, shown: " + AlertBox.GetInstance().gameObject.activeSelf);

        AlertManager.ShowModal("Spend 50 gold?", () => Console.WriteLine("callback: OK"));
        Show("modal alert:");
        EngineHost.Click(AlertBox.GetInstance().Mask);
        Console.WriteLine("after a mask click, shown: " + AlertBox.GetInstance().gameObject.activeSelf);
        EngineHost.Click(AlertBox.GetInstance().BtnOk);

        AlertManager.ShowModal("Leave the battle?", () => Console.WriteLine("callback: yes"), () => Console.WriteLine("callback: cancel"),
            "Default", 2, "Leave", "Stay", () => Console.WriteLine("callback: stay"));
        Show("two-button alert:");
        EngineHost.Click(AlertBox.GetInstance().btnType2Cancel);

        AlertManager.ShowMini("Saved.");
        Show("mini alert:");
        // After 2.5 s the mini alert's active state shows whether it has hidden itself.
        EngineHost.Run(2.5f);
        Console.WriteLine("mini alert shown after 2.5 s: " + AlertBoxMini.GetInstanceInactive().gameObject.activeSelf);

        AlertManager.ShowLoading(true);
        Console.WriteLine("loading box shown: " + (GameObject.Find("AlertLoadingBox(Clone)") != null));
        AlertManager.ShowLoading(false);
        Console.WriteLine("loading box shown: " + (GameObject.Find("AlertLoadingBox(Clone)") != null));

        AlertManager.ShowActive("Gift code", "Enter the code from the event page", "Code:",
            () => Console.WriteLine("callback: get"), code => Console.WriteLine("callback: activate " + code),
            () => Console.WriteLine("callback: closed"));
        EngineHost.Frame();
        activeAlert active = activeAlert.inst;
        Show("activation dialog:");
        // The first code, "ab-12", is followed by a Show that prints the dialog's reaction. "AB12"
        // is then activated, get is clicked and the frame's close button ends the dialog.
        active.input.text = "ab-12";
        EngineHost.Click(active.activeBtn.gameObject);
        Show("after entering ab-12:");
        active.input.text = "AB12";
        EngineHost.Click(active.activeBtn.gameObject);
        EngineHost.Click(active.getBtn.gameObject);
        EngineHost.Click(GameObject.Find("CommonDialogFrame(Clone)").GetComponent<CommonDialogFrameCtrl>().btnClose);

        var download = (UnityEngine.Object.Instantiate(Resources.Load("ScenePrefabs/Common/AlertDownload")) as GameObject).GetComponent<AlertDownload>();
        download.transform.parent = panel.transform;
        // One download is a file read at once, the other waits on a loopback server until it is let go.
        var server = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        server.Start();
        var release = new System.Threading.ManualResetEventSlim();
        System.Threading.Tasks.Task.Run(() =>
        {
            // One client is accepted and held until release is set. Then a fixed HTTP 200 reply is
            // written whose Content-Length of 2 matches the body "ok", and the connection is
            // closed.
            using var client = server.AcceptTcpClient();
            release.Wait();
            byte[] reply = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
            client.GetStream().Write(reply, 0, reply.Length);
        });
        // The first request reads a local file and does not depend on the listener.
        var downloads = new List<WWW> { new WWW(System.IO.Path.Combine(Resources.Folder, "CardInfo.asset")),
            new WWW("http://127.0.0.1:" + ((System.Net.IPEndPoint)server.LocalEndpoint).Port + "/patch") };
        download.Show(downloads);
        EngineHost.RunUntil(() => downloads[0].isDone);
        EngineHost.Frame();
        Show("download progress, one of two done:");
        release.Set();
        EngineHost.RunUntil(() => downloads[1].isDone);
        EngineHost.Frame();
        Show("download progress, both done:");
        // Hide is called once with the list still filled and once after Clear, and the box's
        // active state is printed each time.
        download.Hide();
        Console.WriteLine("download box shown after Hide with downloads listed: " + download.gameObject.activeSelf);
        downloads.Clear();
        download.Hide();
        Console.WriteLine("download box shown after Hide with an empty list: " + download.gameObject.activeSelf);
        // The listener is stopped only after the second download is done, by which point the task
        // has already written its reply.
        server.Stop();
    }
}
