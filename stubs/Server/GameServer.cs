// Stand-in for the game server and the center server: a small loopback server that answers each request
// from a reply table its starter fills, and answers a request it has no reply for with an error. It
// computes nothing of the game. Game requests come over TCP, one JSON line each ({"id", "cmd", "data"}),
// and are answered with one line ({"id", "ok", "data"} or {"id", "ok": false, "error"}); the center is
// http, a JSON POST whose "func" picks the reply.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public sealed class GameServer : IDisposable
{
    /// <summary>Replies by cmd ("1/31", "common/RenameGroup", an rpc name): any value JSON can hold.</summary>
    public readonly ConcurrentDictionary<string, object> Replies = new ConcurrentDictionary<string, object>();
    /// <summary>Center replies by the posted "func".</summary>
    public readonly ConcurrentDictionary<string, object> CenterReplies = new ConcurrentDictionary<string, object>();
    /// <summary>Each request received: its cmd (or center func) and its data as JSON text.</summary>
    public readonly ConcurrentQueue<KeyValuePair<string, string>> Received = new ConcurrentQueue<KeyValuePair<string, string>>();

    readonly TcpListener game = new TcpListener(IPAddress.Loopback, 0);
    readonly TcpListener center = new TcpListener(IPAddress.Loopback, 0);
    volatile bool stopped;

    public GameServer()
    {
        game.Start();
        center.Start();
        new Thread(() => Accept(game, ServeGame)) { IsBackground = true }.Start();
        new Thread(() => Accept(center, ServeCenter)) { IsBackground = true }.Start();
    }

    public int GamePort { get { return ((IPEndPoint)game.LocalEndpoint).Port; } }
    public int CenterPort { get { return ((IPEndPoint)center.LocalEndpoint).Port; } }

    /// <summary>Points the client at this server through the settings it reads.</summary>
    public GameServer Use()
    {
        Environment.SetEnvironmentVariable("LOGON_SERVER_PORT", GamePort.ToString());
        Environment.SetEnvironmentVariable("CENTER_SERVER_PORT", CenterPort.ToString());
        return this;
    }

    /// <summary>The data of the requests received under a cmd, oldest first.</summary>
    public List<string> Sent(string cmd)
    {
        var list = new List<string>();
        foreach (var pair in Received) if (pair.Key == cmd) list.Add(pair.Value);
        return list;
    }

    void Accept(TcpListener listener, Action<TcpClient> serve)
    {
        while (!stopped)
        {
            TcpClient client;
            try { client = listener.AcceptTcpClient(); }
            catch (SocketException) { return; }
            catch (ObjectDisposedException) { return; }
            new Thread(() => { using (client) { try { serve(client); } catch (IOException) { } } }) { IsBackground = true }.Start();
        }
    }

    static string Answer(object id, string key, ConcurrentDictionary<string, object> table)
    {
        object reply;
        var msg = new Dictionary<string, object> { { "id", id } };
        if (table.TryGetValue(key, out reply))
        {
            msg["ok"] = true;
            msg["data"] = reply;
        }
        else
        {
            msg["ok"] = false;
            msg["error"] = "no reply for " + key;
        }
        return JsonSerializer.Serialize(msg);
    }

    void ServeGame(TcpClient client)
    {
        var reader = new StreamReader(client.GetStream(), Encoding.UTF8);
        var writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true };
        string line;
        while ((line = reader.ReadLine()) != null)
        {
            using JsonDocument doc = JsonDocument.Parse(line);
            string cmd = doc.RootElement.GetProperty("cmd").GetString();
            Received.Enqueue(new KeyValuePair<string, string>(cmd, doc.RootElement.GetProperty("data").GetRawText()));
            writer.WriteLine(Answer(doc.RootElement.GetProperty("id").GetInt64(), cmd, Replies));
        }
    }

    void ServeCenter(TcpClient client)
    {
        var stream = client.GetStream();
        var head = new List<byte>();
        while (head.Count < 4 || head[head.Count - 4] != '\r' || head[head.Count - 1] != '\n' || head[head.Count - 2] != '\r')
        {
            int b = stream.ReadByte();
            if (b < 0) return;
            head.Add((byte)b);
        }
        int length = 0;
        foreach (string header in Encoding.ASCII.GetString(head.ToArray()).Split("\r\n"))
            if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(header.Substring(15).Trim());
        var body = new byte[length];
        for (int read = 0; read < length;) read += stream.Read(body, read, length - read);
        string json = Encoding.UTF8.GetString(body);
        string func;
        using (JsonDocument doc = JsonDocument.Parse(json)) func = doc.RootElement.GetProperty("func").GetString();
        Received.Enqueue(new KeyValuePair<string, string>(func, json));
        object reply;
        bool found = CenterReplies.TryGetValue(func, out reply);
        byte[] content = Encoding.UTF8.GetBytes(found ? JsonSerializer.Serialize(reply) : "no reply for " + func);
        string status = (found ? "HTTP/1.1 200 OK" : "HTTP/1.1 500 Internal Server Error") +
            "\r\nContent-Type: application/json\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n";
        byte[] h = Encoding.ASCII.GetBytes(status);
        stream.Write(h, 0, h.Length);
        stream.Write(content, 0, content.Length);
    }

    public void Dispose()
    {
        stopped = true;
        game.Stop();
        center.Stop();
    }
}
