// The test helper: a fresh start of the program, as example/ runs it, on its own prefs file.
// The engine's state is static, so the tests run one at a time.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game
{
    public readonly Host Host;
    public readonly StringWriter Log = new StringWriter();
    public readonly string PrefsPath;
    public readonly string Device;

    public GUIManager Gui
    {
        get { return Host.Gui; }
    }

    public RailShooterManager Manager
    {
        get { return RailShooterManager.Singleton; }
    }

    // A new start; with a prefs file, on what an earlier start saved there; on a device model, as --device
    public Game(string prefsPath = null, string device = null)
    {
        Engine.Reset();
        Engine.DeviceModel = Device = device;
        typeof(RailShooterManager).GetField("m_singleton", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        typeof(Localization).GetField("OnLanguageChange", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);

        PrefsPath = prefsPath ?? Path.Combine(Path.GetTempPath(), "railshooter-tests", Guid.NewGuid() + ".json");
        Engine.PlayerPrefsPath = PrefsPath;
        Engine.Log = Log;

        Host = new Host();
        Host.Output = Log;
        Host.Start();
    }

    // Quits, saving the prefs, and starts again on them
    public Game Restart()
    {
        Engine.Quit();
        return new Game(PrefsPath, Device);
    }

    public void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Execute(command);
        }
    }

    public string Panel
    {
        get { return Gui.m_gameMenuPanelManager.CurrentPanel.name; }
    }

    // Into a game from the main menu, with or without the tutorial
    public void StartGame(bool tutorial = false)
    {
        Run("tap PlayButton", tutorial ? "tap StartTutorialButton" : "tap StartNewGameButton", "wait 3");
        Assert.Equal("InGamePanel", Panel);
    }
}
