using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One start of the game in this process, on the start program's scene, driven by typed commands without sleeping.
public sealed class Game
{
    readonly StringWriter output = new StringWriter();
    readonly Commands commands;
    public readonly Main_Menu_Manager Menu;

    public Game(string prefsFile = null)
    {
        // GetTempFileName creates the file, so it is deleted again to make the first start find no
        // saved prefs, as for a new player. A file passed in by Restart is kept, so that player's
        // prefs load.
        PrefsFile = prefsFile ?? Path.GetTempFileName();
        if (prefsFile == null) File.Delete(PrefsFile);
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", PrefsFile);
        // The log path is always the prefs path plus ".log", which Log reads back. Both variables
        // are set before the scene loads.
        Environment.SetEnvironmentVariable("UNITY_LOG", PrefsFile + ".log");
        Menu = MainScene.Load();
        commands = new Commands(output);
    }

    public string PrefsFile { get; }

    // The same player starting the game again.
    public Game Restart() { return new Game(PrefsFile); }

    // Types the lines; returns what they printed.
    public string Type(params string[] lines)
    {
        // Cleared first so each Type returns only what its own lines printed.
        output.GetStringBuilder().Clear();
        foreach (string line in lines) commands.Execute(line);
        return output.ToString();
    }

    public string Screen() { return Type("show"); }

    public string Log() { return File.ReadAllText(PrefsFile + ".log"); }

    // Runs the game until the condition holds.
    public void Until(Func<bool> condition, float seconds = 10)
    {
        // Steps at 60 frames a second, so the default 10 seconds allows about 600 frames before
        // the assert fails.
        for (float t = 0; !condition(); t += 1 / 60f)
        {
            Assert.True(t < seconds, "the game never got there");
            Engine.Step(1 / 60f);
        }
    }

    public T Find<T>(string path) where T : Component
    {
        // Single throws unless exactly one active object's path ends with the given path, so the
        // suffix must be unique among active objects.
        return Engine.Objects.Single(o => o.activeInHierarchy && Commands.PathOf(o).EndsWith(path)).GetComponent<T>();
    }

    // A throw of n on that colour's dice, the key held while it rolls.
    public void Throw(string color, int n)
    {
        Type("hold Alpha" + n, "click Dice_" + color, "wait 1.2", "release Alpha" + n);
    }

    public void Move(string piece)
    {
        Type("click " + piece, "wait 3");
    }

    public sbyte Square(string piece) { return Find<Piece_Script_Offline>(piece).myWorldPos; }
}
