// Stands in for the host player: loads the first scene and runs a frame every 1/30 s of real time, taking commands from standard input between frames.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
using UnityEngine;

static class Program
{
    static readonly ConcurrentQueue<string> commands = new ConcurrentQueue<string>();
    static volatile bool inputEnded;
    static readonly Stopwatch clock = Stopwatch.StartNew();
    static double waitUntil;

    static void Main()
    {
        Console.OutputEncoding = new UTF8Encoding(false);
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) commands.Enqueue(line);
            inputEnded = true;
        }) { IsBackground = true }.Start();

        EngineHost.Boot("Empty");
        double next = clock.Elapsed.TotalSeconds;
        while (!EngineHost.Quit)
        {
            EngineHost.Frame();
            bool ended = inputEnded;
            while (!EngineHost.Quit && Now >= waitUntil && commands.TryDequeue(out string cmd))
                if (!Run(cmd.Trim())) return;
            if (ended && commands.IsEmpty && Now >= waitUntil) return;
            next += 1.0 / 30.0;
            double sleep = next - Now;
            if (sleep > 0) Thread.Sleep(TimeSpan.FromSeconds(sleep));
            else if (sleep < -0.5) next = Now;
        }
    }

    static double Now => clock.Elapsed.TotalSeconds;

    // Runs one command; false means quit.
    static bool Run(string line)
    {
        if (line.Length == 0) return true;
        Console.WriteLine("> " + line);
        int sp = line.IndexOf(' ');
        string verb = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
        string first = rest.Split(' ')[0], tail = rest.Length > first.Length ? rest.Substring(first.Length + 1) : "";
        bool ok;
        switch (verb)
        {
            case "quit": return false;
            case "look": Console.Write(EngineHost.Look()); return true;
            case "click": ok = EngineHost.Click(rest); break;
            case "press": ok = EngineHost.Press(rest); break;
            case "release": ok = EngineHost.Release(rest); break;
            case "drag": ok = tail.Length > 0 && EngineHost.Drag(first, tail.Trim()); break;
            case "type": ok = first.Length > 0 && EngineHost.Type(first, tail); break;
            case "key": ok = EngineHost.Key(rest); break;
            case "wait":
                ok = double.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out double s);
                if (ok) waitUntil = Now + s;
                break;
            default: Console.WriteLine("unknown command: " + verb + " (look, click, press, release, drag, type, key, wait, quit)"); return true;
        }
        if (!ok) Console.WriteLine("cannot " + verb + " " + rest + ": no such active object, disabled, or bad argument");
        return true;
    }
}
