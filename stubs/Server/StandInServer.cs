// Stands in for the game server and the web server: answers the client's socket messages and web
// requests from the JSON files under one or more data folders (data/socket/c.m.json,
// data/http/A/B.json), on 127.0.0.1 only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using ICSharpCode.SharpZipLib.GZip;
using LitJson;

public class StandInServer
{
    readonly string[] dataDirs;
    readonly List<string> requests = new List<string>();
    readonly List<TcpClient> clients = new List<TcpClient>();
    readonly TcpListener web, socket;

    /// <summary>The ports it listens on, known after Start.</summary>
    public int WebPort { get; private set; }
    public int SocketPort { get; private set; }

    /// <summary>True while a socket request is read and its replies are not all sent.</summary>
    public bool Answering { get { return answering > 0; } }
    int answering;

    /// <summary>The request lines printed so far, oldest first (a copy).</summary>
    public string[] Requests { get { lock (requests) return requests.ToArray(); } }

    /// <summary>The sample data folder, stubs/Server/data, found from the program's folder or the
    /// current folder; null when neither lies in the project.</summary>
    public static string SampleData
    {
        get
        {
            foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    if (File.Exists(Path.Combine(d.FullName, "Server.csproj")))
                        return Path.Combine(d.FullName, "data");
                    string inRepo = Path.Combine(d.FullName, "stubs", "Server", "data");
                    if (Directory.Exists(inRepo))
                        return inRepo;
                }
            return null;
        }
    }

    /// <summary>Port 0 takes any free port. The first data folder holding a file wins; none given
    /// means the sample data.</summary>
    public StandInServer(int webPort, int socketPort, params string[] dataDirs)
    {
        this.dataDirs = dataDirs.Length > 0 ? dataDirs
            : new[] { SampleData ?? throw new ArgumentException("no data folder given, and stubs/Server/data not found") };
        web = new TcpListener(IPAddress.Loopback, webPort);
        socket = new TcpListener(IPAddress.Loopback, socketPort);
    }

    public void Start()
    {
        web.Start();
        socket.Start();
        WebPort = ((IPEndPoint)web.LocalEndpoint).Port;
        SocketPort = ((IPEndPoint)socket.LocalEndpoint).Port;
        Run(() => Accept(web, ServeHttp));
        Run(() => Accept(socket, ServeSocket));
    }

    /// <summary>Closes the listeners and every open connection.</summary>
    public void Stop()
    {
        web.Stop();
        socket.Stop();
        lock (clients)
        {
            foreach (TcpClient c in clients)
                c.Close();
            clients.Clear();
        }
    }

    static void Run(ThreadStart body)
    {
        new Thread(body) { IsBackground = true }.Start();
    }

    void Accept(TcpListener listener, Action<NetworkStream> serve)
    {
        while (true)
        {
            TcpClient client;
            try { client = listener.AcceptTcpClient(); }
            catch (Exception) { return; }
            lock (clients)
                clients.Add(client);
            Run(() =>
            {
                try { serve(client.GetStream()); }
                catch (Exception e)
                {
                    if (!(e is IOException || e is ObjectDisposedException))
                        Console.Error.WriteLine("stand-in server: " + e.Message);
                }
                lock (clients)
                    clients.Remove(client);
                client.Close();
            });
        }
    }

    void Log(string line)
    {
        lock (requests)
            requests.Add(line);
        Console.WriteLine(line);
    }

    /// <summary>The file's text from the first data folder holding it, or null.</summary>
    string Read(string relative)
    {
        foreach (string dir in dataDirs)
        {
            string path = Path.Combine(dir, relative);
            if (File.Exists(path))
                return File.ReadAllText(path, Encoding.UTF8);
        }
        return null;
    }

    /// <summary>Puts the addresses it listens on where the sample data names the default ones.</summary>
    string Localize(string text)
    {
        return Regex.Replace(text, @"127\.0\.0\.1:1708([01])", m => "127.0.0.1:" + (m.Groups[1].Value == "0" ? WebPort : SocketPort));
    }

    /// <summary>One HTTP/1.1 request a connection: /A/B/... answers http/A/B.json.</summary>
    void ServeHttp(NetworkStream stream)
    {
        byte[] buffer = new byte[8192];
        int length = 0, end;
        while ((end = IndexOf(buffer, length, "\r\n\r\n")) < 0)
        {
            if (length == buffer.Length)
                Array.Resize(ref buffer, length * 2);
            int n = stream.Read(buffer, length, buffer.Length - length);
            if (n <= 0)
                return;
            length += n;
        }
        string[] lines = Encoding.ASCII.GetString(buffer, 0, end).Split("\r\n");
        string[] first = lines[0].Split(' ');
        string target = first.Length > 1 ? first[1] : "/";
        long rest = 0;
        foreach (string line in lines)
            if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                rest = long.Parse(line.Substring(15).Trim());
        for (rest -= length - end - 4; rest > 0; )
        {
            int n = stream.Read(buffer, 0, (int)Math.Min(buffer.Length, rest));
            if (n <= 0)
                break;
            rest -= n;
        }
        Log("http " + first[0] + " " + target);

        string[] parts = target.Split('?')[0].Split('/', StringSplitOptions.RemoveEmptyEntries);
        string text = parts.Length >= 2 && !target.Contains("..") && !target.Contains('\\')
            ? Read(Path.Combine("http", parts[0], parts[1] + ".json")) : null;
        byte[] body = Encoding.UTF8.GetBytes(text == null ? "not found: " + target : Localize(text));
        string head = (text == null ? "HTTP/1.1 404 Not Found\r\nContent-Type: text/plain" : "HTTP/1.1 200 OK\r\nContent-Type: application/json")
            + "; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
        stream.Write(Encoding.ASCII.GetBytes(head));
        stream.Write(body);
    }

    static int IndexOf(byte[] buffer, int length, string pattern)
    {
        for (int i = 0; i + pattern.Length <= length; i++)
        {
            int k = 0;
            while (k < pattern.Length && buffer[i + k] == pattern[k])
                k++;
            if (k == pattern.Length)
                return i;
        }
        return -1;
    }

    /// <summary>Framed JSON requests in, gzip-compressed framed replies out, until the client closes.</summary>
    void ServeSocket(NetworkStream stream)
    {
        byte[] size = new byte[4];
        while (true)
        {
            stream.ReadExactly(size);
            byte[] body = new byte[IPAddress.NetworkToHostOrder(BitConverter.ToInt32(size, 0))];
            stream.ReadExactly(body);
            JsonData request = JsonMapper.ToObject(Encoding.UTF8.GetString(body));
            string c = Field(request, "c") + "", m = Field(request, "m") + "";
            JsonData data = Field(request, "data");
            string line = "socket " + c + "." + m + " " + (data == null ? "{}" : Regex.Replace(data.ToJson(), @"\\u([0-9A-F]{4})",
                u => ((char)Convert.ToInt32(u.Groups[1].Value, 16)).ToString()));

            string text = Read(Path.Combine("socket", c + "." + m + ".json"));
            JsonData replies = JsonMapper.ToObject(text ?? "{\"data\":{}}");
            if (!replies.IsArray)
                replies = new JsonData { replies };
            // The request is logged once its replies are out, so that a test that sees it logged
            // knows the replies are on their way.
            Interlocked.Increment(ref answering);
            try
            {
                foreach (JsonData reply in replies)
                {
                    if (Field(reply, "c") == null)
                    {
                        reply["c"] = c;
                        reply["m"] = m;
                    }
                    Send(stream, Localize(Fill(reply, request).ToJson()));
                }
            }
            finally
            {
                Log(line);
                Interlocked.Decrement(ref answering);
            }
        }
    }

    static JsonData Field(JsonData json, string key)
    {
        return json != null && json.IsObject && json.ContainsKey(key) ? json[key] : null;
    }

    /// <summary>Replaces each string "$data.x" (or "$data.x.y") by that value of the request.</summary>
    static JsonData Fill(JsonData json, JsonData request)
    {
        if (json == null)
            return null;
        if (json.IsString && ((string)json).StartsWith("$data."))
        {
            JsonData value = request;
            foreach (string key in ((string)json).Substring(1).Split('.'))
                value = Field(value, key);
            return value;
        }
        if (json.IsArray)
            for (int i = 0; i < json.Count; i++)
                json[i] = Fill(json[i], request);
        if (json.IsObject)
            foreach (string key in new List<string>(json.Keys))
                json[key] = Fill(json[key], request);
        return json;
    }

    static void Send(NetworkStream stream, string json)
    {
        MemoryStream packed = new MemoryStream();
        using (GZipOutputStream gzip = new GZipOutputStream(packed))
        {
            gzip.IsStreamOwner = false;
            byte[] bytes = Encoding.UTF8.GetBytes(json);
            gzip.Write(bytes, 0, bytes.Length);
        }
        stream.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder((int)packed.Length)));
        stream.Write(packed.ToArray());
    }
}

