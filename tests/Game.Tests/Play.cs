using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game as the player does, each test in a fresh data folder.
public abstract class Play : IDisposable
{
    protected readonly List<string> log = new List<string>();
    protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected Play()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
        EngineLoop.Reset();
        Application.logMessageReceived += OnLog;
    }

    void OnLog(string message, string stackTrace, LogType type) { log.Add(type + ": " + message + (type == LogType.Exception ? "\n" + stackTrace : "")); }

    // The player quits and starts again: what was saved stays, everything else is gone.
    protected void Restart()
    {
        EngineLoop.Quit();
        EngineLoop.Reset();
    }

    protected static void Frames(float seconds) { EngineLoop.RunFor(seconds); }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        EngineLoop.Reset();
        Assert.DoesNotContain(log, l => l.StartsWith("Exception"));
    }
}
