using System;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the player does: the stand-in server on free loopback ports with a data
/// folder, the first scene on the stand-in engine, saved state in a folder of its own.
/// </summary>
public sealed class GameRun : IDisposable
{
    public StandInServer Server;
    private readonly string savePath;
    private readonly string[] dataFolders;

    /// <param name="dataDirs">folders under tests/Game.Tests/data or stubs/Server, before the sample data</param>
    public GameRun(params string[] dataDirs)
    {
        savePath = Path.Combine(Path.GetTempPath(), "cardgame-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(savePath);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", savePath);
        dataFolders = dataDirs.Select(Folder).Append(StandInServer.SampleData).ToArray();
        // The server takes free ports above 32767, as a server list's port may be.
        System.Random random = new System.Random();
        while (Server == null)
        {
            int port = random.Next(33000, 60000);
            StandInServer server = new StandInServer(port, port + 1, dataFolders);
            try
            {
                server.Start();
                Server = server;
            }
            catch (System.Net.Sockets.SocketException)
            {
                server.Stop();
            }
        }
        EngineHost.AwaitingServer = AwaitingServer;
        EngineHost.Boot("Empty");
        Assert.True(Until(() => Scene == "Login", 30), "the game did not reach the Login scene");
        GlobalTools.GameUrl = "127.0.0.1:" + Server.WebPort;
    }

    static readonly BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    static readonly FieldInfo SocketInstance = typeof(UnitySingleton<GameSocket>).GetField("_instance", Hidden);
    static readonly FieldInfo LastSent = typeof(GameSocket).GetField("lastSendStr", Hidden);
    static readonly FieldInfo ClientSocket = typeof(GameSocket).GetField("clientSocket", Hidden);
    readonly Stopwatch quiet = new Stopwatch();
    int answeredBefore;

    /// <summary>
    /// True while the game waits on the server: a web request to it under way, a reply being
    /// read or unread, or a socket request sent whose reply has not come. A reply clears the
    /// request's name; one that comes under another name leaves it, so that wait ends once the
    /// server has answered and a second has gone by with nothing more on the way.
    /// </summary>
    bool AwaitingServer()
    {
        if (WWW.Pending.Any(url => url.Contains("127.0.0.1:" + Server.WebPort + "/")))
            return true;
        GameSocket socket = (GameSocket)SocketInstance.GetValue(null);
        if (socket == null)
            return false;
        if (!Monitor.TryEnter(socket))
            return true;
        try
        {
            if (Server.Answering || Unread(socket))
            {
                quiet.Restart();
                return true;
            }
            if (!socket.Connected || string.IsNullOrEmpty((string)LastSent.GetValue(socket)))
            {
                answeredBefore = Server.Requests.Length;
                quiet.Restart();
                return false;
            }
            if (Server.Requests.Length == answeredBefore)
                quiet.Restart();
            return quiet.Elapsed.TotalSeconds < 1;
        }
        finally
        {
            Monitor.Exit(socket);
        }
    }

    static bool Unread(GameSocket socket)
    {
        try
        {
            Socket client = (Socket)ClientSocket.GetValue(socket);
            return client != null && client.Available > 0;
        }
        catch (Exception e) when (e is ObjectDisposedException || e is SocketException)
        {
            return false;
        }
    }

    public static string Folder(string name)
    {
        string tests = Path.Combine(StandInServer.SampleData, "..", "..", "..", "tests", "Game.Tests", "data", name);
        return Directory.Exists(tests) ? tests : Path.Combine(StandInServer.SampleData, "..", name);
    }

    public string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    public static T Get<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    public bool Until(Func<bool> done, float seconds = 60)
    {
        return EngineHost.RunUntil(done, seconds);
    }

    public bool Shows(string text)
    {
        return EngineHost.Look().Contains(text);
    }

    /// <summary>
    /// Shows text with "{t}" as the countdown time given or up to a minute less: the game clock
    /// runs on while replies are awaited.
    /// </summary>
    public bool ShowsCountdown(string text, string time)
    {
        int[] parts = time.Split(':').Select(int.Parse).ToArray();
        int total = parts.Aggregate(0, (sum, part) => sum * 60 + part);
        string look = EngineHost.Look();
        return Enumerable.Range(0, 61).Any(ago => look.Contains(text.Replace("{t}", string.Join(":",
            parts.Select((part, i) => ((total - ago) / (int)Math.Pow(60, parts.Length - 1 - i) % (i == 0 ? int.MaxValue : 60)).ToString("D2"))))));
    }

    public bool UntilShows(string text, float seconds = 60)
    {
        return Until(() => Shows(text), seconds);
    }

    /// <summary>
    /// Clicks, then runs one frame, in which the replies to what the click sent are handled.
    /// </summary>
    public void Click(string name)
    {
        Assert.True(EngineHost.Click(name), "nothing to click: " + name + "\n" + EngineHost.Look());
        EngineHost.Run(1f / 30f);
    }

    public void Type(string name, string text)
    {
        Assert.True(EngineHost.Type(name, text), "no input: " + name);
        EngineHost.Run(1f / 30f);
    }

    /// <summary>
    /// Whether the server has answered the request, once what is on its way has come.
    /// </summary>
    public bool Sent(string request)
    {
        SpinWait.SpinUntil(() => !AwaitingServer(), 30000);
        return Server.Requests.Any(r => r.StartsWith(request, StringComparison.Ordinal));
    }

    /// <summary>
    /// The debug login up to the server choice, connected to the chosen server.
    /// </summary>
    public void Login(string user = "bob", string channel = "braleza")
    {
        Assert.True(Until(() => EngineHost.Find("debugObj") != null), "no debug login");
        Type("username", user);
        Type("password", channel);
        Click("debugBtn");
        Assert.True(Until(() => Get<ServerSelectPanel>() != null && Get<ServerSelectPanel>().goBtn.isEnabled && Sent("socket Role.version")),
            "no server chosen\n" + EngineHost.Look());
    }

    /// <summary>
    /// Logs in and enters the main scene.
    /// </summary>
    public void Enter()
    {
        Login();
        Click("goBtn");
        Assert.True(Until(() => BaseMonoBehaviour.main != null && Scene == "Index"), "not in the game\n" + EngineHost.Look());
        EngineHost.Run(0.5f);
    }

    /// <summary>
    /// Stops the server, which drops the game's link, and starts it again on the same ports.
    /// </summary>
    public void StopServer()
    {
        Server.Stop();
        Server = new StandInServer(Server.WebPort, Server.SocketPort, dataFolders);
    }

    public void Dispose()
    {
        UnitySingleton<GameSocket>.Instance.Closed();
        EngineHost.AwaitingServer = null;
        Server.Stop();
        Directory.Delete(savePath, true);
    }
}
