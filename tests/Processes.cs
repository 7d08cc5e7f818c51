/*
 * Starts the server and game clients as child processes with dotnet, each with its own prefs and
 * log file in a shared temporary folder, and hands back Client objects that type lines into a
 * process and read what it prints. The server is given a free loopback port and each child gets
 * that address, so the clients of one Processes find only its server. Dispose kills every started
 * process that is still running, with its child processes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

// The Photon stand-in server and game clients as processes, driven by typed commands as a user types them.
public sealed class Processes : IDisposable
{
    readonly List<Process> started = new List<Process>();
    readonly string folder = Directory.CreateTempSubdirectory("ludo").FullName;
    readonly int port;

    public Processes()
    {
        // Binding to port 0 lets the system pick a free port, which is read back and then released
        // for the server to use.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        Start("PhotonServer.dll", port.ToString(), null);
        // The server gets a second to start listening before any client connects.
        Thread.Sleep(1000);
    }

    public Client Client(string name)
    {
        // Prefs and log files are named after the player, so two clients need different names.
        return new Client(Start("host.dll", "", name), Path.Combine(folder, name + ".prefs"));
    }

    Process Start(string dll, string arguments, string name)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, dll) + " " + arguments)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        info.Environment["PHOTON_SERVER"] = "localhost:" + port;
        // The server is started with a null name, so its files are just .prefs and .log in the
        // folder.
        info.Environment["UNITY_PLAYERPREFS"] = Path.Combine(folder, name + ".prefs");
        info.Environment["UNITY_LOG"] = Path.Combine(folder, name + ".log");
        Process p = Process.Start(info);
        started.Add(p);
        return p;
    }

    public void Dispose()
    {
        foreach (Process p in started)
        {
            if (!p.HasExited) p.Kill(true);
        }
    }
}

public sealed class Client
{
    readonly Process process;
    readonly StringBuilder output = new StringBuilder();
    public readonly string PrefsFile;

    public Client(Process process, string prefsFile)
    {
        this.process = process;
        PrefsFile = prefsFile;
        // Output arrives on another thread, so every read and write of the buffer is done under
        // its lock.
        process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
        process.BeginOutputReadLine();
    }

    public void Type(params string[] lines)
    {
        foreach (string line in lines) process.StandardInput.WriteLine(line);
        process.StandardInput.Flush();
    }

    // Shows the screen until it holds the text (or, not shown, until it no longer does), and returns that screen
    public string ShowUntil(string text, bool shown = true, int seconds = 30)
    {
        // Each round clears the buffer, asks for the screen, waits half a second and then
        // compares; past the deadline the assertion fails and shows the last screen.
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (true)
        {
            lock (output) output.Clear();
            Type("show");
            Thread.Sleep(500);
            string screen;
            lock (output) screen = output.ToString();
            if (screen.Contains(text) == shown) return screen;
            Assert.True(DateTime.Now < end, (shown ? "never shown: " : "still shown: ") + text + "\n" + screen);
        }
    }

    public int Pref(string key)
    {
        foreach (string line in File.ReadAllLines(PrefsFile))
        {
            // Prefs are read as lines of key, tab, value; a key not in the file counts as 0.
            if (line.StartsWith(key + "\t")) return int.Parse(line.Substring(key.Length + 1));
        }
        return 0;
    }

    public void Quit()
    {
        // The process must exit within ten seconds of the quit command or the test fails.
        Type("quit");
        Assert.True(process.WaitForExit(10000));
    }
}