static class Program
{
    /// <summary>Flags: --web PORT (17080), --socket PORT (17081), --data DIR (repeatable; default
    /// stubs/Server/data). Runs until Ctrl-C, SIGTERM or a "quit" line on stdin.</summary>
    public static void Main(string[] args)
    {
        int webPort = 17080, socketPort = 17081;
        List<string> dirs = new List<string>();
        for (int i = 0; i < args.Length; i += 2)
        {
            if (args[i] == "--web")
                webPort = int.Parse(args[i + 1]);
            else if (args[i] == "--socket")
                socketPort = int.Parse(args[i + 1]);
            else if (args[i] == "--data")
                dirs.Add(Path.GetFullPath(args[i + 1]));
            else
                throw new ArgumentException("unknown flag " + args[i] + "; use --web PORT --socket PORT --data DIR");
        }
        StandInServer server = new StandInServer(webPort, socketPort, dirs.ToArray());
        server.Start();
        Console.WriteLine("web on 127.0.0.1:" + server.WebPort + ", socket on 127.0.0.1:" + server.SocketPort);

        ManualResetEvent quit = new ManualResetEvent(false);
        Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
        using PosixSignalRegistration term = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; quit.Set(); });
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
                if (line.Trim() == "quit")
                    quit.Set();
        }) { IsBackground = true }.Start();
        quit.WaitOne();
        server.Stop();
    }
}
